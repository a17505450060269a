using System.ComponentModel.DataAnnotations;
using Ralvovo.Model;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// The event form.
    /// </summary>
    public class EventModel
    {
        [Required(ErrorMessage = "键不能为空")]
        public string Key { get; set; }

        [Required(ErrorMessage = "名称不能为空")]
        public string Title { get; set; }

        public int TimeType { get; set; }

        public int TimeValue { get; set; }

        public string ClassName { get; set; }

        public string Code { get; set; }

        public int Enabled { get; set; }
    }

    /// <summary>
    /// The events config as the list page shows it.
    /// </summary>
    public class EventListModel
    {
        public int BSPEventState { get; set; }

        public List<EventInfo> BSPEventList { get; set; }

        public int BSPEventPeriod { get; set; }
    }
}
