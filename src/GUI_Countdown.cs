/*
 * Runs a per-frame hh:mm:ss countdown and stores, under a PlayerPrefs key, the moment a countdown
 * last ended. InitTimer reads that moment and reports to the callback how many whole periods have
 * passed and the seconds left over. RunTimer then counts down, and reaching zero or calling
 * FinishTimer saves the current time again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GUI_Countdown : MonoBehaviour
{
    public Text txt_Timer;
    private float countTimer;
    private bool isRun;

    private Action<int, float> OnCompleted;
    private string keyPrefs;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void InitTimer(Action<int,float> OnCompleted,string keyPrefs,float time)
    {
        this.OnCompleted = OnCompleted;
        this.keyPrefs = keyPrefs;
        // With no saved value the default is now, so elapsed time and completed periods are both
        // zero.
        var timeSaveString = PlayerPrefs.GetString(keyPrefs, DateTime.Now.ToString());
        var timeSave = DateTime.Parse(timeSaveString);
        float seconds = (float)DateTime.Now.Subtract(timeSave).TotalSeconds;
        // E.g. time 600 with 1500 s elapsed gives 2 completed periods and 300 s passed as the
        // remainder.
        int completed = (int)(seconds / time);
        OnCompleted(completed, seconds - completed*time);
    }

    public void RunTimer(float timeStart)
    {
        countTimer = timeStart;
        isRun = true;
    }

    public void FinishTimer(string text)
    {
        txt_Timer.text = text;
        isRun = false;
        SaveTime();
    }

    // Update is called once per frame
    void Update()
    {
        if (isRun)
        {
            CountTime();
        }
    }

    private void OnCompletedTimer()
    {
        isRun = false;
        SaveTime();
        OnCompleted?.Invoke(1,0);
    }

    private void SaveTime(double addTime = 0)
    {
        PlayerPrefs.SetString(keyPrefs, DateTime.Now.AddSeconds(-addTime).ToString());
    }

    private void CountTime()
    {      
        countTimer -= Time.deltaTime;
        if (countTimer <= 0)
        {
            OnCompletedTimer();
        }
        else
        {
            // While hidden the count keeps running but the label is not rebuilt; e.g. 3725 s shows
            // 01:02:05.
            if (gameObject.activeSelf == false)
                return;

            int hour = Mathf.FloorToInt(countTimer / 3600);
            int min = Mathf.FloorToInt((countTimer - hour*3600) / 60);
            int sec = Mathf.FloorToInt(countTimer - hour*3600 - min*60);
            txt_Timer.text = string.Format("{0:00}:{1:00}:{2:00}", hour,min,sec);
        }
    }
}
