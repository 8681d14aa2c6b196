using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace jQuery.Validation.DataAnnotations
{
    
    /// <summary>
    /// Accepts strings shaped like an e-mail address, e.g. name@example.com; other non-null types
    /// fail.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class EmailAttribute : ValidationAttribute
    {
        /// <summary>
        /// The HTML5 form of an address, the one the client's "email" rule applies: a local part,
        /// an @ and dot-separated host labels.
        /// </summary>
        public const string RegExString =
            @"^[a-zA-Z0-9.!#$%&'*+/=?^_`{|}~-]+@[a-zA-Z0-9](?:[a-zA-Z0-9-]{0,61}[a-zA-Z0-9])?(?:\.[a-zA-Z0-9](?:[a-zA-Z0-9-]{0,61}[a-zA-Z0-9])?)*$";

        public EmailAttribute()
        {
        }

        public override bool IsValid(object value)
        {
            if (value == null)
            {
                return true;
            }

            if (value is string)
            {
                Regex re = new Regex(RegExString);
                return re.IsMatch(value.ToString());
            }

            return false;
        }
    }
}
