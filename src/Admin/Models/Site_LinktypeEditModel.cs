using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// Site_Linktype 视图模型
    /// </summary>
    public class Site_LinktypeEditModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [DisplayName("名称")]
        [Required(ErrorMessage = "名称不能为空")]
        [StringLength(100, ErrorMessage = "名称过长！输入最大长度为80")]
        public string Name { get; set; }

        /// <summary>
        /// 列表图片
        /// </summary>
        public string Listimg { get; set; }

        /// <summary>
        /// 介绍
        /// </summary>
        [DisplayName("介绍")]
        [Required(ErrorMessage = "介绍不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "介绍过长！输入最大长度为2147483647")]
        public string Introduce { get; set; }

        /// <summary>
        /// 父类ID
        /// </summary>
        public int Father_Id { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择排序")]
        [DisplayName("排序")]
        public int Sort { get; set; }

        /// <summary>
        /// 是否锁定0否1是
        /// </summary>
        public int Islock { get; set; }

    }
}
