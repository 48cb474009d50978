/*
 * Drives the main menu. On start it registers a OneSignal notification-opened callback, queues the
 * title's looping idle animation, shows a banner and decides whether the Facebook invite button is
 * visible. That decision rests on a timestamp stored in PlayerPrefs under
 * FacebookManager.Key_Invite, and DoInvite is handed HideFB as its callback. The button handlers
 * start the scene transition, launch an invite, or open the rating page and grant a one-time coin
 * reward.
 */
using UnityEngine;
using Firebase.Analytics;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;
using SRF;
using System;

public class MenuScene : MonoBehaviour
{
    public SkeletonGraphic title;
    public GameObject facebookButton;
    private static OneSignal.NotificationOpened NotificationOpened;

    // Start is called before the first frame update
    void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null)
            .HandleNotificationOpened(HandleNotificationOpened)
            .EndInit();

        // Queues idle on track 0, looping, behind whatever is already on that track.
        title.AnimationState.AddAnimation(0, "idle", true, 1);
        Singleton<MyMoney>.Instance.ShowBanner();

        string inviteTime = PlayerPrefs.GetString(FacebookManager.Key_Invite, string.Empty);
        // No stored time means no invite has been recorded, so the button is shown.
        if (string.Empty.Equals(inviteTime))
        {
            facebookButton.SetActive(true);
        }
        else
        {
            // DateTime.Parse throws if the stored string is not a parseable date.
            DateTime lastTime = DateTime.Parse(inviteTime);
            float dis = (float)DateTime.Now.Subtract(lastTime).TotalSeconds;
            // 3 * 24 * 60 * 60 = 259200 seconds, which is three days. A stored time two days old
            // gives about 172800, so the button stays hidden.
            if(dis >= 3 * 24 * 60 * 60)
            {
                facebookButton.SetActive(true);
            }
            else
            {
                facebookButton.SetActive(false);
            }
        }
    }

    public void PlayButtonClick() {
        this.GetComponent<SceneTransition>().PerformTransition();
    }

    private void OneSignalInit() {
        
    }

    // Called when a notification is opened.
    private static void HandleNotificationOpened(OSNotificationOpenedResult result) {
        OSNotificationPayload payload = result.notification.payload;
        if(payload.title == "Unlock all") {

        }
    }

    public void Btn_InviteFB()
    {
        Singleton<FacebookManager>.Instance.DoInvite(this.HideFB);
    }

    private void HideFB()
    {
        this.facebookButton.SetActive(false);
    }

    public void OnButtonRate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.belvanor.beeblast");
        // Only the first press sets the flag and adds 50 coins.
        if (PlayerPrefs.GetInt("RateGame") == 0)
        {
            PlayerPrefs.SetInt("RateGame", 1);
            CoreData.instance.AddPlayerCoin(50);
        }
    }
}
