/// <summary>
/// Holds one nested enum naming three ad formats: banner, interstitial, rewarded video.
/// </summary>
public class HwConstClass
{
	public enum AdUnitType
	{
		Banner,
		Interstitial,
		RewardedVideo
	}
}
