/*
 * Checks presence on the server. Null and the empty string fail, while any other value passes,
 * including whitespace-only text and non-string values such as 0 or false.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace jQuery.Validation.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class RequiredAttribute : ValidationAttribute
    {

        public RequiredAttribute()
            : base()
        {
        }

        public override bool IsValid(object value)
        {

            if ((value == null) || ((value is string) && (((string)value).Length == 0)))
            {
                return false;
            }

            return true;
        }
    }
} 
