/*
 * API response base whose status code and message default to a system error.
 */
using static Ralvovo.Model.GlobalVariable;

namespace Ralvovo.Web.Areas.Api.Models
{
    public class BaseModel
    {
        /// <summary>
        /// Stays an error unless a caller assigns another code.
        /// </summary>
        public int statusCode { get; set; }= (int)ReturnStatusCode.系统错误;
        public string msg { get; set; } = "系统错误";
    }
}
