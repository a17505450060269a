/*
 * Form model pairing two required long texts with a Ralvovo.Model.Sys_VillageInfo object.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ralvovo.Web.Admin.Models
{
    public class Sys_VillageModel
    {
		/// <summary>
		/// The {1} placeholder becomes 2147483647, the StringLength maximum, so in practice only
		/// Required can fail here; Supporting keeps the same rules.
		/// </summary>
		[DisplayName(@"小区介绍")]
        [DataAnnotations.Required(ErrorMessage = "小区介绍不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "小区介绍过长！输入最大长度为{1}")]
        public string Introduce { get; set; }
		[DisplayName(@"配套说明")]
        [DataAnnotations.Required(ErrorMessage = "配套说明不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "配套说明过长！输入最大长度为{1}")]
        public string Supporting { get; set; }
		public Ralvovo.Model.Sys_VillageInfo Sys_villageinfo { get; set; }
    }
}
