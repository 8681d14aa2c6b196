/*
 * Enforces a lower bound on the server. The value's text is parsed as a double under the current
 * culture and compared, inclusively, with the integer Minimum.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace jQuery.Validation.DataAnnotations
{
   
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class MinAttribute : ValidationAttribute
    {

        private int _minimum;

        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; }
        }

        public MinAttribute(int minimum)
        {
            Minimum = minimum;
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
                return number >= Minimum;
            }

            // Text that does not parse passes: with Minimum 5, "5" passes, "4.9" fails and "abc"
            // passes.
            return true;
        }
    }
}
