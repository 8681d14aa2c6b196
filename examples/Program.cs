/*
 * Command-line examples that each exercise one library: a cart priced with a flat tax, an input
 * echo, a licence check and a version check. Main checks the argument count for each command,
 * returns 2 with the usage text when none fits, and returns 0 after a command has run. The version
 * command prints its fixed line whenever the manager returns null, which also happens during its
 * quiet period after a check.
 */
using System;
using System.Globalization;
using System.Text;
using DomainModel;
using RM.Product.Model.Client;
using SearchModule;

namespace Examples
{
    /// <summary>
    /// Small programs over the libraries: cart, search, licence and version.
    /// </summary>
    internal static class Program
    {
        private const string Usage = "usage: Examples.exe cart CATALOG QUANTITY UNITCOST [CATALOG QUANTITY UNITCOST ...]\n" +
                                     "       Examples.exe search TEXT\n" +
                                     "       Examples.exe licence PRODUCT [--evaluate]\n" +
                                     "       Examples.exe version PRODUCT VERSION";

        /// <summary>
        /// DomainModel leaves the tax to its caller; this example charges a flat rate.
        /// </summary>
        private class FlatRateTax : ITaxCalculationService
        {
            /// <summary>
            /// The rate is a fraction of the cost, so a cost of 50 gives 10 tax.
            /// </summary>
            public const double Rate = 0.2;

            public double CalculateTax(double existingCost)
            {
                return existingCost * Rate;
            }
        }

        [STAThread]
        private static int Main(string[] args)
        {
            string command = args.Length > 0 ? args[0] : "";
            // The cart command takes triples after its name: "cart 7 2 1.50" has four arguments,
            // and (4 - 1) % 3 is 0, so it passes, while one missing value fails the check.
            if (command == "cart" && args.Length > 1 && (args.Length - 1) % 3 == 0)
                Cart(args);
            else if (command == "search" && args.Length == 2)
                Console.WriteLine(new UserInput { Input = args[1] }.Input);
            else if (command == "licence" && (args.Length == 2 || (args.Length == 3 && args[2] == "--evaluate")))
                Licence(args[1], args.Length == 3);
            else if (command == "version" && args.Length == 3)
                Console.WriteLine(new VersionCheckManager(new WebActionService()).GetVersionCheckMessage(args[1], args[2])
                                  ?? "No new version.");
            else
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            return 0;
        }

        private static void Cart(string[] args)
        {
            var cart = new ShoppingCart(new FlatRateTax());
            for (int ix = 1; ix < args.Length; ix += 3)
            {
                // The values come as catalog, quantity and unit cost triples, starting after the
                // command. The cost is parsed with the invariant culture, so "1.50" reads the same
                // under every system locale.
                cart.AddItem(new CartItem
                {
                    CatalogNumber = int.Parse(args[ix]),
                    Quantity = int.Parse(args[ix + 1]),
                    UnitCost = double.Parse(args[ix + 2], CultureInfo.InvariantCulture)
                });
            }

            foreach (CartItem item in cart.Items)
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "#{0}: {1} x {2:0.00} = {3:0.00}",
                    item.CatalogNumber, item.Quantity, item.UnitCost, item.SummaryCost));
            }
            // Rate * 100 turns 0.2 into the 20 shown; the total comes from the cart, which was
            // built with FlatRateTax.
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Total with {0:0}% tax: {1:0.00}",
                FlatRateTax.Rate * 100, cart.SummaryCost));
        }

        /// <summary>
        /// Checks the stored licence (the entry window opens when there is none), or first starts
        /// the evaluation where one can be started.
        /// </summary>
        private static void Licence(string productName, bool evaluate)
        {
            var userManager = new UserManager();
            userManager.Initialise(IntPtr.Zero, productName, Encoding.ASCII.GetBytes("DEMO"), new DateTime(2020, 1, 1));
            // Evaluation is started before the check, so the check below runs against it.
            if (evaluate)
                userManager.ForceEvaluationModeIfAvailable();

            // The flag passed is the inverse of --evaluate; the three result fields are printed as
            // they come back.
            UserCheckResult result = userManager.CheckCurrentUser(!evaluate);
            Console.WriteLine("IsValid: " + result.IsValid);
            Console.WriteLine("IsImportantMessage: " + result.IsImportantMessage);
            Console.WriteLine("Message: " + result.Message);
        }
    }
}
