/*
 * Holds one free-text description, with no validation rules.
 */
using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Web.Admin.Models
{
    public class HelpModel
    {
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
    }
}
