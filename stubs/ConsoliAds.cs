// A plain stand-in of the ConsoliAds ad service: it shows no ad and logs which one was asked for.
using UnityEngine;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();

	public void ShowInterstitial(int index)
	{
		Debug.Log("ConsoliAds: no ad shown for interstitial " + index);
	}
}
