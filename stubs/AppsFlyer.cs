// Stand-in for the AppsFlyer attribution SDK: each call is printed with its arguments, nothing is sent.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer
{
	public static void setIsDebug (bool isDebug) { Print("setIsDebug", isDebug); }
	public static void setAppsFlyerKey (string key) { Print("setAppsFlyerKey", key); }
	public static void setAppID (string appId) { Print("setAppID", appId); }
	public static void init (string key, string callbackObject) { Print("init", key, callbackObject); }
	public static void createValidateInAppListener (string callbackObject, string onSuccess, string onFailure) { Print("createValidateInAppListener", callbackObject, onSuccess, onFailure); }
	public static void getConversionData () { Print("getConversionData"); }
	public static void trackAppLaunch () { Print("trackAppLaunch"); }
	public static void setCustomerUserID (string userId) { Print("setCustomerUserID", userId); }
	public static void setCurrencyCode (string currencyCode) { Print("setCurrencyCode", currencyCode); }

	public static void trackRichEvent (string eventName, Dictionary<string, string> eventValues)
	{
		// This stub writes the event name and its values, printing a null dictionary as null,
		// while the AppsFlyer SDK records the event.
		Print("trackRichEvent", eventName, eventValues == null ? "null" : "{" + string.Join(", ", eventValues.Select(p => p.Key + "=" + p.Value)) + "}");
	}

	private static void Print (string method, params object[] arguments)
	{
		Console.WriteLine("AppsFlyer." + method + "(" + string.Join(", ", arguments) + ")");
	}
}
