using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace jQuery.Validation.DataAnnotations
{
    
    /// <summary>
    /// Accepts http, https and ftp URLs given as strings; other non-null types fail.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class UrlAttribute : ValidationAttribute
    {
        /// <summary>
        /// A scheme, "://", a host with no spaces, then an optional path, query or fragment, so
        /// "http://example.com/a?b" passes and "example.com" or "mailto:x@y" fail.
        /// </summary>
        public const string RegExString = @"^(?:https?|ftp)://[^\s/?#]+(?:[/?#]\S*)?$";

        public UrlAttribute()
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
                Regex re = new Regex(RegExString, RegexOptions.IgnoreCase);
                return re.IsMatch(value.ToString());
            }

            return false;
        }
    }
}
