/*
 * Two input models for a system version record share Name, Osname, Osversion and Sort with
 * identical rules. They differ in Number, which has no attribute in the first model and a Range
 * rule in the second.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DataAnnotations = System.ComponentModel.DataAnnotations;

using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// 增加_Sys_source表实体Model
    /// </summary>
    public class Sys_SourceAddModel
    {
		public int Number { get; set; }
        /// <summary>
        /// Each of Name, Osname and Osversion must be non-blank and at most 100 characters long.
        /// </summary>
        [DisplayName(@"系统版本中文名")]
        [DataAnnotations.Required(ErrorMessage = "系统版本中文名不能为空")]
        [StringLength(100, ErrorMessage = "系统版本中文名过长！输入最大长度为50")]
		public string Name { get; set; }
        [DisplayName(@"系统版本英文名")]
        [DataAnnotations.Required(ErrorMessage = "系统版本英文名不能为空")]
        [StringLength(100, ErrorMessage = "系统版本英文名过长！输入最大长度为50")]
		public string Osname { get; set; }
        [DisplayName(@"系统版本号")]
        [DataAnnotations.Required(ErrorMessage = "系统版本号不能为空")]
        [StringLength(100, ErrorMessage = "系统版本号过长！输入最大长度为50")]
		public string Osversion { get; set; }
        /// <summary>
        /// Range lets -1 and every larger int through; -2 is the first value rejected.
        /// </summary>
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择排序")]
        [DisplayName(@"排序")]
		public int Sort { get; set; }
    }
    /// <summary>
    /// 编辑_Sys_source表实体Model
    /// </summary>
    public class Sys_SourceEditModel
    {
        /// <summary>
        /// Range accepts any Number from -1 up to int.MaxValue, so a value with fewer digits than
        /// the label's example 9006216 also passes.
        /// </summary>
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择编号（数字码7位：9006216）非自动")]
        [DisplayName(@"编号（数字码7位：9006216）非自动")]
		public int Number { get; set; }
        [DisplayName(@"系统版本中文名")]
        [DataAnnotations.Required(ErrorMessage = "系统版本中文名不能为空")]
        [StringLength(100, ErrorMessage = "系统版本中文名过长！输入最大长度为50")]
		public string Name { get; set; }
        [DisplayName(@"系统版本英文名")]
        [DataAnnotations.Required(ErrorMessage = "系统版本英文名不能为空")]
        [StringLength(100, ErrorMessage = "系统版本英文名过长！输入最大长度为50")]
		public string Osname { get; set; }
        [DisplayName(@"系统版本号")]
        [DataAnnotations.Required(ErrorMessage = "系统版本号不能为空")]
        [StringLength(100, ErrorMessage = "系统版本号过长！输入最大长度为50")]
		public string Osversion { get; set; }
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择排序")]
        [DisplayName(@"排序")]
		public int Sort { get; set; }
    }
}
