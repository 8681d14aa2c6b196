/*
 * Tests the shopping cart against a stubbed tax service. The tests cover adding items, merging
 * items that share a catalog number, and summing costs with and without tax. One stub is built
 * before all tests and passed to every cart, so each test works with the same stub instance.
 */
using System;
using MbUnit.Framework;
using Rhino.Mocks;
using DomainModel;

namespace DomainModel.Tests
{
    [TestFixture]
    public class ShoppingCartTests
    {
        ITaxCalculationService _taxService;

        [FixtureSetUp]
        public void _TestFixtureSetup()
        {
            // Built once for the whole fixture, so a setup recorded on it in one test stays on the
            // same instance for the others.
            _taxService = MockRepository.GenerateStub<ITaxCalculationService>();
        }

        #region Constructors
        [Test]
        public void CanCreateCart()
        {
            ShoppingCart cart = new ShoppingCart(_taxService);
            Assert.IsNotNull(cart);
        } 
        #endregion

        #region AddItem Tests
        [Test]
        public void CanAddItemToCart()
        {
            ShoppingCart cart = new ShoppingCart(_taxService);
            CartItem item = new CartItem();

            cart.AddItem(item);

            Assert.Contains(cart.Items, item);
        }

        [Test]
        [MultipleAsserts]
        public void CanIncrementQuantityOnExistingItemWhenSameItemAddedToCartAgain()
        {
            ShoppingCart cart = new ShoppingCart(_taxService);
            CartItem item1 = new CartItem();
            item1.UnitCost = 5;
            item1.Quantity = 2;
            item1.CatalogNumber = 1;

            CartItem item2 = new CartItem();
            item2.UnitCost = 10;
            item2.Quantity = 3;
            item2.CatalogNumber = 1;
            cart.AddItem(item1);
            cart.AddItem(item2);

            Assert.AreEqual(1, cart.Items.Count);
            // Both adds use catalog number 1, so quantities 2 and 3 merge into one entry of 5.
            Assert.AreEqual(5, cart.Items[0].Quantity);
        }
        #endregion

        #region SummaryCost Tests
        [Test]
        public void CanReturnSummaryCost()
        {
            ShoppingCart cart = new ShoppingCart(_taxService);
            CartItem item1 = new CartItem();
            item1.UnitCost = 5;
            item1.Quantity = 2;
            cart.AddItem(item1);

            Assert.AreEqual(10, cart.SummaryCost);
        }

        [Test]
        public void CanCalculateTotalWithTax()
        {
            // The items cost 5×2 + 10×3 = 40, so the stub answers 5 for exactly that amount. The
            // expected 45 is the pretax 40 plus this tax.
            _taxService
                .Expect(t => t.CalculateTax(40))
                .Return(5);

            ShoppingCart cart = new ShoppingCart(_taxService);
            CartItem item1 = new CartItem();
            item1.UnitCost = 5;
            item1.Quantity = 2;
            item1.CatalogNumber = 1;

            CartItem item2 = new CartItem();
            item2.UnitCost = 10;
            item2.Quantity = 3;
            item2.CatalogNumber = 2;

            cart.AddItem(item1);
            cart.AddItem(item2);

            Assert.AreEqual(45, cart.SummaryCost);
        }
        #endregion
    }
} 
