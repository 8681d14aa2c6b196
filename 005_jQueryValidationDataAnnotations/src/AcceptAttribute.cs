/*
 * Checks on the server that a string ends in a dot followed by an allowed extension. It builds a
 * regular expression from Extension each time a value is validated.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace jQuery.Validation.DataAnnotations
{
    
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class AcceptAttribute : ValidationAttribute
    {
        public const string RegExString = @"\.({0})$";

        private string _extension;

        public string Extension
        {
            get { return _extension; }
            set { _extension = value; }
        }

        public AcceptAttribute(string extension)
        {

            Extension = extension;
        }

        public override bool IsValid(object value)
        {

            if (value == null)
            {
                return true;
            }

            if (value is string)
            {
                // Extension goes into the pattern as written, so "jpg|png" gives \.(jpg|png)$.
                // That matches "a.png" but not "a.PNG", "a.png.txt" or the empty string.
                Regex re = new Regex(String.Format(RegExString, Extension));
                return re.IsMatch(value.ToString());
            }

            // Any non-null value that is not a string fails.
            return false;
        }
    }
} 
