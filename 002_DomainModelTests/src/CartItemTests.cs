/*
 * Checks that a cart item's summary cost is unit cost times quantity: 5 times 2 gives 10.
 */
using MbUnit.Framework;
using DomainModel;

namespace DomainModel.Tests
{
    [TestFixture]
    public class CartItemTests
    {
        [Test]
        public void CanCalculateSummaryCost()
        {
            CartItem item = new CartItem();
            item.UnitCost = 5;
            item.Quantity = 2;

            Assert.AreEqual(10, item.SummaryCost);
        }
    }
} 
