/*
 * Java reports the advertising ID, or an error message, through these named methods, which forward
 * the string to the matching delegate; that delegate must be set.
 */
using System;
using UnityEngine;

public class DeviceInfoCallback : AndroidJavaProxy
{
	public Action<string> onGetAdvertisingIdComplete;
	public Action<string> onGetAdvertisingIdFail;

	public DeviceInfoCallback() : base("com.gigadrillgames.androidplugin.deviceinfo.IDeviceInfoCallback")
	{
	}

	void GetAdvertisingIdComplete(string advertisingId)
	{
		onGetAdvertisingIdComplete(advertisingId);
	}

	void GetAdvertisingIdFail(string errorMessage)
	{
		onGetAdvertisingIdFail(errorMessage);
	}
}
