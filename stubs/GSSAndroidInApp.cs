// Stand-in for the GSSAndroidInApp billing SDK: nothing is ever bought, unless a test's own call sets Paid.
using System;

namespace GSSAndroidInApp
{
	public interface IinAppPurchaseEvents
	{
		void PurchaseSuccessful(string id);
	}

	public static class AndroidInAppPurchases
	{
		// Only tests set this; the example never does.
		public static bool Paid;

		public static void PurchaseItem(string id, IinAppPurchaseEvents listener)
		{
			Console.WriteLine("AndroidInAppPurchases.PurchaseItem(" + id + "): " + (Paid ? "bought" : "not bought"));
			if (Paid) listener.PurchaseSuccessful(id);
		}
	}
}
