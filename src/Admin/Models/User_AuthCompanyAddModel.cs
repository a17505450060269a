/*
 * Input model for adding a company record. The name, contact, address, licence, legal person and
 * descriptive fields each carry Required and StringLength rules, the coordinates are
 * range-checked, and the user, time, check state, logo and licence photo fields carry no rules.
 * ASP.NET Core MVC applies these annotations during model binding and records each failure's
 * message in model state.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DataAnnotations = System.ComponentModel.DataAnnotations;

using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// 增加_User_authcompany表实体Model
    /// </summary>
    public class User_AuthCompanyAddModel
    {
        /// <summary>
        /// Name needs 1 to 100 non-blank characters, as do the other required strings below but the
        /// long texts (introduction, service, contact note), which have no practical length limit.
        /// </summary>
        [DisplayName(@"名称")]
        [DataAnnotations.Required(ErrorMessage = "名称不能为空")]
        [StringLength(100, ErrorMessage = "名称过长！输入最大长度为30")]
        public string Name { get; set; }


		/// <summary>
		/// User_id, Regtime, Ischeck and Logo have no attributes, so whatever is posted for them
		/// binds without validation, and a Logo that is not posted stays null.
		/// </summary>
		public long User_id { get; set; }
		public System.DateTime Regtime { get; set; }
		public int Ischeck { get; set; }
		public string Logo { get; set; }
        /// <summary>
        /// The {1} in this message is replaced by the StringLength maximum, giving 100.
        /// </summary>
        [DisplayName(@"企业全称")]
        [DataAnnotations.Required(ErrorMessage = "企业全称不能为空")]
        [StringLength(100, ErrorMessage = "企业全称过长！输入最大长度为{1}")]
		public string Enterprisename { get; set; }
        /// <summary>
        /// StringLength rejects text beyond 100 characters; Adress, Licensenumber, Fax, Legalperson
        /// and Legalpersonphone use the same 100 limit.
        /// </summary>
        [DisplayName(@"企业电话")]
        [DataAnnotations.Required(ErrorMessage = "企业电话不能为空")]
        [StringLength(100, ErrorMessage = "企业电话过长！输入最大长度为30")]
		public string Tell { get; set; }
        [DisplayName(@"企业地址")]
        [DataAnnotations.Required(ErrorMessage = "企业地址不能为空")]
        [StringLength(100, ErrorMessage = "企业地址过长！输入最大长度为50")]
		public string Adress { get; set; }
        [DisplayName(@"企业证件号")]
        [DataAnnotations.Required(ErrorMessage = "企业证件号不能为空")]
        [StringLength(100, ErrorMessage = "企业证件号过长！输入最大长度为50")]
		public string Licensenumber { get; set; }
        /// <summary>
        /// Licensephoto has no rules, so it may be left null or empty.
        /// </summary>
        public string Licensephoto { get; set; }
        [DisplayName(@"企业传真")]
        [DataAnnotations.Required(ErrorMessage = "企业传真不能为空")]
        [StringLength(100, ErrorMessage = "企业传真过长！输入最大长度为30")]
		public string Fax { get; set; }
        [DisplayName(@"企业法人")]
        [DataAnnotations.Required(ErrorMessage = "企业法人不能为空")]
        [StringLength(100, ErrorMessage = "企业法人过长！输入最大长度为30")]
		public string Legalperson { get; set; }
        [DisplayName(@"法人联系电话")]
        [DataAnnotations.Required(ErrorMessage = "法人联系电话不能为空")]
        [StringLength(100, ErrorMessage = "法人联系电话过长！输入最大长度为30")]
		public string Legalpersonphone { get; set; }
        [DisplayName(@"介绍")]
        [DataAnnotations.Required(ErrorMessage = "介绍不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "介绍过长！输入最大长度为2147483647")]
		public string Introduce { get; set; }
        /// <summary>
        /// A decimal is never null, so Required does not catch a missing value. Range takes any
        /// longitude, west (negative) or east, from -180 to 180.
        /// </summary>
        [DisplayName(@"经度")]
        [DataAnnotations.Required(ErrorMessage = "经度不能为空")]
		[DataAnnotations.Range(-180, 180, ErrorMessage = "经度应在-180到180之间")]
		public decimal Pointx { get; set; }
        /// <summary>
        /// The same rules as Pointx apply, for a latitude from -90 to 90.
        /// </summary>
        [DisplayName(@"纬度")]
        [DataAnnotations.Required(ErrorMessage = "纬度不能为空")]
		[DataAnnotations.Range(-90, 90, ErrorMessage = "纬度应在-90到90之间")]
		public decimal Pointy { get; set; }
        /// <summary>
        /// Range passes -1 and every larger int; -2 is the first value refused.
        /// </summary>
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择排序")]
        [DisplayName(@"排序")]
		public int Sort { get; set; }
        /// <summary>
        /// County_Id keeps the same -1 lower bound, so any id from -1 up passes, whether or not a
        /// matching county exists.
        /// </summary>
        [DataAnnotations.Range(-1, int.MaxValue, ErrorMessage = "请选择区/县ID")]
        [DisplayName(@"区/县ID")]
		public int County_Id { get; set; }
        /// <summary>
        /// Mail is checked only for presence and a 100-character cap.
        /// </summary>
        [DisplayName(@"企业邮箱")]
        [DataAnnotations.Required(ErrorMessage = "企业邮箱不能为空")]
        [StringLength(100, ErrorMessage = "企业邮箱过长！输入最大长度为80")]
		public string Mail { get; set; }
        /// <summary>
        /// Service, like Contacttxt below, must hold at least one non-whitespace character.
        /// </summary>
        [DisplayName(@"企业服务")]
        [DataAnnotations.Required(ErrorMessage = "企业服务不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "企业服务过长！输入最大长度为2147483647")]
		public string Service { get; set; }
        [DisplayName(@"企业联系说明")]
        [DataAnnotations.Required(ErrorMessage = "企业联系说明不能为空")]
        [StringLength(int.MaxValue, ErrorMessage = "企业联系说明过长！输入最大长度为2147483647")]
		public string Contacttxt { get; set; }
    }
}
