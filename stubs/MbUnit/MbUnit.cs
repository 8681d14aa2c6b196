// Stand-in for MbUnit (not served by any registry): only the members that the tests call,
// handing the work on to NUnit 3.
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;
using NUnitFramework = NUnit.Framework;

namespace MbUnit.Framework
{
    public class TestFixtureAttribute : NUnitFramework.TestFixtureAttribute { }

    public class TestAttribute : NUnitFramework.TestAttribute { }

    /// <summary>Runs once per fixture, before its first test.</summary>
    public class FixtureSetUpAttribute : NUnitFramework.OneTimeSetUpAttribute { }

    public class FixtureTearDownAttribute : NUnitFramework.OneTimeTearDownAttribute { }

    public class TearDownAttribute : NUnitFramework.TearDownAttribute { }

    public class CategoryAttribute : NUnitFramework.CategoryAttribute
    {
        public CategoryAttribute(string name) : base(name) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string description) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class AuthorAttribute : Attribute
    {
        public AuthorAttribute(string name) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class TestsOnAttribute : Attribute
    {
        public TestsOnAttribute(Type type) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class MultipleAssertsAttribute : Attribute { }

    /// <summary>
    /// One test case per row. Each value is converted to its parameter's type first, as MbUnit
    /// does (an int or a long given for a string parameter).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class RowAttribute : Attribute, ITestBuilder
    {
        private readonly object[] values;

        public RowAttribute(params object[] values)
        {
            this.values = values;
        }

        public IEnumerable<TestMethod> BuildFrom(IMethodInfo method, Test suite)
        {
            var parameters = method.GetParameters();
            var arguments = values.Select((value, index) => index < parameters.Length && value != null
                ? Convert.ChangeType(value, parameters[index].ParameterType)
                : value).ToArray();
            return new NUnitFramework.TestCaseAttribute(arguments).BuildFrom(method, suite);
        }
    }

    public static class Assert
    {
        public static void AreEqual(object expected, object actual) { NUnitFramework.Assert.AreEqual(expected, actual); }

        public static void IsNotNull(object value) { NUnitFramework.Assert.IsNotNull(value); }

        public static void IsTrue(bool condition) { NUnitFramework.Assert.IsTrue(condition); }

        public static void IsFalse(bool condition) { NUnitFramework.Assert.IsFalse(condition); }

        public static void Fail() { NUnitFramework.Assert.Fail(); }

        public static void Contains<T>(IEnumerable<T> enumeration, T expectedValue)
        {
            NUnitFramework.CollectionAssert.Contains(enumeration, expectedValue);
        }
    }
}
