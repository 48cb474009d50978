using UnityEngine;

public class MapMaker : SimpleSingleton<MapMaker>
{
    // One map a chapter; chapter 1 is maps[0].
    public GameObject[] maps;

    public void LoadCompleted(int number)
    {
        for (int i = 0; i < maps.Length; i++)
        {
            maps[i].SetActive(i == number - 1);
        }
    }
}
