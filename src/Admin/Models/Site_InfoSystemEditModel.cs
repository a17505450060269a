using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// Site_Info 视图模型
    /// </summary>
    public class Site_InfoSystemEditModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        [DisplayName("编号（时间+自动编号）")]
        [Required(ErrorMessage = "编号（时间+自动编号）不能为空")]
        [StringLength(100, ErrorMessage = "编号（时间+自动编号）过长！输入最大长度为20")]
        public string Number { get; set; }

        /// <summary>
        /// 编号1001联系我们1002
        /// </summary>
        [DisplayName("编号1001联系我们1002")]
        [Required(ErrorMessage = "编号1001联系我们1002不能为空")]
        [StringLength(100, ErrorMessage = "编号1001联系我们1002过长！输入最大长度为10")]
        public string Code { get; set; }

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
        [Required(ErrorMessage = "副标题/简介不能为空")]
        [StringLength(100, ErrorMessage = "副标题/简介过长！输入最大长度为500")]
        public string Subtitle { get; set; }

        /// <summary>
        /// 摘要
        /// </summary>
        [DisplayName("摘要")]
        [Required(ErrorMessage = "摘要不能为空")]
        [StringLength(100, ErrorMessage = "摘要过长！输入最大长度为2000")]
        public string Abstracts { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        [DisplayName("标签")]
        [Required(ErrorMessage = "标签不能为空")]
        [StringLength(100, ErrorMessage = "标签过长！输入最大长度为2000")]
        public string Tags { get; set; }

        /// <summary>
        /// 视频文件地址
        /// </summary>
        [DisplayName("视频文件地址")]
        [Required(ErrorMessage = "视频文件地址不能为空")]
        [StringLength(100, ErrorMessage = "视频文件地址过长！输入最大长度为150")]
        public string Videopath { get; set; }

        /// <summary>
        /// 音频文件地址
        /// </summary>
        [DisplayName("音频文件地址")]
        [Required(ErrorMessage = "音频文件地址不能为空")]
        [StringLength(100, ErrorMessage = "音频文件地址过长！输入最大长度为150")]
        public string Audiopath { get; set; }

        /// <summary>
        /// banner图
        /// </summary>
        [DisplayName("banner图")]
        [Required(ErrorMessage = "banner图不能为空")]
        [StringLength(100, ErrorMessage = "banner图过长！输入最大长度为150")]
        public string Bannerimg { get; set; }

        /// <summary>
        /// 列表图片
        /// </summary>
        [DisplayName("列表图片")]
        [Required(ErrorMessage = "列表图片不能为空")]
        [StringLength(100, ErrorMessage = "列表图片过长！输入最大长度为150")]
        public string Listimg { get; set; }

        /// <summary>
        /// 级数
        /// </summary>
        public int Levelcode { get; set; }

        /// <summary>
        /// 父类ID
        /// </summary>
        public int Father_Id { get; set; }

        /// <summary>
        /// 介绍
        /// </summary>
        [DisplayName("介绍")]
        [Required(ErrorMessage = "介绍不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "介绍过长！输入最大长度为2147483647")]
        public string Introduction { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        [DisplayName("说明/规格")]
        [Required(ErrorMessage = "说明/规格不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "说明/规格过长！输入最大长度为2147483647")]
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
        /// 是否删除
        /// </summary>
        public int Isdel { get; set; }

        /// <summary>
        /// Language
        /// </summary>
        public int Language { get; set; }

        /// <summary>
        /// Levecount
        /// </summary>
        public int Levecount { get; set; }

        /// <summary>
        /// 候不能删除
        /// </summary>
        public int CanDel { get; set; }
        /// <summary>
        /// 候不能添加子菜单
        /// </summary>
        public int CanAddChild { get; set; }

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
