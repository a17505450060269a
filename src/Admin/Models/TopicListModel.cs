/*
 * Holds one page of topics as a DataTable with its PageModel, plus the serial, title and start and
 * end filters, all kept as strings.
 */
using Ralvovo.Web.Framework;
using Ralvovo.Core;
using System.Data;

namespace Ralvovo.Web.Admin.Models
{
    public class TopicListModel
    {
        public PageModel PageModel { get; set; }

        public DataTable TopicList { get; set; }

        public string TopicSN { get; set; }

        public string TopicTitle { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }
    }
}
