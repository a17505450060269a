using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// Site_Info 视图模型
    /// </summary>
    public class Site_InfoEditModel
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
        [StringLength(100, ErrorMessage = "标题过长！输入最大长度为100")]
        public string Title { get; set; }

        /// <summary>
        /// 副标题/简介
        /// </summary>
        [DisplayName("副标题/简介")]
        [StringLength(100, ErrorMessage = "副标题/简介过长！输入最大长度为500")]
        public string Subtitle { get; set; }

        /// <summary>
        /// 摘要
        /// </summary>
        [DisplayName("摘要")]
        [StringLength(100, ErrorMessage = "摘要过长！输入最大长度为2000")]
        public string Abstracts { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        [DisplayName("标签")]
        [StringLength(100, ErrorMessage = "标签过长！输入最大长度为2000")]
        public string Tags { get; set; }

        /// <summary>
        /// No validation rule covers this field. If the posted form omits it, binding leaves it at
        /// DateTime.MinValue. In this model only Title is required, up to 100 characters. Subtitle,
        /// Abstracts and Tags may be empty but are capped at 100, and Introduction and Description
        /// at 100,000,000. Sort must be -1 or more. Flags such as Islock and IsCanEdit accept any
        /// int.
        /// </summary>
        public DateTime Createtime { get; set; }

        /// <summary>
        /// 视频文件地址
        /// </summary>
        public string Videopath { get; set; }

        /// <summary>
        /// 音频文件地址
        /// </summary>
        public string Audiopath { get; set; }

        /// <summary>
        /// banner图
        /// </summary>
        public string Bannerimg { get; set; }

        /// <summary>
        /// 列表图片
        /// </summary>
        public string Listimg { get; set; }

        /// <summary>
        /// 父类ID
        /// </summary>
        public int Father_Id { get; set; }

        /// <summary>
        /// 介绍
        /// </summary>
        [DisplayName("介绍")]
        [StringLength(100000000, ErrorMessage = "介绍过长！输入最大长度为2147483647")]
        public string Introduction { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        [DisplayName("说明/规格")]
        [StringLength(100000000, ErrorMessage = "说明/规格过长！输入最大长度为2147483647")]
        public string Description { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择排序")]
        [DisplayName("排序")]
        public int Sort { get; set; }

        /// <summary>
        /// 是否锁定
        /// </summary>
        public int Islock { get; set; }
        
        /// <summary>
        /// Language
        /// </summary>
        public int Language { get; set; }

        /// <summary>
        /// url超链接
        /// </summary>
        public string Linkurl { get; set; }
        /// <summary>
        /// 配置的页面是否可以编辑0不可编辑1可以编辑
        /// </summary>
        public int IsCanEdit { get; set; }

    }
}
