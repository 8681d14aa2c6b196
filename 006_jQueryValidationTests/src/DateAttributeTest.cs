/*
 * Row tests for DateAttribute.IsValid: slash- and hyphen-separated date strings pass, as do a
 * DateTime value and null, while an unparseable string, a date with 13 in the first field and an
 * integer fail.
 */
using System;
using MbUnit.Framework;
using jQuery.Validation.DataAnnotations;

namespace jQuery.Validation.Tests
{
    [TestFixture]
    public class DateAttributeTest
    {
        [Test]
        [Row("1/1/2009")]
        [Row("12/1/2009")]
        [Row("1-1-2009")]
        [Row("1/13/2009")]
        public void IsValidForCorrectStrings(object value)
        {
            var attribute = new DateAttribute();
            Assert.IsTrue(attribute.IsValid(value));
        }

        [Test]
        public void IsValidForDateValues()
        {
            var attribute = new DateAttribute();
            Assert.IsTrue(attribute.IsValid(DateTime.Today));
        }

        [Test]
        public void IsValidForNullValue()
        {
            var attribute = new DateAttribute();
            Assert.IsTrue(attribute.IsValid(null));
        }

        [Test]
        [Row("13/1/2009")]
        [Row("test string")]
        public void IsNotValidForIncorrectStrings(string value)
        {
            var attribute = new DateAttribute();
            Assert.IsFalse(attribute.IsValid(value));
        }

        [Test]
        public void IsNotValidForIntegerObjects()
        {
            var attribute = new DateAttribute();
            Assert.IsFalse(attribute.IsValid(123));
        }
    }
}
