using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DataAnnotations = System.ComponentModel.DataAnnotations;

using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// 编辑_Sys_apilog表实体Model
    /// </summary>
    public class Sys_ApilogEditModel
    {

        /// <summary>
        /// Range admits -1 and anything above, so an unbound Id, which stays 0, passes.
        /// </summary>
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择编号")]
        [DisplayName(@"编号")]
		public int Id { get; set; }
        [DisplayName(@"添加时间")]
		public DateTime Createtime { get; set; }
        /// <summary>
        /// Required rejects null, empty and whitespace-only text; StringLength allows up to
        /// 2147483647 characters, as its message says.
        /// </summary>
        [DisplayName(@"备注")]
        [DataAnnotations.Required(ErrorMessage = "备注不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "备注过长！输入最大长度为2147483647")]
		public string Remark { get; set; }
        [DisplayName(@"ip地址")]
        [DataAnnotations.Required(ErrorMessage = "ip地址不能为空")]
        [StringLength(100, ErrorMessage = "ip地址过长！输入最大长度为30")]
		public string Ip { get; set; }
    }
}
