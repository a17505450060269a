using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// 模型User_WithdrawModel 用户提现新增使用的模型
    /// </summary>
    public class User_WithdrawAddModel
    {
        /// <summary>
        /// 用户账号
        /// 
        /// </summary>
        [DisplayName("用户账号")]
        [Required(ErrorMessage = "请输入用户账号")]
        [StringLength(100, ErrorMessage = "请输入用户账号过长！输入最大长度为100")]
        public string Uid { get; set; }
        /// <summary>
        /// 类型；0银行1支付2微信
        /// 
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择类型；0银行1支付2微信")]
        [DisplayName("类型；0银行1支付2微信")]
        public int Type { get; set; }
        /// <summary>
        /// 银行名称/第三方公司名称
        /// 
        /// </summary>
        [DisplayName("银行名称/第三方公司名称")]
        [Required(ErrorMessage = "银行名称/第三方公司名称不能为空")]
        [StringLength(100, ErrorMessage = "银行名称/第三方公司名称过长！输入最大长度为50")]
        public string Companyname { get; set; }

        /// <summary>
        /// 开户行名称/第三方办公网点
        /// 
        /// </summary>
        [DisplayName("开户行名称/第三方办公网点")]
        [Required(ErrorMessage = "开户行名称/第三方办公网点不能为空")]
        [StringLength(100, ErrorMessage = "开户行名称/第三方办公网点过长！输入最大长度为100")]
        public string Outletsname { get; set; }

        /// <summary>
        /// 用户姓名
        /// 
        /// </summary>
        [DisplayName("用户姓名")]
        [Required(ErrorMessage = "用户姓名不能为空")]
        [StringLength(100, ErrorMessage = "用户姓名过长！输入最大长度为20")]
        public string Username { get; set; }
        /// <summary>
        /// 用户手机号
        /// 
        /// </summary>
        [DisplayName("用户手机号")]
        [Required(ErrorMessage = "用户手机号不能为空")]
        [StringLength(100, ErrorMessage = "用户手机号过长！输入最大长度为20")]
        public string Mobile { get; set; }
        /// <summary>
        /// 申请时间
        /// 
        /// </summary>
        [DisplayName("申请时间")]
        public System.DateTime Applytime { get; set; }
        /// <summary>
        /// 开户卡号
        /// 
        /// </summary>
        [DisplayName("开户卡号")]
        [Required(ErrorMessage = "开户卡号不能为空")]
        [StringLength(100, ErrorMessage = "开户卡号过长！输入最大长度为50")]
        public string Cardnumber { get; set; }
        /// <summary>
        /// 状态；0刚申请1满足通过2冻结3解冻
        /// 
        /// </summary>
        public int State { get; set; }
        /// <summary>
        /// 转款方式；0人工1系统
        /// 
        /// </summary>
        public int Transfertype { get; set; }
        /// <summary>
        /// 转款单号
        /// 
        /// </summary>
        public string Transfercode { get; set; }
        /// <summary>
        /// 转款时间
        /// 
        /// </summary>
        public System.DateTime Transfertime { get; set; }
        /// <summary>
        /// 转款图片
        /// 
        /// </summary>
        public string Transferimg { get; set; }
        /// <summary>
        /// 转款备注
        /// 
        /// </summary>
        [DisplayName("转款备注")]
        [Required(ErrorMessage = "转款备注不能为空")]
        [StringLength(100, ErrorMessage = "转款备注过长！输入最大长度为150")]
        public string Remark { get; set; }
        
        /// <summary>
        /// 排序
        /// 
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择排序")]
        [DisplayName("排序")]
        public int Sort { get; set; }
        /// <summary>
        /// 转款金额
        /// 
        /// </summary>
        [DisplayName("转款金额")]
        [Required(ErrorMessage = "转款金额不能为空")]
        public decimal Money { get; set; }

    }
    /// <summary>
    /// 模型User_WithdrawModel 用户提现编辑使用的模型
    /// </summary>
    public class User_WithdrawEditModel
    {
        /// <summary>
        /// ID
        /// 
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 用户账号
        /// 
        /// </summary>
        public string Uid { get; set; }
        /// <summary>
        /// 类型；0银行1支付2微信
        /// 
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 银行名称/第三方公司名称
        /// 
        /// </summary>
        [DisplayName("银行名称/第三方公司名称")]
        [Required(ErrorMessage = "银行名称/第三方公司名称不能为空")]
        [StringLength(100, ErrorMessage = "银行名称/第三方公司名称过长！输入最大长度为50")]
        public string Companyname { get; set; }

        /// <summary>
        /// 开户行名称/第三方办公网点
        /// 
        /// </summary>
        [DisplayName("开户行名称/第三方办公网点")]
        [Required(ErrorMessage = "开户行名称/第三方办公网点不能为空")]
        [StringLength(100, ErrorMessage = "开户行名称/第三方办公网点过长！输入最大长度为100")]
        public string Outletsname { get; set; }

        /// <summary>
        /// 用户姓名
        /// 
        /// </summary>
        [DisplayName("用户姓名")]
        [Required(ErrorMessage = "用户姓名不能为空")]
        [StringLength(100, ErrorMessage = "用户姓名过长！输入最大长度为20")]
        public string Username { get; set; }
        /// <summary>
        /// 用户手机号
        /// 
        /// </summary>
        [DisplayName("用户手机号")]
        [Required(ErrorMessage = "用户手机号不能为空")]
        [StringLength(100, ErrorMessage = "用户手机号过长！输入最大长度为20")]
        public string Mobile { get; set; }
        /// <summary>
        /// 开户卡号
        /// 
        /// </summary>
        [DisplayName("开户卡号")]
        [Required(ErrorMessage = "开户卡号不能为空")]
        [StringLength(100, ErrorMessage = "开户卡号过长！输入最大长度为50")]
        public string Cardnumber { get; set; }
        /// <summary>
        /// 申请时间
        /// 
        /// </summary>
        [DisplayName("申请时间")]
        public System.DateTime Applytime { get; set; }
        /// <summary>
        /// 状态；0刚申请1处理中2已完成-失败3已完成-成功
        /// 
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择状态；0刚申请1处理中2已完成-失败3已完成-成功")]
        [DisplayName("状态；0刚申请1处理中2已完成-失败3已完成-成功")]
        public int State { get; set; }
        /// <summary>
        /// 转款方式；0人工1系统
        /// 
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择转款方式；0人工1系统")]
        [DisplayName("转款方式；0人工1系统")]
        public int Transfertype { get; set; }
        /// <summary>
        /// 转款单号
        /// 
        /// </summary>
        [DisplayName("转款单号")]
        [Required(ErrorMessage = "转款单号不能为空")]
        [StringLength(100, ErrorMessage = "转款单号过长！输入最大长度为50")]
        public string Transfercode { get; set; }
        /// <summary>
        /// 转款时间
        /// 
        /// </summary>
        [DisplayName("转款时间")]
        public System.DateTime Transfertime { get; set; }
        /// <summary>
        /// 转款图片
        /// 
        /// </summary>
        public string Transferimg { get; set; }
        /// <summary>
        /// 转款备注
        /// 
        /// </summary>
        [DisplayName("转款备注")]
        [Required(ErrorMessage = "转款备注不能为空")]
        [StringLength(100, ErrorMessage = "转款备注过长！输入最大长度为150")]
        public string Remark { get; set; }
        /// <summary>
        /// 排序
        /// 
        /// </summary>
        [Range(-1, int.MaxValue, ErrorMessage = "请选择排序")]
        [DisplayName("排序")]
        public int Sort { get; set; }
        /// <summary>
        /// 金额
        /// 
        /// </summary>
        [Range(0.01, int.MaxValue, ErrorMessage = "金额必须大于0")]
        [DisplayName("金额")]
        public decimal Money { get; set; }
        /// <summary>
        /// 是否删除0否1是
        /// 
        /// </summary>
        public int Isinvalid { get; set; }
    }

}
