/*
 * Requires a minimum length on the server using the value's ToString text, so non-strings count
 * their printed characters. Null passes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace jQuery.Validation.DataAnnotations
{
    
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class MinLengthAttribute : ValidationAttribute
    {

        private int _minimumLength;

        public int MinimumLength
        {
            get { return _minimumLength; }
            set { _minimumLength = value; }
        }

        public MinLengthAttribute(int minimumLength)
        {

            MinimumLength = minimumLength;
        }

        public override bool IsValid(object value)
        {

            if (value == null)
            {
                return true;
            }

            // The bound is inclusive: with MinimumLength 3, "abc" passes and "ab" fails. The empty
            // string fails whenever the minimum is above zero.
            if (value.ToString().Length < MinimumLength)
            {
                return false;
            }

            return true;
        }
    }
}
