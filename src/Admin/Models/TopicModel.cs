/*
 * Form model for a topic with a start and end time, a required title of up to 50 characters, two
 * HTML fields and an int show flag.
 */
using System;
using Ralvovo.Web.Framework;
using Ralvovo.Core;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Ralvovo.Model;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ralvovo.Web.Admin.Models
{
    public class TopicModel
    {
        public TopicModel()
        {
            // Both times start at the current local time, so a new form opens with StartTime and
            // EndTime equal and already filled in.
            this.StartTime = this.EndTime = System.DateTime.Now;
        }

        [Required(ErrorMessage = "请选择开始时间")]
        [DisplayName("开始时间")]
        public DateTime StartTime { get; set; }

        [Required(ErrorMessage = "请选择结束时间")]
        [DateTimeNotLess("StartTime", "开始时间")]
        [DisplayName("结束时间")]
        public DateTime EndTime { get; set; }

        [StringLength(50, ErrorMessage = "最多输入50个字")]
        [Required(ErrorMessage = "请填写标题")]
        public string Title { get; set; }

        public string HeadHtml { get; set; }

        public string BodyHtml { get; set; }

        public int IsShow { get; set; }
    }
}
