// Stand-in for the device's native SDKs that the iOS/Android builds linked (the 91 and
// 37wan channels, the App Store, Domob ads, the device's video player, push notices and
// network spinner). None of them can be had here: a login answers "not logged in", a
// purchase "unpaid", anything else "not available". Each call is recorded in Calls.
using System.Collections.Generic;
using UnityEngine;

public static class PlatformSDK
{
	/// <summary>The platform calls the game made, in order.</summary>
	public static readonly List<string> Calls = new List<string>();

	/// <summary>The app's own version, as the device reports it.</summary>
	public const string AppVersion = "1.0";

	public static void NotAvailable(string call)
	{
		lock (Calls) Calls.Add(call);
		Debug.Log("[platform] not available: " + call);
	}

	/// <summary>A channel login (91, 37wan): nobody is logged in.</summary>
	public static bool Login(string channel)
	{
		NotAvailable(channel + " login");
		return false;
	}

	/// <summary>A purchase (App Store, 91, 37wan): never paid.</summary>
	public static bool Pay(string channel, string order)
	{
		NotAvailable(channel + " payment " + order);
		return false;
	}
}
