/*
 * Checks dates on the server. Null and DateTime values pass, strings pass only if
 * DateTime.TryParse accepts them under the current culture, and any other type fails.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace jQuery.Validation.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DateAttribute : ValidationAttribute
    {

        public DateAttribute()
            : base()
        {
        }

        public override bool IsValid(object value)
        {
            DateTime result;

            if (value == null)
            {
                return true;
            }

            if (value is DateTime)
            {
                return true;
            }

            if (value is string)
            {
                // An empty string does not parse, so it fails here.
                return DateTime.TryParse(value.ToString(), out result);
            }

            return false;
        }
    }
} 
