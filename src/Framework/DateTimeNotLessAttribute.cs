/*
 * Checks a DateTime property against another DateTime property of the same model, read by
 * reflection from the instance being validated, and refuses it only when it is strictly earlier.
 */
using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Web.Framework
{
    /// <summary>
    /// Refuses a time that is earlier than the time in another property of the same model.
    /// </summary>
    public class DateTimeNotLessAttribute : ValidationAttribute
    {
        private readonly string _otherProperty;
        private readonly string _otherName;

        public DateTimeNotLessAttribute(string otherProperty, string otherName)
        {
            _otherProperty = otherProperty;
            _otherName = otherName;
        }

        protected override ValidationResult IsValid(object value, ValidationContext context)
        {
            // A missing property gives null here, and when either side is not a DateTime the check
            // passes.
            var other = context.ObjectType.GetProperty(_otherProperty)?.GetValue(context.ObjectInstance);
            if (value is DateTime time && other is DateTime start && time < start)
                return new ValidationResult(ErrorMessage ?? (context.DisplayName + "不能小于" + _otherName));
            return ValidationResult.Success;
        }
    }
}
