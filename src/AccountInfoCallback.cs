/*
 * Java calls GetAccountComplete or GetAccountFail by name, and each forwards to its delegate,
 * which must be assigned before the call.
 */
using System;
using UnityEngine;

public class AccountInfoCallback : AndroidJavaProxy
{
	public Action<string, string> onGetAccountComplete;
	public Action onGetAccountFail;

	public AccountInfoCallback() : base("com.gigadrillgames.androidplugin.accountinfo.IAccountCallback")
	{
	}

	void GetAccountComplete(string emailSet,string accountInfo)
	{
		onGetAccountComplete(emailSet,accountInfo);
	}

	void GetAccountFail()
	{
		onGetAccountFail();
	}
}
