/*
 * Row tests for CreditCardAttribute.IsValid: the listed digit values, plain or grouped with
 * hyphens or spaces, are expected to pass, as is null, while a non-numeric string, the all-ones
 * number and a DateTime are expected to fail.
 */
using System;
using MbUnit.Framework;
using jQuery.Validation.DataAnnotations;

namespace jQuery.Validation.Tests
{
    [TestFixture]
    public class CreditCardAttributeTest
    {
        [Test]
        [Row(446667651)]
        [Row("446-667-651")]
        [Row("446 667 651")]
        [Row("446667651")]
        public void IsValidForCorrectStrings(string value)
        {
            var attribute = new CreditCardAttribute();
            Assert.IsTrue(attribute.IsValid(value));
        }

        [Test]
        public void IsValidForNullValue()
        {
            var attribute = new CreditCardAttribute();
            Assert.IsTrue(attribute.IsValid(null));
        }

        [Test]
        [Row(1111111111111111L)]
        [Row("testString")]
        [Row("1111 1111 1111 1111")]
        public void IsNotValidForIncorrectStrings(string value)
        {
            var attribute = new CreditCardAttribute();
            Assert.IsFalse(attribute.IsValid(value));
        }

        [Test]
        public void IsNotValidForDateObjects()
        {
            var attribute = new CreditCardAttribute();
            Assert.IsFalse(attribute.IsValid(DateTime.Today));
        }
    }
}
