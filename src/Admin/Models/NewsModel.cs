using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// 视图模型
    /// </summary>
    public class NewsModel
    {
        /// <summary>
        /// 信息id
        /// </summary>
        public int Newsid { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        [Required(ErrorMessage = "标题不能为空")]
        [StringLength(50, ErrorMessage = "标题长度不能大于50")]
        public string Title { get; set; }
        /// <summary>
        /// 副标题
        /// </summary>
        [StringLength(400, ErrorMessage = "副标题长度不能大于400")]
        public string Subtitle { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [StringLength(400, ErrorMessage = "备注长度不能大于400")]
        public string Remark { get; set; }
        /// <summary>
        /// 栏目Id
        /// </summary>
        public int NewsTypeId { get; set; }
        /// <summary>
        /// 链接Url
        /// </summary>
        [StringLength(100, ErrorMessage = "网址长度不能大于100")]
        public string Url { get; set; }
        /// <summary>
        /// 新闻内容
        /// </summary>
        public string Body { get; set; }
        /// <summary>
        /// 是否显示 0 不显示 /1 显示/
        /// </summary>
        public int IsShow { get; set; }
        /// <summary>
        /// 是否首页 0 不首页 /1 首页/
        /// </summary>
        public int IsTop { get; set; }
        /// <summary>
        /// 是否推荐 0 不首页 /1 首页/
        /// </summary>
        public int IsHome { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        [DisplayName("排序")]
        public int DisplayOrder { get; set; }
        /// <summary>
        /// 发布时间
        /// </summary>
        public string addtime { get; set; }
        /// <summary>
        /// 语言版本
        /// </summary>
        public int Language { get; set; }
        /// <summary>
        /// Base_Id
        /// </summary>
        public int Base_Id { get; set; }
        /// <summary>
        /// 图片地址
        /// </summary>       
        public string Listimg { get; set; }
        /// <summary>
        /// 评论条数
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择评论次数")]
        [DisplayName("评论次数")]
        public int Comment { get; set; }
        /// <summary>
        /// 好评数
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择好评数")]
        [DisplayName("好评数")]
        public int Reviews { get; set; }
        /// <summary>
        /// 差评
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择差评")]
        [DisplayName("差评")]
        public int Reviewbad { get; set; }
        /// <summary>
        /// 1 标题 2栏目 3 标签SEO优化
        /// </summary>
        public string seotitle { get; set; }
        /// <summary>
        /// 关键词
        /// </summary>
        public string seokeyword { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string seodes { get; set; }
    }
}
