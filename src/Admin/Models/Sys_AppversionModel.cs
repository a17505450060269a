/*
 * Two input models for an app version record, the second adding an Id, carry the same fields and
 * data-annotation rules, which ASP.NET Core MVC checks when it binds posted form values to them; a
 * failing rule adds its ErrorMessage to model state. The two differ in Path, which has no rule in
 * the first and is required, up to 150 characters, in the second.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DataAnnotations = System.ComponentModel.DataAnnotations;

using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// 增加_Sys_appversion表实体Model
    /// </summary>
    public class Sys_AppversionAddModel
    {

        /// <summary>
        /// Range passes any value from -1 up, so -1 and 0 pass and -2 is rejected with the message.
        /// </summary>
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择app类型")]
        [DisplayName(@"app类型")]
		public int Apptype { get; set; }
        /// <summary>
        /// StringLength rejects text longer than 100 characters, and Required rejects null, empty
        /// or whitespace-only text.
        /// </summary>
        [DisplayName(@"APP版本号")]
        [DataAnnotations.Required(ErrorMessage = "APP版本号不能为空")]
        [StringLength(100, ErrorMessage = "APP版本号过长！输入最大长度为30")]
		public string Versioncode { get; set; }
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择是否必须更新0否1是")]
        [DisplayName(@"是否必须更新0否1是")]
		public int Ismustup { get; set; }
		/// <summary>
		/// Path has no attributes here, so a null or empty value binds without a validation error.
		/// </summary>
		public string Path { get; set; }
        [DisplayName(@"版本描述")]
        [DataAnnotations.Required(ErrorMessage = "版本描述不能为空")]
        [StringLength(150, ErrorMessage = "版本描述过长！输入最大长度为150")]
		public string Title { get; set; }
        /// <summary>
        /// StringLength limits this to 4000 characters, as its message says.
        /// </summary>
        [DisplayName(@"更新日志")]
        [DataAnnotations.Required(ErrorMessage = "更新日志不能为空")]
        [StringLength(4000, ErrorMessage = "更新日志过长！输入最大长度为4000")]
		public string Updatelog { get; set; }
        [DisplayName(@"发布时间")]
		public DateTime Releasetime { get; set; }
    }
    /// <summary>
    /// 编辑_Sys_appversion表实体Model
    /// </summary>
    public class Sys_AppversionEditModel
    {

		public int Id { get; set; }
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择app类型")]
        [DisplayName(@"app类型")]
		public int Apptype { get; set; }
        [DisplayName(@"APP版本号")]
        [DataAnnotations.Required(ErrorMessage = "APP版本号不能为空")]
        [StringLength(100, ErrorMessage = "APP版本号过长！输入最大长度为30")]
		public string Versioncode { get; set; }
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择是否必须更新0否1是")]
        [DisplayName(@"是否必须更新0否1是")]
		public int Ismustup { get; set; }
        [DisplayName(@"文件存储路径")]
        [DataAnnotations.Required(ErrorMessage = "文件存储路径不能为空")]
        [StringLength(150, ErrorMessage = "文件存储路径过长！输入最大长度为150")]
		public string Path { get; set; }
        [DisplayName(@"版本描述")]
        [DataAnnotations.Required(ErrorMessage = "版本描述不能为空")]
        [StringLength(150, ErrorMessage = "版本描述过长！输入最大长度为150")]
		public string Title { get; set; }
        [DisplayName(@"更新日志")]
        [DataAnnotations.Required(ErrorMessage = "更新日志不能为空")]
        [StringLength(4000, ErrorMessage = "更新日志过长！输入最大长度为4000")]
		public string Updatelog { get; set; }
        /// <summary>
        /// Releasetime has no annotation, so only the DateTime conversion applies: text that does
        /// not parse as a date fails during binding, not through a data annotation.
        /// </summary>
        [DisplayName(@"发布时间")]
		public DateTime Releasetime { get; set; }
    }
}
