// Stand-in for the interstitial ad manager plug-in: it prints that an interstitial ad would show.
using System;

public class AdManager
{
	public static AdManager _instance = new AdManager();

	public void ShowInterstitial()
	{
		Console.WriteLine("Ad: an interstitial ad would show here");
	}
}
