/*
 * Enforces a length window on the server using the value's ToString text, inclusive at both ends.
 * Null passes, and non-strings are measured by their printed form.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace jQuery.Validation.DataAnnotations
{
    
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class RangeLengthAttribute : ValidationAttribute
    {

        private int _minimumLength;
        private int _maximumLength;

        public int MinimumLength
        {
            get { return _minimumLength; }
            set { _minimumLength = value; }
        }

        public int MaximumLength
        {
            get { return _maximumLength; }
            set { _maximumLength = value; }
        }

        public RangeLengthAttribute(int minimumLength, int maximumLength)
        {

            // The two setters are independent, so assigning the maximum first does not affect the
            // result.
            MaximumLength = maximumLength;
            MinimumLength = minimumLength;
        }

        public override bool IsValid(object value)
        {

            if (value == null)
            {
                return true;
            }

            // With 2 and 4, "a" fails, "ab" and "abcd" pass, and "abcde" fails. An empty string
            // fails whenever MinimumLength is above zero.
            if (value.ToString().Length < MinimumLength || value.ToString().Length > MaximumLength)
            {
                return false;
            }

            return true;
        }
    }
}
