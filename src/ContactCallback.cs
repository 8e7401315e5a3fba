/*
 * Java calls GetContactComplete with a name and phone number, or GetContactFail, and each forwards
 * to its delegate, which must already be assigned.
 */
using System;
using UnityEngine;

public class ContactCallback : AndroidJavaProxy
{
	public Action<string, string> onGetContactComplete;
	public Action onGetContactFail;

	public ContactCallback() : base("com.gigadrillgames.androidplugin.contactinfo.IContactCallback")
	{
	}

	void GetContactComplete(string contactName,string contacPhoneNumber)
	{
		onGetContactComplete(contactName,contacPhoneNumber);
	}

	void GetContactFail()
	{
		onGetContactFail();
	}
}
