/*
 * Two input models for a grouping record, the second adding Id, hold a required name, two optional
 * texts, an image path, a parent id and several int fields. Only Name, Subtitle and Remark carry
 * data annotations; the int fields and Listimg bind whatever is posted.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DataAnnotations = System.ComponentModel.DataAnnotations;

using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// 增加_Sys_grouping表实体Model
    /// </summary>
    public class Sys_GroupingAddModel
    {
        [DisplayName(@"名称")]
        [DataAnnotations.Required(ErrorMessage = "名称不能为空")]
        [StringLength(100, ErrorMessage = "名称过长！输入最大长度为30")]
		public string Name { get; set; }
        /// <summary>
        /// Subtitle may be null or empty; the {1} in the message is filled with the StringLength
        /// maximum, so text over 100 characters fails with 100 shown in the message.
        /// </summary>
        [DisplayName(@"副标题")]
        [StringLength(100, ErrorMessage = "副标题过长！输入最大长度为{1}")]
		public string Subtitle { get; set; }
        /// <summary>
        /// Remark may be left empty; only the 200-character cap applies.
        /// </summary>
        [DisplayName(@"备注")]
        [StringLength(200, ErrorMessage = "备注过长！输入最大长度为200")]
		public string Remark { get; set; }
		public string Listimg { get; set; }
		public int Fatherid { get; set; }
		public int Islock { get; set; }
		public int Sort { get; set; }
		public int Istop { get; set; }
		public int Isshow { get; set; }
		public int Ishot { get; set; }
    }
    /// <summary>
    /// 编辑_Sys_grouping表实体Model
    /// </summary>
    public class Sys_GroupingEditModel
    {

		public int Id { get; set; }
        [DisplayName(@"名称")]
        [DataAnnotations.Required(ErrorMessage = "名称不能为空")]
        [StringLength(100, ErrorMessage = "名称过长！输入最大长度为30")]
		public string Name { get; set; }
        [DisplayName(@"副标题")]
        [StringLength(100, ErrorMessage = "副标题过长！输入最大长度为{1}")]
		public string Subtitle { get; set; }
        [DisplayName(@"备注")]
        [StringLength(200, ErrorMessage = "备注过长！输入最大长度为200")]
		public string Remark { get; set; }
		public string Listimg { get; set; }
		public int Fatherid { get; set; }
		public int Islock { get; set; }
		public int Sort { get; set; }
		public int Istop { get; set; }
		public int Isshow { get; set; }
		public int Ishot { get; set; }
    }
}
