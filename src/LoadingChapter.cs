/*
 * Shows a chapter loading panel that fades in over timeShow seconds, fills an image over timeLoad
 * seconds, then reports the chapter to MapMaker and hides itself; StopLoad cancels without
 * reporting.
 */
using UnityEngine;

public class LoadingChapter : MonoBehaviour
{
    public float posY;
	public CanvasGroup canvas;
	public UnityEngine.UI.Image img;
	public UnityEngine.UI.Text txt_Chapter;

	public RectTransform transformCache;

	private bool isShow;
	private int numberChapter;

	private float timeShow = 0.3f;
	private float timeLoad = 0.7f;	
	private float countTime = 0;

	public void ShowLoading(int direction, int number)
	{
		numberChapter = number;
		txt_Chapter.text = "Chapter " + number;
		// Direction scales posY, so -1 with posY 100 gives y = -100.
		transformCache.anchoredPosition = Vector2.up*posY*direction;
		isShow = true;
		Reset();
		gameObject.SetActive(true);
	}

	public void StopLoad()
	{
		isShow = false;
		gameObject.SetActive(false);
	}

	void Update ()
	{
		if(isShow)
		{
			countTime += Time.deltaTime;
			if(countTime >= timeShow)
			{
				canvas.alpha = 1;
				// With the defaults, countTime 0.65 gives a fill of (0.65 - 0.3) / 0.7 = 0.5.
				img.fillAmount = (countTime - timeShow)/timeLoad;
				if(countTime >= timeShow + timeLoad)
				{
					OnCompleted();
				}
			}
			else
			{
				canvas.alpha = countTime/timeShow;
			}
		}
	}

	private void Reset()
	{
		countTime = 0;
		img.fillAmount = 0;
		canvas.alpha = 0;
	}

	private void OnCompleted()
	{
		// Cleared before deactivating so Update cannot report completion twice.
		isShow = false;
		SimpleSingleton<MapMaker>.Instance.LoadCompleted(numberChapter);
		gameObject.SetActive(false);
	}
}
