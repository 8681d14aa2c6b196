/*
 * Row tests that an AcceptAttribute built with "csv" accepts null and strings ending in a dot plus
 * that extension, and rejects other strings, dates and integers. Each test builds its own
 * attribute and calls IsValid once.
 */
using System;
using MbUnit.Framework;
using jQuery.Validation.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace jQuery.Validation.Tests
{
    [TestFixture]
    public class AcceptAttributeTest
    {
        /// <summary>
        /// Only some tests use this factory; the others construct the same "csv" attribute inline,
        /// so changing the extension here alone leaves those tests on "csv".
        /// </summary>
        public static AcceptAttribute GetAttribute()
        {
            return new AcceptAttribute("csv");
        }

        [Test]
        [Row(".csv")]
        [Row("file.csv")]
        public void IsValidForCorrectStrings(string value)
        {
            var attribute = new AcceptAttribute("csv");
            Assert.IsTrue(attribute.IsValid(value));
        }

        [Test]
        public void IsValidForNullValue()
        {
            var attribute = GetAttribute();
            Assert.IsTrue(attribute.IsValid(null));
        }

        /// <summary>
        /// These rows show that the dot is required ("csv" fails) and that the extension must end
        /// the string ("file.csv123" and "file.csv.ext" fail).
        /// </summary>
        [Test]
        [Row("file.css")]
        [Row("csv")]
        [Row("file.csv123")]
        [Row("file.csv.ext")]
        public void IsNotValidForIncorrectStrings(string value)
        {
            var attribute = GetAttribute();
            Assert.IsFalse(attribute.IsValid(value));
        }

        [Test]
        public void IsNotValidForDateObjects()
        {
            var attribute = new AcceptAttribute("csv");
            Assert.IsFalse(attribute.IsValid(DateTime.Today));
        }

        [Test]
        public void IsNotValidForIntegerObjects()
        {
            var attribute = new AcceptAttribute("csv");
            Assert.IsFalse(attribute.IsValid(123));
        }
    }
}
