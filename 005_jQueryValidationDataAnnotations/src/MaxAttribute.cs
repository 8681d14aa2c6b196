/*
 * Enforces an upper bound on the server. The value's text is parsed as a double under the current
 * culture and compared, inclusively, with the integer Maximum.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace jQuery.Validation.DataAnnotations
{
    
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class MaxAttribute : ValidationAttribute
    {

        private int _maximum;

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        public MaxAttribute(int maximum)
        {
            Maximum = maximum;
        }

        public override bool IsValid(object value)
        {

            double number;

            if (value == null)
            {
                return true;
            }

            if (double.TryParse(value.ToString(), out number))
            {
                return number <= Maximum;
            }

            // Text that does not parse passes: with Maximum 10, "10" passes, "10.5" fails and
            // "abc" passes.
            return true;
        }
    }
}
