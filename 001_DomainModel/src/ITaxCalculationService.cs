/*
 * Given a pre-tax total, returns the tax that ShoppingCart adds on top.
 */
namespace DomainModel {
    public interface ITaxCalculationService {
        double CalculateTax(double existingCost);
    }
}
