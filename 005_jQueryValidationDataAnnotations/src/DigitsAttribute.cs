/*
 * Checks on the server that a value's ToString text is one or more digits and nothing else. Null
 * passes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace jQuery.Validation.DataAnnotations
{
    
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DigitsAttribute : ValidationAttribute
    {
        public const string RegExString = @"^\d+$";

        public DigitsAttribute()
        {
        }

        public override bool IsValid(object value)
        {

            if (value == null)
            {
                return true;
            }

            Regex re = new Regex(RegExString);
            // Empty text and text such as "-5" or "1.0" fail. An int 42 passes as "42".
            return re.IsMatch(value.ToString());
        }
    }
}
