/*
 * Two input models for a browser record share Name, Browsername, Version and Sort with identical
 * annotation rules. Number is the only other field and carries no validation in either model, so
 * it binds as posted.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DataAnnotations = System.ComponentModel.DataAnnotations;

using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// 增加_Sys_browsers表实体Model
    /// </summary>
    public class Sys_BrowsersAddModel
    {

		public int Number { get; set; }
        /// <summary>
        /// Required rejects null, empty or whitespace-only text and StringLength caps it at 100
        /// characters; Browsername and Version keep the same pair of rules.
        /// </summary>
        [DisplayName(@"系统中文名")]
        [DataAnnotations.Required(ErrorMessage = "系统中文名不能为空")]
        [StringLength(100, ErrorMessage = "系统中文名过长！输入最大长度为50")]
		public string Name { get; set; }
        [DisplayName(@"系统英文名")]
        [DataAnnotations.Required(ErrorMessage = "系统英文名不能为空")]
        [StringLength(100, ErrorMessage = "系统英文名过长！输入最大长度为50")]
		public string Browsername { get; set; }
        [DisplayName(@"系统版本号")]
        [DataAnnotations.Required(ErrorMessage = "系统版本号不能为空")]
        [StringLength(100, ErrorMessage = "系统版本号过长！输入最大长度为50")]
		public string Version { get; set; }
        /// <summary>
        /// Sort takes any value from -1 up: 0 passes, while -5 fails with the message.
        /// </summary>
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择排序")]
        [DisplayName(@"排序")]
		public int Sort { get; set; }
    }
    /// <summary>
    /// 编辑_Sys_browsers表实体Model
    /// </summary>
    public class Sys_BrowsersEditModel
    {

		public int Number { get; set; }
        [DisplayName(@"系统中文名")]
        [DataAnnotations.Required(ErrorMessage = "系统中文名不能为空")]
        [StringLength(100, ErrorMessage = "系统中文名过长！输入最大长度为50")]
		public string Name { get; set; }
        [DisplayName(@"系统英文名")]
        [DataAnnotations.Required(ErrorMessage = "系统英文名不能为空")]
        [StringLength(100, ErrorMessage = "系统英文名过长！输入最大长度为50")]
		public string Browsername { get; set; }
        [DisplayName(@"系统版本号")]
        [DataAnnotations.Required(ErrorMessage = "系统版本号不能为空")]
        [StringLength(100, ErrorMessage = "系统版本号过长！输入最大长度为50")]
		public string Version { get; set; }
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择排序")]
        [DisplayName(@"排序")]
		public int Sort { get; set; }
    }
}
