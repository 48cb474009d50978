/*
 * Sends a Facebook app request. Unless the request is cancelled, it stores the current time under
 * Key_Invite and then calls OnSent.
 */
using System;
using Facebook.Unity;
using UnityEngine;

public class FacebookManager
{
    public const string Key_Invite = "Key_Invite";

    public void DoInvite(Action OnSent)
    {
        FB.AppRequest("Come and play with me!", result => {
            if (result.Cancelled)
                return;
            // MenuScene reads this back with DateTime.Parse.
            PlayerPrefs.SetString(Key_Invite, DateTime.Now.ToString());
            OnSent();
        });
    }
}
