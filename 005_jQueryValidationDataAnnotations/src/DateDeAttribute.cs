/*
 * Server-side check that a property holds a date, either as a DateTime or as text in
 * day.month.year form such as 5.3.2010.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace jQuery.Validation.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DateDeAttribute : ValidationAttribute
    {
        public DateDeAttribute() {}

        public override bool IsValid(object value)
        {
            // Null passes, which leaves emptiness to a separate required check; values that are
            // neither DateTime nor string fail at the end.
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
                return DateTime.TryParseExact(value.ToString(), "d.M.yyyy", CultureInfo.CurrentCulture,
                    DateTimeStyles.AssumeLocal, out result);
            }

            return false;
        }
    }
}
