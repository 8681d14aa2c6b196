/*
 * Validates a card number on the server with the Luhn checksum. Text holding anything but digits,
 * hyphens and spaces is rejected, the separators are stripped, and the digits are summed from the
 * right with every second one doubled.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace jQuery.Validation.DataAnnotations
{
    
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class CreditCardAttribute : ValidationAttribute
    {
        public CreditCardAttribute()
        {
        }

        public override bool IsValid(object value)
        {
            

            if (value == null)
            {
                return true;
            }
            string number = value.ToString();
            Regex otherCharacters = new Regex("[^0-9- ]+");
            if (otherCharacters.IsMatch(number))
            {
                return false;
            }
            // remove '-' and spaces
            Regex re = new Regex(@"\D");
            number = re.Replace(number, String.Empty);

            int checksum = 0;
            bool evenDigit = false;

            // Example "59": 9 is added as is, then 5 doubles to 10 and drops to 1, so the checksum
            // is 10 and the number passes.
            for (int i = number.Length - 1; i >= 0; i--)
            {
                char digit = number[i];

                try
                {
                    int val = int.Parse(digit.ToString());
                    if (evenDigit)
                    {
                        if ((val *= 2) > 9)
                            val -= 9;
                    }

                    checksum += val;
                    evenDigit = !evenDigit;
                }
                catch
                {
                    return false;
                }
            }

            // Text with no digits at all, such as "" or " - ", leaves the checksum at 0 and
            // passes.
            return ((checksum % 10) == 0);
        }
    }
} 
