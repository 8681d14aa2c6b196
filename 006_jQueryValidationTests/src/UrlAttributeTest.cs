using System;
using MbUnit.Framework;
using jQuery.Validation.DataAnnotations;

namespace jQuery.Validation.Tests
{
    [TestFixture]
    public class UrlAttributeTest
    {
        [Test]
        [Row("http://example.com")]
        [Row("https://www.example.com/path/page.html?q=1#top")]
        [Row("ftp://files.example.com/pub")]
        public void IsValidForCorrectStrings(string value)
        {
            var attribute = new UrlAttribute();
            Assert.IsTrue(attribute.IsValid(value));
        }

        [Test]
        public void IsValidForNullValue()
        {
            var attribute = new UrlAttribute();
            Assert.IsTrue(attribute.IsValid(null));
        }

        /// <summary>
        /// Only the http, https and ftp schemes pass, and a host must follow "://".
        /// </summary>
        [Test]
        [Row("www.example.com")]
        [Row("mailto:name@example.com")]
        [Row("http://")]
        [Row("http://exa mple.com")]
        public void IsNotValidForIncorrectStrings(string value)
        {
            var attribute = new UrlAttribute();
            Assert.IsFalse(attribute.IsValid(value));
        }

        [Test]
        public void IsNotValidForDateObjects()
        {
            var attribute = new UrlAttribute();
            Assert.IsFalse(attribute.IsValid(DateTime.Today));
        }
    }
}
