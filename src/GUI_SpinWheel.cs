/*
 * Drives a prize wheel popup. Opening it shuffles the rewards, puts their icons on the wheel slots
 * and builds a cumulative weight table from their rates. The wheel idles at constant speed until a
 * spin is paid with coins or a rewarded ad. The result is then drawn by weight, and the wheel
 * eases through extra full turns to that slot along an animation curve. On landing, a random
 * amount is granted as a booster and shown in the panel, and the next button press resets the
 * wheel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

[System.Serializable]
public class SpinReward
{
    public BOOSTER_TYPE boost;
    public int value;
    public Sprite icon;
    [Range(0, 1)]
    public float rate;
}

[System.Serializable]
public class AngleSpin
{
    public Image img;
    public float angle;
}

public class GUI_SpinWheel : MonoBehaviour
{
    public AngleSpin[] items;
    public Animator animPopup;

    public bool isFree;
    public Text txt_Spin;
    public int price;
    private bool isSpinning;
    private bool isStop;

    public MapScene mapScene;

    [Header("Config Reward")]
    public SpinReward[] rewards;
    /// <summary>
    /// The rate table and weighted draw assume at least this many rewards; slots take icons from
    /// the first entries of rewards.
    /// </summary>
    const int SizeReward = 10;

    public int saveIdReward;

    [Header("Config Wheel")]
    public float speedNormal;
    public float timeStop;
    public float angleSlow;
    public Transform wheel;
    public AnimationCurve curve;

    [Header("Panel Reward")]
    public Image img_Icon;
    public Text txt_Value;
    public GameObject pnlReward;

    /// <summary>
    /// Turns 0..1 rates into weights, so a rate of 0.25 becomes 250.
    /// </summary>
    private const float perRate = 1000;

    //Value internal
    private float countTime;
    private float maxAngle;
    private float startAngle;

    string nameAnimShow = "PopupOpen";
    string nameAnimClose = "PopupClose";

    float[] rateItems = new float[SizeReward];

    float deltaAngle = 10;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Show()
    {
        GetData();
        gameObject.SetActive(true);
        animPopup.Play(nameAnimShow, -1, 0);
        pnlReward.SetActive(false);
        isSpinning = true;
    }

    private void GetData()
    {
        ShuffleRewards();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].img.sprite = rewards[i].icon;
        }

        GetRateItem();
    }

    private void GetRateItem()
    {
        // Each entry is a running total of weights, e.g. rates 0.1 and 0.3 give 100 and 400.
        rateItems[0] = rewards[0].rate*perRate;
        for (int i = 1; i < SizeReward; i++)
        {
            rateItems[i] = rateItems[i - 1] + rewards[i].rate * perRate;
        }
    }

    public void Reset()
    {
        pnlReward.SetActive(false);
        wheel.localEulerAngles = Vector3.zero;
        isSpinning = true;
        GetData();
    }

    private void ShuffleRewards()
    {
        int randomIndex = 0;
        // Each position swaps with a random later one, since the int upper bound of Random.Range
        // is exclusive.
        for (int i = 0; i < rewards.Length - 1; i++)
        {
            randomIndex = Random.Range(i + 1, rewards.Length);
            var temp = rewards[i];
            rewards[i] = rewards[randomIndex];
            rewards[randomIndex] = temp;
        }
    }

    public void Exit()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (isSpinning)
        {
            if (isStop)
                OnStop();
            else
                OnRotate();
        }
    }

    private void OnRotate()
    {
        wheel.localEulerAngles += new Vector3(0, 0, speedNormal * Time.deltaTime);
    }

    private void OnStop()
    {
        // countTime / timeStop runs from 0 to 1 during the stop, so the curve shapes how the
        // travel maxAngle is covered.
        float usingAngle = curve.Evaluate(countTime / timeStop) * maxAngle;
        wheel.transform.localEulerAngles = new Vector3(0f, 0f, usingAngle + startAngle);
        countTime += Time.deltaTime;
        if (countTime >= timeStop)
        {
            countTime = 0;
            isSpinning = false;
            isStop = false;
            // Snaps to the exact final angle because the last evaluated frame can fall short of
            // it.
            wheel.transform.localEulerAngles = new Vector3(0f, 0f, maxAngle + startAngle);
            OnCompleted();
        }
    }

    private void OnCompleted()
    {
        SFXManager.instance.PopupCompletedAudio();
        SetReward(saveIdReward);
    }

    private void AddBonusReward(BOOSTER_TYPE type, int value)
    {
        CoreData.instance.UpdateBoosters(type, value);
    }

    private void SetReward(int id)
    {
        int value = RandomValueReward(rewards[id].boost, rewards[id].value);
        AddBonusReward(rewards[id].boost,value);
        img_Icon.sprite = items[id].img.sprite;
        txt_Value.text = "+" + value;
        pnlReward.SetActive(true);
    }

    private int RandomValueReward(BOOSTER_TYPE type,int max)
    {
        int value = 0; 
        if(type == BOOSTER_TYPE.COIN) 
            value = Random.Range(SizeReward, max+1) / SizeReward * SizeReward;
        else
            value = Random.Range(1, max+1);
        return value;
    }

    public void Btn_Spin()
    {
        // Presses are ignored while the wheel slows down; after it has landed, a press only resets
        // the wheel.
        if (isStop || isSpinning == false)
        {
            if(isStop == false && isSpinning == false)
            {
                Reset();
            }
            return;
        }

        // Without enough coins the popup closes and the shop opens instead.
        if(price <= CoreData.instance.playerCoin)
        {
            SFXManager.instance.CoinPayAudio();
            CoreData.instance.SavePlayerCoin(CoreData.instance.playerCoin - price);
            DoSpin();
        }
        else
        {
            Exit();
            mapScene.shopPopup.OpenPopup();
        }
    }

    public void FreeVideo()
    {
        if (isStop || isSpinning == false)
        {
            if (isStop == false && isSpinning == false)
            {
                Reset();
            }
            return;
        }

        Singleton<MyMoney>.Instance.ShowRewardAds(success => {
            if (success)
                DoSpin();
        });
    }

    private void DoSpin()
    {
        pnlReward.SetActive(false);
        RandomResult();
        isStop = true;
        isFree = false;
    }

    private void RandomResult()
    {
        saveIdReward = RandIdByRate();
        // A reward with rate at most 0.2 is drawn a second time, and that second draw stands.
        if (IsRareItem(saveIdReward))
        {
            saveIdReward = RandIdByRate();
        }

        // The target is the slot's angle minus a random 5 to 10 degrees.
        float pos = items[saveIdReward].angle - Random.Range(5, deltaAngle);
        startAngle = wheel.transform.localEulerAngles.z;
        // The travel first returns to zero, then adds angleSlow turns and the target; e.g. start
        // 90, angleSlow 3, pos 40 gives 270 + 1080 + 40 = 1390 degrees.
        maxAngle = (360 - startAngle) + angleSlow * 360 + pos;
    }

    private bool IsRareItem(int id)
    {
        if (id < 0 || id >= rewards.Length)
            return false;
        return rewards[id].rate <= 0.2f;
    }

    private int RandIdByRate()
    {
        // Picks a point within the total weight and returns the first index whose running total
        // exceeds it; e.g. totals 100 and 400 with a draw of 250 give index 1.
        float rand = Random.Range(0, rateItems[SizeReward - 1]);
        for (int i = 0; i < SizeReward; i++)
        {
            if (rand < rateItems[i])
                return i;
        }
        // Reached only when the draw equals the total, since the float upper bound is inclusive.
        return SizeReward - 1;
    }
}
