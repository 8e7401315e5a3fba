/*
 * Java calls the lower-case interface methods, which forward to the capitalised delegates, passing
 * the signal strength and its difference through unchanged. Each delegate must be assigned before
 * Java calls it.
 */
using System;
using UnityEngine;

public class InternetCallback : AndroidJavaProxy
{
	public Action OnWifiConnect;
	public Action OnWifiDisconnect;
	public Action<int,int> OnWifiSignalStrengthChange;

	/// <summary>
	/// The string names the Java interface that this proxy implements, so the method names below
	/// must match it.
	/// </summary>
	public InternetCallback() : base("com.gigadrillgames.androidplugin.internetchecker.IInternetCallback")
	{
	}

	void onWifiConnect()
	{
		OnWifiConnect ();
	}

	void onWifiDisconnect()
	{
		OnWifiDisconnect ();
	}

	void onWifiSignalStrengthChange(int signalStrength, int signalDifference)
	{
		OnWifiSignalStrengthChange (signalStrength, signalDifference);
	}
}
