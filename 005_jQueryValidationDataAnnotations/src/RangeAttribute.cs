/*
 * Enforces an inclusive range on the server. The value is parsed as a double under the current
 * culture and compared with the integer Minimum and Maximum. Null passes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace jQuery.Validation.DataAnnotations
{
    
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class RangeAttribute : ValidationAttribute
    {

        private int _minimum;
        private int _maximum;

        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; }
        }

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        public RangeAttribute(int minimum, int maximum)
        {
            Minimum = minimum;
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
                // With 1 and 10, "0" fails while "1" and "10" pass. If Minimum exceeds Maximum, no
                // parsed number can pass.
                return number >= Minimum && number <= Maximum;
            }

            // Text that does not parse passes.
            return true;
        }
    }
}
