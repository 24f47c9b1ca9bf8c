/*
 * Android ad units and the ad config server. The server address is a setting (DIE_SERVER_URL),
 * by default on this machine.
 */
using System;

public static class Config_Android
{
    public static readonly string SERVER_URL = Environment.GetEnvironmentVariable("DIE_SERVER_URL") ?? "http://127.0.0.1:8089/config?app=die";
    public const string BANNER_ID_MOPUB = "die_banner";
    public const string INTER_ID_MOPUB = "die_interstitial";
    public const string REWARD_ID_MOPUB = "die_rewarded";
}
