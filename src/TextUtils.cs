/*
 * Holds the lookup keys for localized UI strings as static fields, and keeps a static map from
 * registered Text components to their keys. Resigter stores a pairing and fills the Text at once
 * from ConfigManager.Instance.GetLanguageText. ChangeLanguage asks ConfigManager to switch
 * language, records the new language in GameContext, then refills every registered Text. Any
 * lookup that throws leaves that Text empty instead of failing the caller. Nothing here removes
 * entries from the map, so each registered Text stays in it.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

using System;
using zenveLix.Cs;
using zenveLix.CsUtils;
using zenveLix.Update;
using zenveLix.Excel;

/// <summary>文本组件管理类
/// 不用修改其他脚本就可以更改文本信息.
///    方便多语言.
/// </summary>
public class TextUtils
{
    /// <summary>
    /// Every member except the empty InitialLanguageGridUI is static, so the class is used without
    /// creating instances.
    /// </summary>
    public TextUtils()
    {
    }
    //DIY菜单
    public static string setting_title = "setting_title";
    /// <summary>
    /// The value, not the field name, is the key passed to GetLanguageText. The fields are static
    /// but not readonly, so assigning one changes the key used by later registrations.
    /// </summary>
    public static string setting_sound_txt = "setting_sound";
    public static string setting_notification_txt = "setting_notification";
    public static string setting_confirm_txt = "setting_confirm";
    //主UI界面
    public static string mainscreen_play_txt = "main_play";
    /// <summary>
    /// Field and key prefixes differ in this group: mainscreen_play_txt holds "main_play" and
    /// bagscreen_limited_txt holds "bag_limited".
    /// </summary>
    public static string mainscreen_privacy_txt = "main_privacy";
    public static string bagscreen_limited_txt = "bag_limited";
    public static string bag_time_txt = "bag_time";
    //进本界面
    public static string game_play_txt = "game_play";
    //暂停菜单
    public static string quit_paused_txt = "quit_paused";
    public static string quit_quit_txt = "quit_quit";
    public static string quit_continue_txt = "quit_continue";
    //每日任务
    public static string daily_title_txt = "daily_titile";
    /// <summary>
    /// This key is "daily_receive", and the title field above holds "daily_titile", so search the
    /// config by value when tracing these.
    /// </summary>
    public static string daily_confirm_txt = "daily_receive";
    //main
    public static string game_bestscore_txt = "game_bestscores";
    //退出
    public static string exit_res_txt = "exit_content";
    /// <summary>
    /// This is the one field in the group whose key keeps the _txt suffix; exit_on_txt maps to
    /// "exit_retain".
    /// </summary>
    public static string exit_off_txt = "exit_off_txt";
    public static string exit_on_txt = "exit_retain";
    //成功界面
    public static string success_achivemient_txt = "success_achivemient";
    /// <summary>
    /// Most success-screen keys are the field name without _txt. Exceptions further down include
    /// success_epert_txt, success_bnuss_txt and success_klleds_txt.
    /// </summary>
    public static string success_more_txt = "success_more";
    public static string success_require_txt = "success_require";
    public static string success_press_txt = "success_press";
    public static string success_killed_txt = "success_killed";
    public static string success_continues_txt = "success_continues";
    public static string success_going_txt = "success_going";
    public static string success_reaction_txt = "success_reaction";
    public static string success_parachute_txt = "success_parachute";
    public static string success_exprt_txt = "success_exprt";
    public static string success_cylind_txt = "success_cylind";
    public static string success_balance_txt = "success_balance";
    public static string success_lack_txt = "success_lack";
    public static string success_bite_txt = "success_bite";
    public static string success_piranhas_txt = "success_piranhas";
    public static string success_opposite_txt = "success_opposite";
    public static string success_fish_txt = "success_fish";
    public static string success_need_txt = "success_need";
    public static string success_skatin_txt = "success_skatin";
    public static string success_skating_txt = "success_skating";
    public static string success_continue_txt = "success_continue";
    public static string success_bu_txt = "success_bu";
    public static string success_fast_txt = "success_fast";
    public static string success_run_txt = "success_run";
    public static string success_swing_txt = "success_swing";
    public static string success_tilt_txt = "success_tilt";
    public static string success_diving_txt = "success_diving";
    public static string success_shake_txt = "success_shake";
    public static string success_grill_txt = "success_grill";
    public static string success_almost_txt = "success_almost";
    public static string success_lightning_txt = "success_lightning";
    public static string success_further_txt = "success_further";
    public static string success_earth_txt = "success_earth";
    public static string success_keep_txt = "success_keep";
    public static string success_burn_txt = "success_burn";
    public static string success_fall_txt = "success_fall";
    public static string success_killer_txt = "success_killer";
    public static string success_sunshine_txt = "success_sunshine";
    public static string success_leves_txt = "success_leves";
    public static string success_persistent_txt = "success_persistent";
    public static string success_ducks_txt = "success_ducks";
    public static string success_landing_txt = "success_landing";
    public static string success_bonus_txt = "success_bonus";
    public static string success_buttocks_txt = "success_buttocks";
    public static string success_bomb_txt = "success_bomb";
    public static string success_bad_txt = "success_bad";
    public static string success_Hp_txt = "success_Hp";
    public static string success_hard_txt = "success_hard";
    public static string success_catch_txt = "success_catch";
    public static string success_bless_txt = "success_bless";
    public static string success_pick_txt = "success_pick";
    public static string success_home_txt = "success_home";
    public static string success_choose_txt = "success_choose";
    public static string success_musicfan_txt = "success_musicfan";
    public static string success_healthy_txt = "success_healthy";
    public static string success_take_txt = "success_take";
    public static string success_survived_txt = "success_survived";
    public static string success_experience_txt = "success_experience";
    public static string success_better_txt = "success_better";
    public static string success_scores_txt = "success_scores";
    /// <summary>
    /// Holds "success_expert", which is a separate key from the "success_exprt" held by
    /// success_exprt_txt above.
    /// </summary>
    public static string success_epert_txt = "success_expert";
    public static string success_treadmill_txt = "success_treadmill";
    public static string success_escape_txt = "success_escape";
    public static string success_avoid_txt = "success_avoid";
    public static string success_clear_txt = "success_clear";
    public static string success_clean_txt = "success_clean";
    public static string success_faster_txt = "success_faster";
    public static string success_levels_txt = "success_levels";
    public static string success_delicious_txt = "success_delicious";
    public static string success_survive_txt = "success_survive";
    public static string success_well_txt = "success_well";
    public static string success_mosquito_txt = "success_mosquito";
    public static string success_ashore_txt = "success_ashore";
    public static string success_cover_txt = "success_cover";
    public static string success_forfish_txt = "success_forfish";
    public static string success_getfish_txt = "success_getfish";
    public static string success_difficulties_txt = "success_difficulties";
    public static string success_less_txt = "success_less";
    public static string success_darts_txt = "success_darts";
    public static string success_best_txt = "success_best";
    public static string success_getscores_txt = "success_getscores";
    public static string success_fas_txt = "success_fas";
    public static string success_rounds_txt = "success_rounds";
    public static string success_paper_txt = "success_paper";
    public static string success_fully_txt = "success_fully";
    public static string success_try_txt = "success_try";
    public static string success_buy_txt = "success_buy";
    public static string success_human_txt = "success_human";
    public static string success_wires_txt = "success_wires";
    public static string success_water_txt = "success_water";
    public static string success_away_txt = "success_away";
    public static string success_reading_txt = "success_reading";
    public static string success_book_txt = "success_book";
    public static string success_note_txt = "success_note";
    public static string success_death_txt = "success_death";
    public static string success_good_txt = "success_good";
    public static string success_OneScores_txt = "success_OneScores";
    public static string success_slow_txt = "success_slow";
    public static string success_mill_txt = "success_mill";
    public static string success_days_txt = "success_days";
    /// <summary>
    /// Holds "success_bonuss", which is distinct from the "success_bonus" held by
    /// success_bonus_txt.
    /// </summary>
    public static string success_bnuss_txt = "success_bonuss";
    public static string success_hum_txt = "success_hum";
    /// <summary>
    /// Holds "success_killeds", which is distinct from the keys of success_killed_txt and
    /// success_killer_txt.
    /// </summary>
    public static string success_klleds_txt = "success_killeds";
    public static string success_maker_txt = "success_maker";
    public static string success_ship_txt = "success_ship";
    public static string success_red_txt = "success_red";
    public static string success_letbook_txt = "success_letbook";
    public static string success_tough_txt = "success_tough";
    public static string success_by_txt = "success_by";
    public static string success_trybest_txt = "success_trybest";
    public static string success_die_txt = "success_die";
    public static string success_first_txt = "success_first";
    public static string success_play_txt = "success_play";
    //商店界面
    public static string shop_heath_txt = "shop_heath";
    /// <summary>
    /// Shop keys keep the shop_ prefix and drop _txt; "shop_heath" and "shop_heathtwo" are separate
    /// keys.
    /// </summary>
    public static string shop_overtime_txt = "shop_overtime";
    public static string shop_score_txt = "shop_score";
    public static string shop_clear_txt = "shop_clear";
    public static string shop_heathtwo_txt = "shop_heathtwo";
    public static string shop_note_txt = "shop_note";
    public static string shop_sellout_txt = "shop_sellout";
    //失败界面
    public static string gameover_Earned_txt = "gameover_Earned";
    public static string gameover_further_txt = "gameover_further";

    /// <summary>
    /// The rate, achievement, video, task and level-up groups have no group comment;
    /// achievement_bestscore_txt holds "achievement_bestscores".
    /// </summary>
    public static string rate_title_txt = "rate_title";
    public static string rate_rate_txt = "rate_rate";
    public static string rate_would_txt = "rate_would";
    public static string rate_later_txt = "rate_later";

    public static string achievement_play_txt = "achievement_play";
    public static string achievement_Exit_txt = "achievement_Exit";
    public static string achievement_bestscore_txt = "achievement_bestscores";

    public static string video_video_txt = "video_video";
    public static string video_gain_txt = "video_gain";

    /// <summary>
    /// Unlike most fields, this name has no _txt suffix and is identical to its key.
    /// </summary>
    public static string taskinfo_1_title = "taskinfo_1_title";

    /// <summary>
    /// Level-up keys keep the _txt suffix, for example "levelup_title_txt".
    /// </summary>
    public static string levelup_title_txt = "levelup_title_txt";
    public static string levelup_gain_txt = "levelup_gain_txt";
    public static string levelup_double_txt = "levelup_double_txt";
    public static string levelup_up_txt = "levelup_up_txt";

    #region Language
    /// <summary>多语言文本UI的组件集合
    /// </summary>
    // 引用关系 uiReferenceDic(Text组件,Excel文本ID)
    private static Dictionary<Text, string> uiReferenceDic = new Dictionary<Text, string>();
    /// <summary>
    /// Records the Text-to-key pairing so later ChangeLanguage calls refresh it, then fills the
    /// Text with the current language's string. A null Text or key is ignored. Dictionary.Add
    /// throws ArgumentException if the same Text is already registered, and that happens before its
    /// text is set.
    /// </summary>
    public static void Resigter(Text text, string txtKey)
    {
        if (text == null || txtKey == null)
        {
            return;
        }
        // Added before the lookup, so the Text stays registered even when the first lookup throws.
        uiReferenceDic.Add(text, txtKey);
        try
        {
            // Any exception from the lookup is swallowed, and the Text is cleared instead.
            text.text = ConfigManager.Instance.GetLanguageText(txtKey);
        }
        catch (Exception e)
        {
            text.text = string.Empty;
        }
    }

    private void InitialLanguageGridUI()
    {
    }

    /// <summary>
    /// Switches every registered Text to newLan. Null or empty input is ignored, and so is a
    /// trimmed value equal to GameContext's currentlanguage, so calling with " en " and then "en"
    /// switches only once.
    /// </summary>
    public static void ChangeLanguage(string newLan)
    {
        if (String.IsNullOrEmpty(newLan))
        {
            return;
        }
        // Trimmed before comparing and storing, so surrounding whitespace never reaches
        // ConfigManager or GameContext.
        newLan = newLan.Trim();
        // The comparison is ordinal and case-sensitive, so "EN" and "en" count as different
        // languages.
        if (newLan.Equals(Singleton<GameContext>.Instance.currentlanguage))
        {
            return;
        }
        // If SwitchLanguage throws, the outer catch swallows it before currentlanguage is updated,
        // so the stored language and every Text keep their old values.
        try
        {

            ConfigManager.Instance.SwitchLanguage(newLan);
            // Set only after SwitchLanguage returns without throwing.
            Singleton<GameContext>.Instance.currentlanguage = newLan;
            //遍历集合  获取的Text组件 还原Text成分
            foreach (var text in uiReferenceDic.Keys)
            {
                // This catch is per Text: a failed lookup empties only that Text, and the loop
                // carries on with the rest.
                try
                {
                    // Only Text contents change, never the dictionary, so this write does not
                    // disturb the enumeration over Keys.
                    text.text = ConfigManager.Instance.GetLanguageText(uiReferenceDic[text]);
                }
                catch (Exception e)
                {
                    text.text = string.Empty;
                }
            }
            ;
        }
        catch (Exception e)
        {

        }
    }
    #endregion
}
