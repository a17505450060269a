using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// Site_Infoedite 视图模型
    /// </summary>
    public class Site_InfoediteAddModel
    {
        /// <summary>
        /// 标题
        /// </summary>
        [DisplayName("标题")]
        [Required(ErrorMessage = "不能为空")]
        [StringLength(30, ErrorMessage = "过长！输入最大长度为20")]
        public string Name { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        [DisplayName("编号")]
        [Required(ErrorMessage = "不能为空")]
        [StringLength(20, ErrorMessage = "过长！输入最大长度为20")]
        public string Number { get; set; }
       
        /// <summary>
        /// 是否展示摘要8摘要text类型
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择")]
        public int Isshowabstract { get; set; }
        
        /// <summary>
        /// 是否展示标签9标签text类型
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择")]
        public int Isshowtags { get; set; }
        
        /// <summary>
        /// 是否展示视频URL
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择")]
        public int Isshowvideo { get; set; }
        
        /// <summary>
        /// 是否展示音频URL
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择")]
        public int Isshowaudio { get; set; }
        
        /// <summary>
        /// 是否展示详情大图
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择")]
        public int Isshowbannerimg { get; set; }
        
        /// <summary>
        /// 是否展示详情列表小图
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择")]
        public int Isshowlistimg { get; set; }
        
        /// <summary>
        /// 是否展示级数
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择")]
        public int Isshowlevelcode { get; set; }
        
        /// <summary>
        /// 是否展示简介
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择")]
        public int Isshowdescription { get; set; }
        
        /// <summary>
        /// 是否展示语言选择
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择")]
        public int Isshowlanguage { get; set; }

    }
}
