/*
 * Reports whether the device has any network route, carrier or local.
 */
using UnityEngine;

public class NetworkTools
{
	public static bool HasNetworkConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
