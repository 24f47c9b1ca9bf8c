/*
 * Keeps one reference to every translatable caption on the game's UI panels and passes each one to
 * TextUtils with the key for its wording. The private constructor does every lookup through
 * UIManager.Instance.FindGetChild, using a UI_Type panel and a child name, and it runs only on the
 * first read of Instance. InitialSettingUIText then goes through the stored Text fields and calls
 * TextUtils.Resigter once per caption, pairing it with a static key field on TextUtils. This fixes
 * the order of use: UIManager and every panel it names must be ready before Instance is first
 * read, and registration only uses what that first construction found.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using zenveLix.Excel;

/// <summary>
/// A plain class rather than a MonoBehaviour, so it is never attached to a scene object. It lives
/// as long as the static instance field holds it, not as long as any scene.
/// </summary>
public class Changementdelangue
{
    /// <summary>
    /// Backing field for Instance. It stays null until the first successful construction, then
    /// holds the one object whose constructor did the panel lookups.
    /// </summary>
    private static Changementdelangue instance;

    /// <summary>
    /// Found by the generic child name "Text4" under the settings panel, so renaming that child in
    /// the panel breaks the constructor's lookup.
    /// </summary>
    private Text settingTitleTxt;

    private Text settingSoundTxt;
    private Text settingNotificationTxt;
    private Text settingConfirmTxt;

    /// <summary>
    /// Exit panel captions. exitResTxt comes from the "_Exit_Text_Quit" child and the other two
    /// from the Off and On children; each gets its own exit_ key.
    /// </summary>
    private Text exitOffTxt;
    private Text exitOnTxt;
    private Text exitResTxt;

    /// <summary>
    /// mainPlayTxt and mainPrivacyTxt are looked up on _PlayPanel, while gamePlayTxt comes from
    /// _GamePanel. Field names do not match panel names one to one, so check the constructor before
    /// moving a field.
    /// </summary>
    private Text mainPlayTxt;
    private Text mainPrivacyTxt;
    private Text gamePlayTxt;
    private Text InterfacebextTxt;

    /// <summary>
    /// Captions on _QuitPanel, registered with the three quit_ keys: quit, continue and paused.
    /// </summary>
    private Text quitTxt;
    private Text quitContinueTxt;
    private Text quitpaused;

    /// <summary>
    /// Both captions on _EverydayLoginPanel.
    /// </summary>
    private Text dailyTitleTxt;
    private Text daily_confirm_txt;

    /// <summary>
    /// Best-score labels. The same child name "_T_Text_Best" is looked up under two different
    /// panels, which gives two separate Text objects with separate keys.
    /// </summary>
    private Text gameplay_bestscores_txt;
    private Text achiviement_bestscores_txt;
    private Text achiviement_exit_txt;
    private Text achiviement_play_txt;

    /// <summary>
    /// Captions on _BagPanel, registered with bagscreen_limited_txt and bag_time_txt.
    /// </summary>
    private Text limitedOfferTitle_txt;
    private Text limitedLeftTime_txt;

    /// <summary>
    /// Item labels for the six shop slots, read from the children "_Shopping_Text1" through
    /// "_Shopping_Text6". Each slot has its own key.
    /// </summary>
    private Text shopOneTxt;
    private Text shopTwoTxt;
    private Text shopThreeTxt;
    private Text shopFourTxt;
    private Text shopFiveTxt;
    private Text shopSixTxt;

    /// <summary>
    /// Sold-out labels for the same six slots. Unlike the item labels, all six share one key.
    /// </summary>
    private Text shopsold1;
    private Text shopsold2;
    private Text shopsold3;
    private Text shopsold4;
    private Text shopsold5;
    private Text shopsold6;

    /// <summary>
    /// gameOverEarnedTxt is read from the child "_T_Text_Name", so only the lookup string ties this
    /// field to its panel element.
    /// </summary>
    private Text gameOverDescribeTxt;
    private Text gameOverEarnedTxt;

    private Text rateRATETxt;
    private Text rateRATERedTxt;
    private Text rateLATERTxt;
    private Text rateResTxt;

    /// <summary>
    /// Captions on _VideoPanel: the background label from "_B_Text_Video" and the gain label from
    /// "_T_Text_Gain".
    /// </summary>
    private Text videobgTxt;
    private Text videoGain;

    List<Language> language;

    /// <summary>
    /// Achievement caption fields. InitialSettingUIText pairs each one by name with a success_ key
    /// from TextUtils.
    /// </summary>
    private Text successAchievementTxt;
    private Text success_moreTxt;
    private Text success_requireTxt;
    private Text success_pressTxt;

    private Text success_killedTxt;
    private Text success_continuesTxt;
    private Text success_goingTxt;
    private Text success_reactionTxt;

    private Text success_parachuteTxt;
    private Text success_expertTxt;
    private Text success_cylindTxt;
    private Text success_balanceTxt;

    private Text success_lackTxt;
    private Text success_biteTxt;
    private Text success_piranhasTxt;
    private Text success_oppositetTxt;

    private Text success_fishTxt;
    private Text success_needTxt;
    private Text success_skatingTxt;
    private Text success_continueTxt;

    private Text success_buyTxt;
    private Text success_fastTxt;
    private Text success_runTxt;
    private Text success_swingTxt;

    private Text success_tiltTxt;
    private Text success_divingTxt;
    private Text success_shakeTxt;
    private Text success_grillTxt;

    private Text success_almostTxt;
    private Text success_lightningTxt;
    private Text success_furtherTxt;
    private Text success_earthTxt;

    private Text success_keepTxt;
    private Text success_fallTxt;
    private Text success_burnTxt;
    private Text success_sunshineTxt;

    private Text success_killerTxt;
    private Text success_levesTxt;
    private Text success_persistentTxt;
    private Text success_ducksTxt;

    private Text success_landingTxt;
    private Text success_bonusTxt;
    private Text success_buttocksTxt;
    private Text success_bombTxt;

    private Text success_badTxt;
    private Text success_HpTxt;
    private Text success_hardTxt;
    private Text success_catchTxt;

    private Text success_blessTxt;
    private Text success_pickTxt;
    private Text success_homeTxt;
    private Text success_chooseTxt;

    private Text success_musicfanTxt;
    private Text success_healthyTxt;
    private Text success_takeTxt;
    private Text success_survivedTxt;

    private Text success_experienceTxt;
    private Text success_betterTxt;
    private Text success_scoresTxt;
    private Text success_exertTxt;

    private Text success_treadmillTxt;
    private Text success_escapeTxt;
    private Text success_clearTxt;
    private Text success_avoidTxt;

    private Text success_cleanTxt;
    private Text success_fasterTxt;
    private Text success_levelsTxt;
    private Text success_deliciousTxt;

    private Text success_surviveTxt;
    private Text success_wellTxt;
    private Text success_mosquitoTxt;
    private Text success_ashoreTxt;

    private Text success_coverTxt;
    private Text success_forfishTxt;
    private Text success_getfishTxt;
    private Text success_skatinTxt;

    private Text success_difficultiesTxt;
    private Text success_lessTxt;
    private Text success_dartsTxt;
    private Text success_bestTxt;

    private Text success_getscoresTxt;
    private Text success_fasTxt;
    private Text success_roundsTxt;
    private Text success_paperTxt;

    private Text success_fullyTxt;
    private Text success_tryTxt;
    private Text success_buTxt;
    private Text success_humanTxt;

    private Text success_wiresTxt;
    private Text success_waterTxt;
    private Text success_awayTxt;
    private Text success_readingTxt;

    private Text success_bookTxt;
    private Text success_noteTxt;
    private Text success_deathTxt;
    private Text success_goodTxt;

    private Text success_OneScoresTxt;
    private Text success_slowTxt;
    private Text success_millTxt;
    private Text success_daysTxt;

    private Text success_bonussTxt;
    private Text success_humTxt;
    private Text success_killedsTxt;
    private Text success_makerTxt;

    private Text success_shipTxt;
    private Text success_redTxt;
    private Text success_letbookTxt;
    private Text success_toughTxt;

    private Text success_byTxt;
    private Text success_trybestTxt;
    private Text success_dieTxt;
    private Text success_firstTxt;
    private Text success_playTxt;


    /// <summary>
    /// Despite their names, these two are captions on _SuccessJJPanel, read from the children
    /// "_T_Text_BG" and "_T_Text_Brief".
    /// </summary>
    private Text morePlaygame;
    private Text comingPlaygame;


    //成就1
    private Text achivement_taskinfo_1_title;
    private Text achivement_taskinfo_1_desc;
    //成就2
    private Text achivement_taskinfo_2_title;
    private Text achivement_taskinfo_2_desc;
    //成就3
    private Text achivement_taskinfo_3_title;
    private Text achivement_taskinfo_3_desc;
    //成就4
    private Text achivement_taskinfo_4_title;
    private Text achivement_taskinfo_4_desc;
    //成就5
    private Text achivement_taskinfo_5_title;
    private Text achivement_taskinfo_5_desc;
    //成就6
    private Text achivement_taskinfo_6_title;
    private Text achivement_taskinfo_6_desc;

    /// <summary>
    /// Runs once, from the Instance getter, and captures every caption reference used later. Each
    /// line chains GetComponent&lt;Text&gt;() onto the FindGetChild result, so each panel must be
    /// reachable through UIManager.Instance and must contain the named child at that moment. If any
    /// lookup throws, the getter never assigns the field, instance stays null, and the next read of
    /// Instance runs the whole constructor again.
    /// </summary>
    private Changementdelangue()
    {
        // The UI_Type value picks the panel and the string picks the child, so the same child name
        // on different panels does not clash.
        exitResTxt = UIManager.Instance.FindGetChild(UI_Type._ExitPanel, "_Exit_Text_Quit").GetComponent<Text>();
        exitOffTxt = UIManager.Instance.FindGetChild(UI_Type._ExitPanel, "Off_Text_Exit").GetComponent<Text>();
        exitOnTxt = UIManager.Instance.FindGetChild(UI_Type._ExitPanel, "On_Text_Exit").GetComponent<Text>();

        settingTitleTxt = UIManager.Instance.FindGetChild(UI_Type._SettingPanel, "Text4").GetComponent<Text>();

        settingSoundTxt = UIManager.Instance.FindGetChild(UI_Type._SettingPanel, "_T_Text_Sou").GetComponent<Text>();
        settingNotificationTxt = UIManager.Instance.FindGetChild(UI_Type._SettingPanel, "_T_Text_Not").GetComponent<Text>();
        settingConfirmTxt = UIManager.Instance.FindGetChild(UI_Type._SettingPanel, "_F_Text_FIX").GetComponent<Text>(); ;


        mainPlayTxt = UIManager.Instance.FindGetChild(UI_Type._PlayPanel, "_T_Text_Play1").GetComponent<Text>();
        mainPrivacyTxt = UIManager.Instance.FindGetChild(UI_Type._PlayPanel, "_T_Text_Privacy1").GetComponent<Text>();

        // "_T_Text_BG" is also used as a child name on _SuccessJJPanel and _BagPanel below, and
        // the UI_Type argument keeps the three lookups apart. This call yields dailyTitleTxt, the
        // _SuccessJJPanel call yields morePlaygame, and the _BagPanel call yields
        // limitedOfferTitle_txt.
        dailyTitleTxt = UIManager.Instance.FindGetChild(UI_Type._EverydayLoginPanel, "_T_Text_BG").GetComponent<Text>();
        daily_confirm_txt = UIManager.Instance.FindGetChild(UI_Type._EverydayLoginPanel, "_T_Text_RECE").GetComponent<Text>();

        // The first of two "_T_Text_Best" lookups. This one is on _InterfacePanel; the next is on
        // _AchievementPanel.
        gameplay_bestscores_txt = UIManager.Instance.FindGetChild(UI_Type._InterfacePanel, "_T_Text_Best").GetComponent<Text>();
        achiviement_bestscores_txt = UIManager.Instance.FindGetChild(UI_Type._AchievementPanel, "_T_Text_Best").GetComponent<Text>();
        // The achievement panel's play and exit captions sit under children named "gameover_..."
        // inside _AchievementPanel, not on _GameOverPanel.
        achiviement_play_txt = UIManager.Instance.FindGetChild(UI_Type._AchievementPanel, "gameover_play_txt").GetComponent<Text>();
        achiviement_exit_txt = UIManager.Instance.FindGetChild(UI_Type._AchievementPanel, "gameover_exit_txt").GetComponent<Text>();


        // The only caption taken from _GamePanel.
        gamePlayTxt = UIManager.Instance.FindGetChild(UI_Type._GamePanel, "_T_Text_PlayGame").GetComponent<Text>();

        quitTxt = UIManager.Instance.FindGetChild(UI_Type._QuitPanel, "_T_Text_Quit").GetComponent<Text>();
        quitContinueTxt = UIManager.Instance.FindGetChild(UI_Type._QuitPanel, "_T_Text_Continue").GetComponent<Text>();
        quitpaused = UIManager.Instance.FindGetChild(UI_Type._QuitPanel, "_Q_Text_Paused").GetComponent<Text>();

        // The slot number carries through to the key. For example, "_Shopping_Text3" becomes
        // shopThreeTxt, and InitialSettingUIText gives it shop_score_txt.
        shopOneTxt = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_Shopping_Text1").GetComponent<Text>();
        shopTwoTxt = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_Shopping_Text2").GetComponent<Text>();
        shopThreeTxt = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_Shopping_Text3").GetComponent<Text>();
        shopFourTxt = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_Shopping_Text4").GetComponent<Text>();
        shopFiveTxt = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_Shopping_Text5").GetComponent<Text>();
        shopSixTxt = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_Shopping_Text6").GetComponent<Text>();

        // The "_T_Text_IconN" children are the sold-out labels, one per slot, matching slots 1 to
        // 6 above.
        shopsold1 = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_T_Text_Icon1").GetComponent<Text>();
        shopsold2 = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_T_Text_Icon2").GetComponent<Text>();
        shopsold3 = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_T_Text_Icon3").GetComponent<Text>();
        shopsold4 = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_T_Text_Icon4").GetComponent<Text>();
        shopsold5 = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_T_Text_Icon5").GetComponent<Text>();
        shopsold6 = UIManager.Instance.FindGetChild(UI_Type._ShoppingPanel, "_T_Text_Icon6").GetComponent<Text>();


        gameOverDescribeTxt = UIManager.Instance.FindGetChild(UI_Type._GameOverPanel, "_T_Text_Describe").GetComponent<Text>();
        gameOverEarnedTxt = UIManager.Instance.FindGetChild(UI_Type._GameOverPanel, "_T_Text_Name").GetComponent<Text>();


        // rateRATETxt is read from "_B_Text_Rate" and rateResTxt from "_B_Text_Res"; both are on
        // _RatePanel.
        rateRATETxt = UIManager.Instance.FindGetChild(UI_Type._RatePanel, "_B_Text_Rate").GetComponent<Text>();
        rateResTxt = UIManager.Instance.FindGetChild(UI_Type._RatePanel, "_B_Text_Res").GetComponent<Text>();

        videobgTxt = UIManager.Instance.FindGetChild(UI_Type._VideoPanel, "_B_Text_Video").GetComponent<Text>();
        videoGain = UIManager.Instance.FindGetChild(UI_Type._VideoPanel, "_T_Text_Gain").GetComponent<Text>();

        // _SuccessJJPanel supplies three captions: the achievement heading here and the two stored
        // in morePlaygame and comingPlaygame.
        successAchievementTxt = UIManager.Instance.FindGetChild(UI_Type._SuccessJJPanel, "_T_Text_Achievement").GetComponent<Text>();
        morePlaygame = UIManager.Instance.FindGetChild(UI_Type._SuccessJJPanel, "_T_Text_BG").GetComponent<Text>();
        comingPlaygame = UIManager.Instance.FindGetChild(UI_Type._SuccessJJPanel, "_T_Text_Brief").GetComponent<Text>();


        // Shares the child name "_T_Text_BG" with two other panels; the _BagPanel scope is what
        // selects the offer title.
        limitedOfferTitle_txt = UIManager.Instance.FindGetChild(UI_Type._BagPanel, "_T_Text_BG").GetComponent<Text>();
        limitedLeftTime_txt = UIManager.Instance.FindGetChild(UI_Type._BagPanel, "_T_Text_Count").GetComponent<Text>();
    }

    /// <summary>
    /// Lazy accessor. The first successful read builds the object and does every panel lookup; each
    /// later read returns that same object without searching again.
    /// </summary>
    public static Changementdelangue Instance
    {
        get
        {
            // Checked on every read. Only the first read, or a read after a failed construction,
            // gets past this test.
            if (instance == null)
            {
                // The only place the constructor is called, so the panel lookups happen at
                // whatever moment code first touches Instance.
                instance = new Changementdelangue();
            }
            return instance;
        }
    }

    /// <summary>
    /// Pairs every stored caption with its TextUtils key, one Resigter call per caption. It takes
    /// no arguments and searches no panel itself, so it relies entirely on the references collected
    /// when Instance was first read. Calling it through Changementdelangue.Instance ensures the
    /// constructor has already run.
    /// </summary>
    public void InitialSettingUIText()
    {
        // Exit panel: three captions with three distinct keys.
        TextUtils.Resigter(exitResTxt, TextUtils.exit_res_txt);
        TextUtils.Resigter(exitOffTxt, TextUtils.exit_off_txt);
        TextUtils.Resigter(exitOnTxt, TextUtils.exit_on_txt);

        // Settings panel: four captions with four keys. The title key is setting_title, without
        // the _txt suffix the other keys use, so search for both forms when renaming keys.
        TextUtils.Resigter(settingTitleTxt, TextUtils.setting_title);
        TextUtils.Resigter(settingSoundTxt, TextUtils.setting_sound_txt);
        TextUtils.Resigter(settingNotificationTxt, TextUtils.setting_notification_txt);
        TextUtils.Resigter(settingConfirmTxt, TextUtils.setting_confirm_txt);

        TextUtils.Resigter(mainPlayTxt, TextUtils.mainscreen_play_txt);
        TextUtils.Resigter(mainPrivacyTxt, TextUtils.mainscreen_privacy_txt);

        TextUtils.Resigter(gamePlayTxt, TextUtils.game_play_txt);

        TextUtils.Resigter(dailyTitleTxt, TextUtils.daily_title_txt);
        TextUtils.Resigter(daily_confirm_txt, TextUtils.daily_confirm_txt);

        // The two captions found under the same child name get different keys: game_bestscore_txt
        // for the in-game panel and achievement_bestscore_txt for the achievement panel.
        TextUtils.Resigter(gameplay_bestscores_txt, TextUtils.game_bestscore_txt);
        TextUtils.Resigter(achiviement_bestscores_txt, TextUtils.achievement_bestscore_txt);
        TextUtils.Resigter(achiviement_play_txt, TextUtils.achievement_play_txt);
        TextUtils.Resigter(achiviement_exit_txt, TextUtils.achievement_Exit_txt);


        TextUtils.Resigter(quitTxt, TextUtils.quit_quit_txt);
        TextUtils.Resigter(quitContinueTxt, TextUtils.quit_continue_txt);
        TextUtils.Resigter(quitpaused, TextUtils.quit_paused_txt);

        //商店
        TextUtils.Resigter(shopOneTxt, TextUtils.shop_heath_txt);
        // Slots 2 to 6 continue the slot-to-key pairing that starts with shopOneTxt. Slot 5 uses
        // shop_heathtwo_txt, a key separate from slot 1's shop_heath_txt.
        TextUtils.Resigter(shopTwoTxt, TextUtils.shop_overtime_txt);
        TextUtils.Resigter(shopThreeTxt, TextUtils.shop_score_txt);
        TextUtils.Resigter(shopFourTxt, TextUtils.shop_clear_txt);
        TextUtils.Resigter(shopFiveTxt, TextUtils.shop_heathtwo_txt);
        TextUtils.Resigter(shopSixTxt, TextUtils.shop_note_txt);
            //以及的文本
        TextUtils.Resigter(shopsold1, TextUtils.shop_sellout_txt);
        // Every sold-out label gets the same key, so one wording appears on six Text objects, and
        // changing shop_sellout_txt changes all six slots at once.
        TextUtils.Resigter(shopsold2, TextUtils.shop_sellout_txt);
        TextUtils.Resigter(shopsold3, TextUtils.shop_sellout_txt);
        TextUtils.Resigter(shopsold4, TextUtils.shop_sellout_txt);
        TextUtils.Resigter(shopsold5, TextUtils.shop_sellout_txt);
        TextUtils.Resigter(shopsold6, TextUtils.shop_sellout_txt);

        //JJ解锁界面
        TextUtils.Resigter(successAchievementTxt, TextUtils.success_achivemient_txt);
        // morePlaygame takes success_more_txt and comingPlaygame takes success_require_txt, the
        // keys for the "_T_Text_BG" and "_T_Text_Brief" captions on _SuccessJJPanel.
        TextUtils.Resigter(morePlaygame, TextUtils.success_more_txt);
        TextUtils.Resigter(comingPlaygame, TextUtils.success_require_txt);

        // Bag panel captions, registered before the long run of achievement captions that follows.
        TextUtils.Resigter(limitedOfferTitle_txt, TextUtils.bagscreen_limited_txt);
        TextUtils.Resigter(limitedLeftTime_txt, TextUtils.bag_time_txt);
        // From here to the game-over block, every call pairs a success_ field with a success_ key.
        // The call chooses the key, not the field name: success_expertTxt takes success_epert_txt
        // and success_exertTxt takes success_exprt_txt. Edit keys here rather than deriving them
        // from field names.
        TextUtils.Resigter(success_pressTxt, TextUtils.success_press_txt);
        TextUtils.Resigter(success_killedTxt, TextUtils.success_killed_txt);
        TextUtils.Resigter(success_continuesTxt, TextUtils.success_continues_txt);
        TextUtils.Resigter(success_goingTxt, TextUtils.success_going_txt);
        TextUtils.Resigter(success_reactionTxt, TextUtils.success_reaction_txt);
        TextUtils.Resigter(success_parachuteTxt, TextUtils.success_parachute_txt);
        TextUtils.Resigter(success_expertTxt, TextUtils.success_epert_txt);
        TextUtils.Resigter(success_cylindTxt, TextUtils.success_cylind_txt);
        TextUtils.Resigter(success_balanceTxt, TextUtils.success_balance_txt);
        TextUtils.Resigter(success_lackTxt, TextUtils.success_lack_txt);
        TextUtils.Resigter(success_biteTxt, TextUtils.success_bite_txt);
        TextUtils.Resigter(success_piranhasTxt, TextUtils.success_piranhas_txt);
        TextUtils.Resigter(success_oppositetTxt, TextUtils.success_opposite_txt);
        TextUtils.Resigter(success_fishTxt, TextUtils.success_fish_txt);
        TextUtils.Resigter(success_needTxt, TextUtils.success_need_txt);
        TextUtils.Resigter(success_skatingTxt, TextUtils.success_skating_txt);
        TextUtils.Resigter(success_continueTxt, TextUtils.success_continue_txt);
        TextUtils.Resigter(success_buyTxt, TextUtils.success_buy_txt);
        TextUtils.Resigter(success_fastTxt, TextUtils.success_fast_txt);
        TextUtils.Resigter(success_runTxt, TextUtils.success_run_txt);
        TextUtils.Resigter(success_swingTxt, TextUtils.success_swing_txt);
        TextUtils.Resigter(success_tiltTxt, TextUtils.success_tilt_txt);
        TextUtils.Resigter(success_divingTxt, TextUtils.success_diving_txt);
        TextUtils.Resigter(success_shakeTxt, TextUtils.success_shake_txt);
        TextUtils.Resigter(success_grillTxt, TextUtils.success_grill_txt);
        TextUtils.Resigter(success_almostTxt, TextUtils.success_almost_txt);
        TextUtils.Resigter(success_lightningTxt, TextUtils.success_lightning_txt);
        TextUtils.Resigter(success_furtherTxt, TextUtils.success_further_txt);
        TextUtils.Resigter(success_earthTxt, TextUtils.success_earth_txt);
        TextUtils.Resigter(success_keepTxt, TextUtils.success_keep_txt);
        TextUtils.Resigter(success_burnTxt, TextUtils.success_burn_txt);
        TextUtils.Resigter(success_fallTxt, TextUtils.success_fall_txt);
        TextUtils.Resigter(success_sunshineTxt, TextUtils.success_sunshine_txt);
        TextUtils.Resigter(success_killerTxt, TextUtils.success_killer_txt);
        TextUtils.Resigter(success_levesTxt, TextUtils.success_leves_txt);
        TextUtils.Resigter(success_persistentTxt, TextUtils.success_persistent_txt);
        TextUtils.Resigter(success_ducksTxt, TextUtils.success_ducks_txt);
        TextUtils.Resigter(success_landingTxt, TextUtils.success_landing_txt);
        TextUtils.Resigter(success_bonusTxt, TextUtils.success_bonus_txt);
        TextUtils.Resigter(success_buttocksTxt, TextUtils.success_buttocks_txt);
        TextUtils.Resigter(success_bombTxt, TextUtils.success_bomb_txt);
        TextUtils.Resigter(success_badTxt, TextUtils.success_bad_txt);
        TextUtils.Resigter(success_HpTxt, TextUtils.success_Hp_txt);
        TextUtils.Resigter(success_healthyTxt, TextUtils.success_healthy_txt);
        TextUtils.Resigter(success_escapeTxt, TextUtils.success_escape_txt);
        TextUtils.Resigter(success_wellTxt, TextUtils.success_well_txt);
        TextUtils.Resigter(success_lessTxt, TextUtils.success_less_txt);
        TextUtils.Resigter(success_tryTxt, TextUtils.success_try_txt);
        TextUtils.Resigter(success_bookTxt, TextUtils.success_book_txt);

        TextUtils.Resigter(success_bonussTxt, TextUtils.success_bnuss_txt);
        TextUtils.Resigter(success_byTxt, TextUtils.success_by_txt);
        TextUtils.Resigter(success_hardTxt, TextUtils.success_hard_txt);
        TextUtils.Resigter(success_catchTxt, TextUtils.success_catch_txt);
        TextUtils.Resigter(success_blessTxt, TextUtils.success_bless_txt);
        TextUtils.Resigter(success_pickTxt, TextUtils.success_pick_txt);
        TextUtils.Resigter(success_homeTxt, TextUtils.success_home_txt);
        TextUtils.Resigter(success_chooseTxt, TextUtils.success_choose_txt);
        TextUtils.Resigter(success_musicfanTxt, TextUtils.success_musicfan_txt);

        TextUtils.Resigter(success_takeTxt, TextUtils.success_take_txt);
        TextUtils.Resigter(success_survivedTxt, TextUtils.success_survived_txt);
        TextUtils.Resigter(success_experienceTxt, TextUtils.success_experience_txt);
        TextUtils.Resigter(success_betterTxt, TextUtils.success_better_txt);
        TextUtils.Resigter(success_scoresTxt, TextUtils.success_scores_txt);
        TextUtils.Resigter(success_exertTxt, TextUtils.success_exprt_txt);
        TextUtils.Resigter(success_treadmillTxt, TextUtils.success_treadmill_txt);
        TextUtils.Resigter(success_avoidTxt, TextUtils.success_avoid_txt);

        TextUtils.Resigter(success_clearTxt, TextUtils.success_clear_txt);
        TextUtils.Resigter(success_cleanTxt, TextUtils.success_clean_txt);
        TextUtils.Resigter(success_fasterTxt, TextUtils.success_faster_txt);
        TextUtils.Resigter(success_levelsTxt, TextUtils.success_levels_txt);
        TextUtils.Resigter(success_deliciousTxt, TextUtils.success_delicious_txt);

        TextUtils.Resigter(success_surviveTxt, TextUtils.success_survive_txt);
        TextUtils.Resigter(success_lessTxt, TextUtils.success_less_txt);
        TextUtils.Resigter(success_mosquitoTxt, TextUtils.success_mosquito_txt);
        TextUtils.Resigter(success_ashoreTxt, TextUtils.success_ashore_txt);
        TextUtils.Resigter(success_coverTxt, TextUtils.success_cover_txt);

        TextUtils.Resigter(success_forfishTxt, TextUtils.success_forfish_txt);
        TextUtils.Resigter(success_getfishTxt, TextUtils.success_getfish_txt);
        TextUtils.Resigter(success_skatinTxt, TextUtils.success_skatin_txt);
        TextUtils.Resigter(success_difficultiesTxt, TextUtils.success_difficulties_txt);

        TextUtils.Resigter(success_getscoresTxt, TextUtils.success_getscores_txt);
        TextUtils.Resigter(success_fasTxt, TextUtils.success_fas_txt);
        TextUtils.Resigter(success_roundsTxt, TextUtils.success_rounds_txt);


        TextUtils.Resigter(success_paperTxt, TextUtils.success_paper_txt);
        TextUtils.Resigter(success_fullyTxt, TextUtils.success_fully_txt);
        TextUtils.Resigter(success_wiresTxt, TextUtils.success_wires_txt);
        TextUtils.Resigter(success_buTxt, TextUtils.success_bu_txt);
        TextUtils.Resigter(success_waterTxt, TextUtils.success_water_txt);
        TextUtils.Resigter(success_humanTxt, TextUtils.success_human_txt);
        TextUtils.Resigter(success_awayTxt, TextUtils.success_away_txt);
        TextUtils.Resigter(success_readingTxt, TextUtils.success_reading_txt);

        TextUtils.Resigter(success_bookTxt, TextUtils.success_book_txt);
        TextUtils.Resigter(success_noteTxt, TextUtils.success_note_txt);
        TextUtils.Resigter(success_deathTxt, TextUtils.success_death_txt);
        TextUtils.Resigter(success_goodTxt, TextUtils.success_good_txt);
        TextUtils.Resigter(success_OneScoresTxt, TextUtils.success_OneScores_txt);
        TextUtils.Resigter(success_slowTxt, TextUtils.success_slow_txt);
        TextUtils.Resigter(success_millTxt, TextUtils.success_mill_txt);
        TextUtils.Resigter(success_daysTxt, TextUtils.success_days_txt);

        TextUtils.Resigter(success_humTxt, TextUtils.success_hum_txt);
        TextUtils.Resigter(success_killedsTxt, TextUtils.success_klleds_txt);
        TextUtils.Resigter(success_makerTxt, TextUtils.success_maker_txt);
        TextUtils.Resigter(success_shipTxt, TextUtils.success_ship_txt);

        TextUtils.Resigter(success_redTxt, TextUtils.success_red_txt);
        TextUtils.Resigter(success_letbookTxt, TextUtils.success_letbook_txt);
        TextUtils.Resigter(success_toughTxt, TextUtils.success_tough_txt);
        TextUtils.Resigter(success_byTxt, TextUtils.success_by_txt);
        TextUtils.Resigter(success_trybestTxt, TextUtils.success_trybest_txt);
        TextUtils.Resigter(success_dieTxt, TextUtils.success_die_txt);
        TextUtils.Resigter(success_firstTxt, TextUtils.success_first_txt);
        TextUtils.Resigter(success_playTxt, TextUtils.success_play_txt);

        // Game-over panel: gameOverDescribeTxt, read from "_T_Text_Describe", gets
        // gameover_further_txt, and gameOverEarnedTxt, read from "_T_Text_Name", gets
        // gameover_Earned_txt.
        TextUtils.Resigter(gameOverDescribeTxt, TextUtils.gameover_further_txt);
        TextUtils.Resigter(gameOverEarnedTxt, TextUtils.gameover_Earned_txt);

        TextUtils.Resigter(rateRATERedTxt, TextUtils.rate_title_txt);
        // Rate panel keys: rate_rate_txt for the "_B_Text_Rate" caption, and on the next lines
        // rate_would_txt for the "_B_Text_Res" caption.
        TextUtils.Resigter(rateRATETxt, TextUtils.rate_rate_txt);
        TextUtils.Resigter(rateLATERTxt, TextUtils.rate_later_txt);
        TextUtils.Resigter(rateResTxt, TextUtils.rate_would_txt);

        // The video panel registrations end the method; both captions were found under _VideoPanel
        // in the constructor.
        TextUtils.Resigter(videobgTxt, TextUtils.video_video_txt);
        TextUtils.Resigter(videoGain, TextUtils.video_gain_txt);
    }
}
