/*
 * Holds the player's coin count, loaded from the PlayerCoin pref at Awake and saved again on each
 * change. A booster update of type COIN adds to the coins, and any other type adds to a pref named
 * after the type.
 */
using UnityEngine;

public class CoreData : MonoBehaviour
{
    public static CoreData instance;
    public int playerCoin;

    void Awake()
    {
        instance = this;
        playerCoin = PlayerPrefs.GetInt("PlayerCoin", 0);
    }

    public void SavePlayerCoin(int coin)
    {
        playerCoin = coin;
        PlayerPrefs.SetInt("PlayerCoin", coin);
    }

    public void AddPlayerCoin(int coin)
    {
        // A negative coin value lowers the total: with 120 coins, AddPlayerCoin(-50) saves 70.
        SavePlayerCoin(playerCoin + coin);
    }

    // Boosters are saved under their type's name.
    public void UpdateBoosters(BOOSTER_TYPE type, int value)
    {
        if (type == BOOSTER_TYPE.COIN)
            AddPlayerCoin(value);
        else
            PlayerPrefs.SetInt(type.ToString(), PlayerPrefs.GetInt(type.ToString(), 0) + value);
    }
}
