using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// Site_Downtype 视图模型
    /// </summary>
    public class Site_DowntypeAddModel
    {
        /// <summary>
        /// 标题
        /// </summary>
        [DisplayName("标题")]
        [Required(ErrorMessage = "标题不能为空")]
        [StringLength(100, ErrorMessage = "标题过长！输入最大长度为120")]
        public string Name { get; set; }
        
        /// <summary>
        /// 列表图片
        /// </summary>
        public string Listimg { get; set; }
        
        /// <summary>
        /// 说明
        /// </summary>
        [DisplayName("说明")]
        [Required(ErrorMessage = "说明不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "说明过长！输入最大长度为2147483647")]
        public string Introduce { get; set; }
        
        /// <summary>
        /// 父类ID
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择父类ID")]
        [DisplayName("父类ID")]
        public int Fatherid { get; set; }
        
        /// <summary>
        /// 排序
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择排序")]
        [DisplayName("排序")]
        public int Sort { get; set; }
        
        /// <summary>
        /// 语言
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择语言")]
        [DisplayName("语言")]
        public int Language { get; set; }
        
        /// <summary>
        /// 是否锁定0否1是
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择是否锁定0否1是")]
        [DisplayName("是否锁定0否1是")]
        public int Islock { get; set; }

    }
}
