using Ralvovo.Model;
using System.Collections.Generic;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// 栏目列表视图模型
    /// </summary>
    public class NewsTypeListModel
    {
        /// <summary>
        /// 栏目列表
        /// </summary>
        public List<NewsTypeInfo> NewsTypeList { get; set; }
    }
}
