/*
 * Checks numbers on the server. Int, short, long, float, double and decimal values pass as they
 * are, strings must match RegExString, null passes, and every other type fails.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace jQuery.Validation.DataAnnotations
{
    
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class NumberAttribute : ValidationAttribute
    {
        /// <summary>
        /// Optional leading minus, then plain digits or digits grouped in threes by commas, then an
        /// optional dot and fraction: "1,234.5" and "-12" match, while "12,34", "+1" and ".5" do
        /// not.
        /// </summary>
        public const string RegExString = @"^-?(?:\d+|\d{1,3}(?:,\d{3})+)(?:\.\d+)?$";

        public NumberAttribute()
        {
        }

        public override bool IsValid(object value)
        {
            if (value == null)
            {
                return true;
            }

            if ((value is int) || (value is short) || (value is long) || (value is float) ||
                (value is double) || (value is decimal))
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
