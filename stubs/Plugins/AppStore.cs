// Stands in for the app store's in-app purchase service (UnityEngine.Purchasing). No store is
// reached here: each purchase prints what it is asked and answers unpaid, unless a test's own
// call has set Paid.
namespace UnityEngine.Purchasing
{
    public static class AppStore
    {
        // Set only by a test, to make the store answer paid.
        public static bool Paid;

        public static void Purchase(string productId, System.Action<bool> done)
        {
            Debug.Log("AppStore.Purchase " + productId + ": " + (Paid ? "paid" : "unpaid"));
            done(Paid);
        }
    }
}
