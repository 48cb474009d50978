// The menu and map scenes' objects, laid out together with the fields each script reads, as their
// scene files would. Art is a blank placeholder: sprites and clips carry only a name.
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public MenuScene menu;
    public CoreData coreData;
    public GUI_SpinWheel wheel;
    public GUI_Shop shop;
    public MapMaker mapMaker;
    public LoadingChapter loading;
    public GUI_Countdown countdown;

    /// <summary>
    /// Awake runs inside AddComponent, before Add returns, so any field set on the result
    /// afterwards is not yet set while Awake runs.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// The ten rates add up to 1.0 (0.2 + 0.15 + 0.15 + 0.1 × 3 + 0.05 × 4), and the ten entries
    /// match the ten 36-degree slots built below.
    /// </summary>
    static (BOOSTER_TYPE boost, int value, float rate)[] prizes =
    {
        (BOOSTER_TYPE.COIN, 50, 0.2f), (BOOSTER_TYPE.COLUMN_ROW_BREAKER, 2, 0.15f),
        (BOOSTER_TYPE.COIN, 100, 0.15f), (BOOSTER_TYPE.BOMB_BREAKER, 2, 0.1f),
        (BOOSTER_TYPE.COIN, 200, 0.1f), (BOOSTER_TYPE.X_BREAKER, 2, 0.1f),
        (BOOSTER_TYPE.COIN, 500, 0.05f), (BOOSTER_TYPE.COLUMN_ROW_BREAKER, 3, 0.05f),
        (BOOSTER_TYPE.BOMB_BREAKER, 3, 0.05f), (BOOSTER_TYPE.X_BREAKER, 3, 0.05f),
    };

    public Scene()
    {
        menu = Add<MenuScene>("MenuScene");
        menu.title = Add<SkeletonGraphic>("Title");
        menu.facebookButton = new GameObject("FacebookButton");
        // The tests expect PlayButtonClick to end with SceneManager.loadedScene equal to "Map".
        menu.gameObject.AddComponent<SceneTransition>().scene = "Map";

        // CoreData's Awake reads the saved PlayerCoin as it is added, so any coins stored
        // beforehand are loaded here.
        coreData = Add<CoreData>("CoreData");
        var sfx = Add<SFXManager>("SFXManager");
        // The clips carry only names, which the stub AudioSource prints when a clip is played.
        sfx.audioSource = sfx.gameObject.AddComponent<AudioSource>();
        sfx.popupCompletedClip = new AudioClip { name = "PopupCompleted" };
        sfx.coinPayClip = new AudioClip { name = "CoinPay" };

        var map = Add<MapScene>("MapScene");
        // The same shop object is both the map's shopPopup and the field that Status and the tests
        // read, and it stays hidden until something opens it.
        shop = map.shopPopup = Add<GUI_Shop>("ShopPopup");
        shop.animPopup = shop.gameObject.AddComponent<Animator>();
        shop.gameObject.SetActive(false);

        wheel = Add<GUI_SpinWheel>("SpinWheel");
        // The wheel is hidden after Add has already run its Awake, and Engine.Frame skips inactive
        // objects, so its Start and Update wait until it is shown.
        wheel.gameObject.SetActive(false);
        wheel.mapScene = map;
        wheel.animPopup = wheel.gameObject.AddComponent<Animator>();
        // The tests expect a spin with 120 coins to leave 70, so price is taken in coins.
        wheel.price = 50;
        wheel.speedNormal = 90;
        wheel.timeStop = 3;
        wheel.angleSlow = 3;
        wheel.wheel = new GameObject("Wheel").transform;
        // With the stub curve this is a straight line from 0 at time 0 to 1 at time 1, held at
        // both ends.
        wheel.curve = new AnimationCurve(0, 0, 1, 1);
        wheel.img_Icon = Add<Image>("RewardIcon");
        wheel.txt_Value = Add<Text>("RewardValue");
        wheel.pnlReward = new GameObject("RewardPanel");
        wheel.pnlReward.SetActive(false);
        wheel.items = new AngleSpin[prizes.Length];
        wheel.rewards = new SpinReward[prizes.Length];
        for (int i = 0; i < prizes.Length; i++)
        {
            // Slot i sits at i × 36 degrees, so the ten slots cover 0 to 324.
            wheel.items[i] = new AngleSpin { img = Add<Image>("Slot" + i), angle = i * 36 };
            var (boost, value, rate) = prizes[i];
            // Each reward gets its own icon sprite named after its type, and the tests compare
            // that exact reference with the panel's icon.
            wheel.rewards[i] = new SpinReward { boost = boost, value = value, rate = rate, icon = new Sprite { name = boost.ToString() } };
        }

        mapMaker = Add<MapMaker>("MapMaker");
        mapMaker.maps = new GameObject[3];
        for (int i = 0; i < mapMaker.maps.Length; i++)
        {
            mapMaker.maps[i] = new GameObject("Chapter" + (i + 1));
            // Only Chapter1 starts active, so Status first reports chapter=1.
            mapMaker.maps[i].SetActive(i == 0);
        }

        loading = Add<LoadingChapter>("LoadingChapter");
        loading.gameObject.SetActive(false);
        // The tests expect ShowLoading to start the bar at anchoredPosition.y = -400, the negative
        // of posY.
        loading.posY = 400;
        loading.canvas = loading.gameObject.AddComponent<CanvasGroup>();
        loading.img = Add<Image>("LoadingBar");
        loading.txt_Chapter = Add<Text>("ChapterText");
        // This RectTransform is a second component: the object's transform property still returns
        // the plain Transform made by the GameObject constructor.
        loading.transformCache = loading.gameObject.AddComponent<RectTransform>();

        countdown = Add<GUI_Countdown>("Countdown");
        countdown.txt_Timer = Add<Text>("TimerText");
    }
}
