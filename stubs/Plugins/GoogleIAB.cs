// Stand-in for the Google Play billing plug-in (GoogleIAB): it takes no payments, so every purchase fails with its reason printed, unless a test sets PayForTests.
using System;

public static class GoogleIAB
{
	/// <summary>
	/// Only tests set this, to see what a paid purchase does.
	/// </summary>
	public static bool PayForTests;

	private static string publicKey;

	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	public static void init(string key)
	{
		publicKey = key;
	}

	/// <summary>
	/// Raises purchaseSucceededEvent with the product id, or purchaseFailedEvent with the reason.
	/// </summary>
	public static void purchaseProduct(string sku)
	{
		string reason = publicKey == null ? "billing is not initialised"
			: PayForTests ? null : "payment declined (this build takes no payments)";
		if (reason == null)
		{
			Console.WriteLine("Google Play billing: purchased " + sku);
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(sku);
		}
		else
		{
			Console.WriteLine("Google Play billing: purchase of " + sku + " failed: " + reason);
			if (purchaseFailedEvent != null) purchaseFailedEvent(reason);
		}
	}
}
