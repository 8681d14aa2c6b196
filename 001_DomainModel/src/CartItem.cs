/*
 * Holds one cart line: a catalog number, a quantity and a per-unit cost. The line total is derived
 * from these values rather than stored.
 */
namespace DomainModel {
    public class CartItem {
        private int _catalogNumber;
        private int _quantity;
        private double _unitCost;

        public int CatalogNumber {
            get { return _catalogNumber; }
            set { _catalogNumber = value; }
        }

        public int Quantity {
            get { return _quantity; }
            set { _quantity = value; }
        }

        /// <summary>
        /// Recomputed on each read, so quantity 3 at unit cost 2.5 gives 7.5.
        /// </summary>
        public double SummaryCost {
            get { return Quantity * UnitCost; }
        }

        public double UnitCost {
            get { return _unitCost; }
            set { _unitCost = value; }
        }
    }
}
