/*
 * Server-side check that a property holds a date, either as a DateTime or as text in
 * year-month-day form such as 2010-03-05.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace jQuery.Validation.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DateIsoAttribute : ValidationAttribute
    {
        public DateIsoAttribute() { }

        public override bool IsValid(object value)
        {
            if (value == null)
            {
                return true;
            }

            DateTime result;

            if (value is DateTime)
            {
                return true;
            }

            if (value is string)
            {
                // MM and dd need two digits each, so 2010-3-5 is rejected; null passes above and
                // values of other types fail below.
                return DateTime.TryParseExact(value.ToString(), "yyyy-MM-dd", CultureInfo.CurrentCulture,
                    DateTimeStyles.None, out result);
            }

            return false;
        }
    }
}
