/*
 * Defines the panel identifiers passed to UIManager and to the UIBasePanel hooks, each one a
 * shared read-only instance. Each field is created once, when the class is first used, and never
 * reassigned. Its Name appears in log output, for example "Enter _GameOverPanel" from OnEnter.
 */
using UnityEngine;
using UnityEngine.UI;

/*
    游戏窗口类型
*/

public class UI_Type
{
    public string Name;

    /// <summary>
    /// Leaves Name null, which would show as an empty panel name in the entry log.
    /// </summary>
    public UI_Type()
    {
    }

    public UI_Type(string _Name)
    {
        this.Name = _Name;
    }

    /// <summary>
    /// Each Name repeats its field name, so log lines name the panel the field stands for.
    /// </summary>
    public static readonly UI_Type _PlayPanel = new UI_Type("_PlayPanel");
    public static readonly UI_Type _GamePanel =new UI_Type("_GamePanel");
    public static readonly UI_Type _BackupPanel = new UI_Type("_BackupPanel");
    public static readonly UI_Type _SuccessPanel = new UI_Type("_SuccessPanel");
    public static readonly UI_Type _InterfacePanel = new UI_Type("_InterfacePanel");
    public static readonly UI_Type _RatePanel = new UI_Type("_RatePanel");
    public static readonly UI_Type _SuccessJJPanel = new UI_Type("_SuccessJJPanel");
    public static readonly UI_Type _PopPanel = new UI_Type("_PopPanel");
    public static readonly UI_Type _EverydayLoginPanel = new UI_Type("_EverydayLoginPanel");
    public static readonly UI_Type _QuitPanel = new UI_Type("_QuitPanel");
    public static readonly UI_Type _DieNotePanel = new UI_Type("_DieNotePanel");
    public static readonly UI_Type _ShoppingPanel = new UI_Type("_ShoppingPanel");
    public static readonly UI_Type _SettingPanel = new UI_Type("_SettingPanel");
    public static readonly UI_Type _BagPanel = new UI_Type("_BagPanel");
    public static readonly UI_Type _GameOverPanel = new UI_Type("_GameOverPanel");
    public static readonly UI_Type _AchievementPanel = new UI_Type("_AchievementPanel");
    public static readonly UI_Type _VideoPanel = new UI_Type("_VideoPanel");
    public static readonly UI_Type _ExitPanel = new UI_Type("_ExitPanel");
    public static readonly UI_Type _DrawPanel = new UI_Type("_DrawPanel");
    public static readonly UI_Type _UnlockPanel = new UI_Type("_UnlockPanel");
    public static readonly UI_Type _SpecialGamePanel = new UI_Type("_SpecialGamePanel");
}
