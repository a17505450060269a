using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// 模型User_AuthCompanyModel 企业编辑使用的模型
    /// </summary>
    public class User_AuthCompanyEditModel
    {
        /// <summary>
        /// 认证ID
        /// 
        /// </summary>
        public decimal Authen_id { get; set; }
        /// <summary>
        /// 名称
        /// 
        /// </summary>
        [DisplayName("名称")]
        [Required(ErrorMessage = "名称不能为空")]
        [StringLength(100, ErrorMessage = "名称过长！输入最大长度为30")]
        public string Name { get; set; }
        /// <summary>
        /// 认证用户
        /// 
        /// </summary>
        public long User_Id { get; set; }
        /// <summary>
        /// 0已认证  1未认证   2不通过
        /// 
        /// </summary>
        public int Ischeck { get; set; }
        /// <summary>
        /// 企业站点Logo
        /// 
        /// </summary>
        public string Logo { get; set; }
        /// <summary>
        /// 企业全称
        /// 
        /// </summary>
        [DisplayName("企业全称")]
        [Required(ErrorMessage = "企业全称不能为空")]
        [StringLength(100, ErrorMessage = "企业全称过长！输入最大长度为100")]
        public string Enterprisename { get; set; }
        /// <summary>
        /// 企业电话
        /// 
        /// </summary>
        [DisplayName("企业电话")]
        [Required(ErrorMessage = "企业电话不能为空")]
        [StringLength(100, ErrorMessage = "企业电话过长！输入最大长度为30")]
        public string Tell { get; set; }
        /// <summary>
        /// 企业地址
        /// 
        /// </summary>
        [DisplayName("企业地址")]
        [Required(ErrorMessage = "企业地址不能为空")]
        [StringLength(100, ErrorMessage = "企业地址过长！输入最大长度为50")]
        public string Adress { get; set; }
        /// <summary>
        /// 企业证件号
        /// 
        /// </summary>
        [DisplayName("企业证件号")]
        [Required(ErrorMessage = "企业证件号不能为空")]
        [StringLength(100, ErrorMessage = "企业证件号过长！输入最大长度为50")]
        public string Licensenumber { get; set; }
        /// <summary>
        /// 企业证件照
        /// 
        /// </summary>
        public string Licensephoto { get; set; }
        /// <summary>
        /// 企业传真
        /// 
        /// </summary>
        [DisplayName("企业传真")]
        [Required(ErrorMessage = "企业传真不能为空")]
        [StringLength(100, ErrorMessage = "企业传真过长！输入最大长度为30")]
        public string Fax { get; set; }
        /// <summary>
        /// 企业法人
        /// 
        /// </summary>
        [DisplayName("企业法人")]
        [Required(ErrorMessage = "企业法人不能为空")]
        [StringLength(100, ErrorMessage = "企业法人过长！输入最大长度为30")]
        public string Legalperson { get; set; }
        /// <summary>
        /// 法人联系电话
        /// 
        /// </summary>
        [DisplayName("法人联系电话")]
        [Required(ErrorMessage = "法人联系电话不能为空")]
        [StringLength(100, ErrorMessage = "法人联系电话过长！输入最大长度为30")]
        public string Legalpersonphone { get; set; }
        /// <summary>
        /// 介绍
        /// 
        /// </summary>
        [DisplayName("介绍")]
        [Required(ErrorMessage = "介绍不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "介绍过长！输入最大长度为2147483647")]
        public string Introduce { get; set; }
        /// <summary>
        /// 经度
        /// 
        /// </summary>
        public decimal Pointx { get; set; }
        /// <summary>
        /// 纬度
        /// 
        /// </summary>
        public decimal Pointy { get; set; }
        /// <summary>
        /// 排序
        /// 
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择排序")]
        [DisplayName("排序")]
        public int Sort { get; set; }
        /// <summary>
        /// 县区ID
        /// 
        /// </summary>
        public int County_Id { get; set; }
        /// <summary>
        /// 企业邮箱
        /// 
        /// </summary>
        [DisplayName("企业邮箱")]
        [Required(ErrorMessage = "企业邮箱不能为空")]
        [StringLength(100, ErrorMessage = "企业邮箱过长！输入最大长度为80")]
        public string Mail { get; set; }
        /// <summary>
        /// 企业服务
        /// 
        /// </summary>
        [DisplayName("企业服务")]
        [Required(ErrorMessage = "企业服务不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "企业服务过长！输入最大长度为2147483647")]
        public string Service { get; set; }
        /// <summary>
        /// 企业联系说明
        /// 
        /// </summary>
        [DisplayName("企业联系说明")]
        [Required(ErrorMessage = "企业联系说明不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "企业联系说明过长！输入最大长度为2147483647")]
        public string Contacttxt { get; set; }
    }

}
