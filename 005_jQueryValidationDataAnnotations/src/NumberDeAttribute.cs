/*
 * Server-side check that a property holds a number, either as a numeric value or as text in German
 * notation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace jQuery.Validation.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class NumberDeAttribute : ValidationAttribute
    {
        /// <summary>
        /// Matches an optional minus, plain digits or dot-separated groups of three, and optional
        /// comma decimals: 1.234,5 and 1234 pass, while 1.23 and 1,234.5 fail.
        /// </summary>
        public const string RegExString =
            @"^-?(?:\d+|\d{1,3}(?:\.\d{3})+)(?:,\d+)?$";

        public NumberDeAttribute() { }

        public override bool IsValid(object value)
        {
            if (value == null)
            {
                return true;
            }

            if (value is double || value is float || value is decimal || value is int ||
                value is short || value is long)
            {
                return true;
            }

            if (value is string)
            {
                var regex = new Regex(RegExString);
                return regex.IsMatch(value.ToString());
            }

            return false;
        }
    }
}
