/*
 * Keeps cart items merged by catalog number and totals them with tax from an injected service.
 * AddItem creates the list on first use, so Items is null before any add.
 */
using System.Collections;
using System.Collections.Generic;

namespace DomainModel {
    public class ShoppingCart {
        private ITaxCalculationService _taxService;
        private IList<CartItem> _items;
        public IList<CartItem> Items {
            get { return _items; }
        }

        public double SummaryCost {
            get {
                double result = 0.0;
                if (_items != null) {
                    foreach (CartItem item in _items) {
                        result += item.SummaryCost;
                    }
                }
                // Tax is computed on the pre-tax sum, so 10.0 with 1.0 tax gives 11.0; an empty
                // cart still asks the service about 0.
                return result + _taxService.CalculateTax(result);
            }
        }

        public ShoppingCart(ITaxCalculationService taxService) {
            _taxService = taxService;
        }

        public void AddItem(CartItem cartItem) {
            if (_items == null) {
                _items = new List<CartItem>();
            }

            bool merged = false;

            foreach (CartItem item in _items) {
                // On a match, the new quantity is added to the existing line, which keeps its own
                // unit cost, and the passed item is not stored.
                if (item.CatalogNumber == cartItem.CatalogNumber) {
                    item.Quantity += cartItem.Quantity;
                    merged = true;
                    break;
                }
            }

            if (!merged) {
                _items.Add(cartItem);
            }
        }
    }
}
