// Stand-in for the device's push-notification service (NotificationController): registers nothing, gives one device token per install, kept in PlayerPrefs.
using System;
using UnityEngine;

/// <summary>
/// The push service of the device.
/// </summary>
public static class NotificationController
{
	private const string DeviceTokenKey = "NotificationControllerDeviceToken";

	public static void RegisterForNotifications()
	{
	}

	/// <summary>
	/// The token is made on first use and kept, so an install keeps one token.
	/// </summary>
	public static string GetDeviceToken()
	{
		string token = PlayerPrefs.GetString(DeviceTokenKey, string.Empty);
		if (token.Length == 0)
		{
			token = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString(DeviceTokenKey, token);
			PlayerPrefs.Save();
		}
		return token;
	}
}
