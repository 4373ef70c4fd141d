// Stand-in for the Google Play billing plug-in: logs each request; every purchase answers unpaid.
using UnityEngine;

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB init");
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB purchase " + sku + ": unpaid, nothing bought");
	}
}
