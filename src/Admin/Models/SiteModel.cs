using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// Site-wide settings form. IsLicensed is the only field with a validation rule.
    /// </summary>
    public class SiteModel
    {
        
        /// <summary>
        /// 商城名称
        /// </summary>
        public string ShopName { get; set; }

        /// <summary>
        /// 站点Url
        /// </summary>
        public string SiteUrl { get; set; }

        /// <summary>
        /// 首页标题
        /// </summary>
        public string SiteTitle { get; set; }


        /// <summary>
        /// SEO关键词
        /// </summary>
        public string SEOKeyword { get; set; }

        /// <summary>
        /// SEO描述
        /// </summary>
        public string SEODescription { get; set; }
        /// <summary>
        /// ICP备案号
        /// </summary>
        public string ICP { get; set; }

		/// <summary>
		/// 版权代码js
		/// </summary>
		public string Script { get; set; }
		/// <summary>
		/// Accepts only 0 or 1. Any other value fails model validation with this message.
		/// </summary>
		[Range(0,1,ErrorMessage ="请选择正确的选项")]
        public int IsLicensed { get; set; }
    }
}
