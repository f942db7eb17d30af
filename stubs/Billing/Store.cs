// Stand-in of the app store's billing service: nothing is charged, and every purchase answers
// unpaid unless a test's own call has set Paid.
namespace Billing
{
    /// <summary>
    /// Buys a product and answers whether it was paid.
    /// </summary>
    public static class Store
    {
        /// <summary>
        /// The answer every purchase gets; false unless a test sets it.
        /// </summary>
        public static bool Paid;

        public static void Buy(string productId, System.Action<bool> done)
        {
            done(Paid);
        }
    }
}
