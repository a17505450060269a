using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// 栏目视图模型
    /// </summary>
    public class NewsTypeModel
    {
        /// <summary>
        /// 栏目ID
        /// </summary>
        public int Newstypeid { get; set; }
        /// <summary>
        /// 栏目名称
        /// </summary>
        [Required(ErrorMessage = "名称不能为空")]
        [StringLength(30, ErrorMessage = "名称长度不能大于30")]
        public string NewsTypeName { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        [DisplayName("排序")]
        public int DisplayOrder { get; set; }

        /// <summary>
        /// 语言版本
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择语言版本")]
        [DisplayName("语言版本")]
        public int Language { get; set; }
        /// <summary>
        /// Base_Id
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择统一标示ID,默认选中文项")]
        [DisplayName("统一标示ID,默认选中文项")]
        public int Base_Id { get; set; }
        /// <summary>
        /// 图片地址
        /// </summary>
        [DisplayName("图片地址")]
        public string Listimg { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DisplayName("备注")]
        [Required(ErrorMessage = "备注不能为空")]
        [StringLength(100, ErrorMessage = "备注过长！输入最大长度为500")]
        public string Remark { get; set; }

        /// <summary>
        /// 是否展示0展示1不展示
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择是否展示0展示1不展示")]
        [DisplayName("是否展示0展示1不展示")]
        public int Isshow { get; set; }
        /// <summary>
        /// 父类ID
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择")]
        [DisplayName("父类别")]
        public int Father_Id { get; set; }

    }
}
