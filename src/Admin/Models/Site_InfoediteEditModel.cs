using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// Site_Infoedite 视图模型
    /// </summary>
    public class Site_InfoediteEditModel
    {
        /// <summary>
        /// Id of the configuration being edited. Unlike Site_InfoediteAddModel, the Isshow flags
        /// below carry no Range rule, so any int is accepted. Number allows up to 100 characters
        /// here, against 20 in the add form, and Name up to 30.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
         [DisplayName("编号")]
        [Required(ErrorMessage = "不能为空")]
        [StringLength(100, ErrorMessage = "过长！输入最大长度为20")]
        public string Number { get; set; }
        
        /// <summary>
        /// 是否展示摘要8摘要text类型
        /// </summary>
        public int Isshowabstract { get; set; }
        
        /// <summary>
        /// 是否展示标签9标签text类型
        /// </summary>
        public int Isshowtags { get; set; }
        
        /// <summary>
        /// 是否展示视频URL
        /// </summary>
        public int Isshowvideo { get; set; }
        
        /// <summary>
        /// 是否展示音频URL
        /// </summary>
        public int Isshowaudio { get; set; }
        
        /// <summary>
        /// 是否展示详情大图
        /// </summary>
        public int Isshowbannerimg { get; set; }
        
        /// <summary>
        /// 是否展示详情列表小图
        /// </summary>
        public int Isshowlistimg { get; set; }
        
        /// <summary>
        /// 是否展示级数
        /// </summary>
        public int Isshowlevelcode { get; set; }
        
        /// <summary>
        /// 是否展示简介
        /// </summary>
        public int Isshowdescription { get; set; }
        
        /// <summary>
        /// 是否展示语言选择
        /// </summary>
        public int Isshowlanguage { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [DisplayName("标题")]
        [Required(ErrorMessage = "不能为空")]
        [StringLength(30, ErrorMessage = "过长！输入最大长度为20")]
        public string Name { get; set; }

    }
}
