// Stand-in for the ad service: it shows no ads, and a rewarded video counts as watched unless watched is false.
using System;

public class MyMoney
{
    public void ShowBanner() => Console.WriteLine("A banner ad would show here");
    public bool watched = true;
    public void ShowRewardAds(Action<bool> callback) => callback(watched);
}
