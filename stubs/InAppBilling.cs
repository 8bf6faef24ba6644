// Stand-in for the app store's billing: it answers unpaid. Only a test's own call to SetPaid
// makes it answer paid.
public static class InAppBilling {
	static bool paid;

	public static void SetPaid(bool value){ paid = value; }

	public static bool Purchase(){ return paid; }

	public static bool Restore(){ return paid; }
}
