/*
 * Wraps a list of NavInfo entries so a view can receive them as one model.
 */
using Ralvovo.Model;
using System.Collections.Generic;

namespace Ralvovo.Web.Admin.Models
{
    public class NavListModel
    {
        /// <summary>
        /// 栏目列表
        /// </summary>
        public List<NavInfo> NavList { get; set; }
    }
}
