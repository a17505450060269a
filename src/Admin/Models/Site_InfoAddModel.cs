using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// Site_Info 视图模型
    /// </summary>
    public class Site_InfoAddModel
    {
        
        /// <summary>
        /// 标题
        /// </summary>
        [DisplayName("标题")]
        [Required(ErrorMessage = "标题不能为空")]
        [StringLength(100, ErrorMessage = "标题过长！输入最大长度为100")]
        public string Title { get; set; }

        /// <summary>
        /// 副标题
        /// </summary>
        public string Subtitle { get; set; }

        /// <summary>
        /// 摘要
        /// </summary>
        public string Abstracts { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string Tags { get; set; }

        /// <summary>
        /// 创建时间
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
        /// Father_Id
        /// </summary>
        public int Father_Id { get; set; }

        /// <summary>
        /// 介绍
        /// </summary>
        public string Introduction { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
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
