using System;
using MbUnit.Framework;
using jQuery.Validation.DataAnnotations;

namespace jQuery.Validation.Tests
{
    [TestFixture]
    public class EmailAttributeTest
    {
        [Test]
        [Row("name@example.com")]
        [Row("first.last+tag@mail.example.org")]
        public void IsValidForCorrectStrings(string value)
        {
            var attribute = new EmailAttribute();
            Assert.IsTrue(attribute.IsValid(value));
        }

        [Test]
        public void IsValidForNullValue()
        {
            var attribute = new EmailAttribute();
            Assert.IsTrue(attribute.IsValid(null));
        }

        /// <summary>
        /// An address needs one @ with a local part before it and a host after it, and no spaces.
        /// </summary>
        [Test]
        [Row("name.example.com")]
        [Row("@example.com")]
        [Row("name@")]
        [Row("na me@example.com")]
        [Row("name@@example.com")]
        public void IsNotValidForIncorrectStrings(string value)
        {
            var attribute = new EmailAttribute();
            Assert.IsFalse(attribute.IsValid(value));
        }

        [Test]
        public void IsNotValidForIntegerObjects()
        {
            var attribute = new EmailAttribute();
            Assert.IsFalse(attribute.IsValid(123));
        }
    }
}
