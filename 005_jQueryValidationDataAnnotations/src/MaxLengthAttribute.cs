/*
 * Caps length on the server using the value's ToString text, so non-strings are measured by their
 * printed characters. Null passes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace jQuery.Validation.DataAnnotations
{
    
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class MaxLengthAttribute : ValidationAttribute
    {

        private int _maximumLength;

        public int MaximumLength
        {
            get { return _maximumLength; }
            set { _maximumLength = value; }
        }

        public MaxLengthAttribute(int maximumLength)
        {

            MaximumLength = maximumLength;
        }

        public override bool IsValid(object value)
        {

            if (value == null)
            {
                return true;
            }

            // The bound is inclusive: with MaximumLength 5, "hello" passes and "hello!" fails. An
            // int 123456 prints as six characters and also fails.
            if (value.ToString().Length > MaximumLength)
            {
                return false;
            }

            return true;
        }
    }
}
