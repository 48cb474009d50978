// Stand-in for the ad service: it shows no ads, and every rewarded video counts as watched.
using System;

public class MyMoney
{
    public void ShowBanner() => Console.WriteLine("A banner ad would show here");
    public void ShowRewardAds(Action<bool> callback) => callback(true);
}
