/*
 * Static wrappers send fixed analytics events through AnalyticsCtrl.PostEvent as category, action
 * and label strings, one method per tracked UI or gameplay moment. No state is kept, and each call
 * posts one event immediately. Booleans and numbers become labels by string concatenation, so a
 * bool arrives as True or False.
 */
using UnityEngine;

public class GA_Ctrl
{
	//主界面点击分享
	public static void click_Share()
	{
		AnalyticsCtrl.PostEvent("HomeScreen", "Click", "Share");
	}
	//主界面点击皮肤商店
	public static void click_Skin()
	{
		AnalyticsCtrl.PostEvent("HomeScreen", "Click", "Shop");
	}
	//主界面点击设置界面
	public static void click_Set()
	{
		AnalyticsCtrl.PostEvent("HomeScreen", "Click", "Set");
	}
	//主界面点击签到
	public static void click_Signin(bool state)
	{
		// string.Empty + state turns the flag into the text True or False.
		AnalyticsCtrl.PostEvent("HomeScreen", "Signin", string.Empty + state);
	}
	//主界面点击进入模式
	public static void click_Mode(string mode)
	{
		AnalyticsCtrl.PostEvent("HomeScreen", "Mode", mode);
	}
	//主界面测试进入每日礼包(调整标记)
	public static void click_Gift(bool state)
	{
		AnalyticsCtrl.PostEvent("HomeScreen", "Gift", string.Empty + state);
	}
	//主界面点进挑战赛，第一次打开有次数
	public static void click_Challenge(string ChallengeID, bool state)
	{
		// The challenge ID becomes the action, so each challenge is a separate action under one
		// category.
		AnalyticsCtrl.PostEvent("Challenge/Quest", ChallengeID, string.Empty + state);
	}
	//玩家进入游戏模式后，游戏BGM播放时持续时间
	public static void FirstGamePlayNumber(int FirstDieTime)
	{
		AnalyticsCtrl.PostEvent("GamePlay", "FirstGamePlayNumber", string.Empty + FirstDieTime);
	}
	//计算玩家完成第一次游戏死亡时所在界面
	public static void PlayFirstHomeScreen(float FirstHomeScreen)
	{
		AnalyticsCtrl.PostEvent("GamePlay", "FirstHomeScreen", string.Empty + FirstHomeScreen);
	}
	//玩家进入商场购买皮肤界面，皮肤购买成功状态
	public static void click_SkinBuy(string SkinID, bool state)
	{
		AnalyticsCtrl.PostEvent("SkinBuy", SkinID, string.Empty + state);
	}
	//玩家进入商场的观看视频购买皮肤界面，皮肤购买成功状态和视频播放状态
	public static void click_SkinBuyWatchAd(string SkinID, bool state)
	{
		// Shares the SkinBuy category with plain purchases and is told apart by the label prefix,
		// for example DemovideowatchTrue.
		AnalyticsCtrl.PostEvent("SkinBuy", SkinID, "Demovideowatch" + state);
	}
	//分析玩家每个关卡的耐久性
	public static void EndlessLevelPlayTimeORHitScore(int DieTime, int HitScore)
	{
		// Die time becomes the action and the score the label, so 42 and 1500 post as "42" and
		// "1500".
		AnalyticsCtrl.PostEvent("EndlessLevelTime", string.Empty + DieTime, string.Empty + HitScore);
	}
	//复活界面视频是否加载完成
	public static void Fuhuo_VideoLoaded(bool state)
	{
		AnalyticsCtrl.PostEvent("ReviveScreen", "ScreenReviveLoaded", string.Empty + state);
	}
	//复活界面插屏广告显示时间
	public static void Fuhuo_InterADShow(bool state)
	{
		AnalyticsCtrl.PostEvent("ReviveScreen", "InterAdShow", string.Empty + state);
	}
	//复活界面选择继续游戏
	public static void Fuhuo_ContinueClick()
	{
		AnalyticsCtrl.PostEvent("ReviveScreen", "Click", "ContinueClick");
	}
	//复活界面选择视频复活
	public static void Fuhuo_VideoWatchClick()
	{
		AnalyticsCtrl.PostEvent("ReviveScreen", "Click", "ReviveWatchClick");
	}
	//结算界面视频是否播放
	public static void JieSuan_VideoLoaded(bool state)
	{
		AnalyticsCtrl.PostEvent("SettlementScreen", "SettlementScreenVideoLoaded", string.Empty + state);
	}
	//结算界面选择视频复活
	public static void JieSuan_VideoWatchClick()
	{
		AnalyticsCtrl.PostEvent("SettlementScreen", "Click", "VideoWatchClick");
	}
	//结算界面选择礼包
	public static void JieSuan_GiftClick()
	{
		AnalyticsCtrl.PostEvent("SettlementScreen", "Click", "GiftClick");
	}
	//结算界面选择回主界面
	public static void JieSuan_GoHomeClick()
	{
		AnalyticsCtrl.PostEvent("SettlementScreen", "Click", "GoHomeClick");
	}
	//结算界面选择重新开始
	public static void JieSuan_RestarClick()
	{
		AnalyticsCtrl.PostEvent("SettlementScreen", "Click", "RestarClick");
	}
	//结算界面选择评价
	public static void click_Evaluationpage_Yes(float GameTime, int BestScore)
	{
		// Values are joined to their names: 12.5 and 300 give GameTime12.5 and BestScore300. The
		// float text follows the current culture's decimal separator.
		AnalyticsCtrl.PostEvent("Evaluationpage_yes", "GameTime" + GameTime, "BestScore" + BestScore);
	}
	public static void click_Evaluationpage_No(float GameTime, int BestScore)
	{
		AnalyticsCtrl.PostEvent("Evaluationpage_No", "GameTime" + GameTime, "BestScore" + BestScore);
	}
	public static void click_skinshare(bool state)
	{
		AnalyticsCtrl.PostEvent("Sharescene", "skinshare", string.Empty + state);
	}
	// 排行榜分享
	public static void click_rankshare(bool state)
	{
		AnalyticsCtrl.PostEvent("Sharescene", "rankshare", string.Empty + state);
	}
	//每种模式游戏人数
	public static void PlayerCount(string mode, int count)
	{
		AnalyticsCtrl.PostEvent("PlayerCount", mode, string.Empty + count);
	}
	//打开游戏
	public static void OpenGame()
	{
		// Action and label are empty; the category alone identifies the event.
		AnalyticsCtrl.PostEvent("OpenGame", string.Empty, string.Empty);
	}
	//进入游戏
	public static void EnterGame()
	{
		AnalyticsCtrl.PostEvent("EnterGame", string.Empty, string.Empty);
	}
	//玩家选择关卡模式数
	public static void Level(int level, bool state)
	{
		// The level number goes in the action and the result flag in the label.
		AnalyticsCtrl.PostEvent("Level", string.Empty + level, string.Empty + state);
	}
}
