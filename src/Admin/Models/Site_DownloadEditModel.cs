using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// Site_Download 视图模型
    /// </summary>
    public class Site_DownloadEditModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int Id { get; set; }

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
        /// 介绍
        /// </summary>
        [DisplayName("介绍")]
        [Required(ErrorMessage = "介绍不能为空")]
        [StringLength(2147483647, ErrorMessage = "介绍过长！输入最大长度为2147483647")]
        public string Introduce { get; set; }

        /// <summary>
        /// 父类ID
        /// </summary>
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
        public int Language { get; set; }

        /// <summary>
        /// 是否锁定0否1是
        /// </summary>
        public int Islock { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DisplayName("创建时间")]
        public DateTime Createtime { get; set; }

        /// <summary>
        /// 文件地址
        /// </summary>
        public string Filepath { get; set; }

        /// <summary>
        /// 下载次数
        /// </summary>
        public int Loadtimes { get; set; }

        /// <summary>
        /// 文件格式
        /// </summary>
        public string Fileformat { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public int Filesize { get; set; }
        /// <summary>
        /// Type_ID
        /// </summary>
        public int Type_Id { get; set; }

    }
}
