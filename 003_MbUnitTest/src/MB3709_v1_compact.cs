/*
 * MbUnit fixtures whose empty tests pass and whose row-driven test fails on every row; the Main
 * entry point does nothing.
 */
using MbUnit.Framework;

namespace MbUnitTest
{
    [TestFixture]
    [TestsOn(typeof(string))]
    [Author("Alex Example")]
    public class Test1
    {
        [Test]
        public void T1()
        {
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
        }
    }

    [TestFixture]
    public class Test2
    {
        [Test]
        public void T2_0() { }

        /// <summary>
        /// Each Row attribute runs T2_1 once, passing n as 1 and then 2; Assert.Fail fails both
        /// runs whatever n is.
        /// </summary>
        [Test]
        [Row(1)]
        [Row(2)]
        public void T2_1(int n)
        {
            Assert.Fail();
        }

        [Test]
        public void T2_2() { }
    }

    [TestFixture]
    public class Test3
    {
        [Test]
        public void T3()
        {
        }
    }
}
