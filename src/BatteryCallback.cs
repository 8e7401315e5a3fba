/*
 * Java calls BatteryLifeChange by name, which passes the value to onBatteryLifeChange; that
 * delegate must be assigned first.
 */
using System;
using UnityEngine;

public class BatteryCallback : AndroidJavaProxy
{
	public Action<float> onBatteryLifeChange;

	public BatteryCallback() : base("com.gigadrillgames.androidplugin.battery.IBattery")
	{
	}

	void BatteryLifeChange(float val)
	{
		onBatteryLifeChange(val);
	}
}
