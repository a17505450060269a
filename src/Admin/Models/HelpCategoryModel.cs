/*
 * Carries the values of a help category form, with annotations that model validation checks: the
 * title must be present and at most 30 characters, and Language and Base_Id must be -1 or greater.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// Range includes its lower bound, so a Language of -1 passes, while -2 fails with the
    /// select-language message.
    /// </summary>
    public class HelpCategoryModel
    {
        /// <summary>
        /// 分类
        /// </summary>
        [Required(ErrorMessage = "分类不能为空")]
        [StringLength(30, ErrorMessage = "分类长度不能大于30")]
        public string HelpCategoryTitle { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        [Required(ErrorMessage = "排序不能为空")]
        [DisplayName("排序")]
        public int DisplayOrder { get; set; }

        /// <summary>
        /// 语言版本
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择语言版本")]
        [DisplayName("语言版本")]
        public int Language { get; set; }

        /// <summary>
        /// Base_Id统一标识，默认为中文
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择统一标识，默认为中文")]
        [DisplayName("统一标识，默认为中文")]
        public int Base_Id { get; set; }


    }
}
