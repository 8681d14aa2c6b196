// Stand-in for Rhino Mocks (not served by any registry): only the members that the tests call,
// handing the work on to Moq.
using System;
using System.Linq.Expressions;
using Moq;
using Moq.Language.Flow;

namespace Rhino.Mocks
{
    public static class MockRepository
    {
        /// <summary>A stub answers default values until a call is set up on it.</summary>
        public static T GenerateStub<T>() where T : class
        {
            return new Mock<T>().Object;
        }
    }

    public interface IMethodOptions<R>
    {
        IMethodOptions<R> Return(R objToReturn);
    }

    public static class RhinoMocksExtensions
    {
        public static IMethodOptions<R> Expect<T, R>(this T mock, Expression<Func<T, R>> action) where T : class
        {
            return new MethodOptions<T, R>(Mock.Get(mock).Setup(action));
        }

        private class MethodOptions<T, R> : IMethodOptions<R> where T : class
        {
            private readonly ISetup<T, R> setup;

            public MethodOptions(ISetup<T, R> setup)
            {
                this.setup = setup;
            }

            public IMethodOptions<R> Return(R objToReturn)
            {
                setup.Returns(objToReturn);
                return this;
            }
        }
    }
}
