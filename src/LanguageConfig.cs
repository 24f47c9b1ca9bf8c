/*
 * Holds the language table used by the settings panel. A shared instance is created on first
 * access, and its constructor fills three LanguageData entries. Each entry pairs a display name, a
 * show flag and a search name, which the panel compares against the names of its language buttons.
 */
using UnityEngine;

public class LanguageConfig {

    /// <summary>
    /// Numeric language ids, 0 to 13 in order. languageDatas has only three slots, so these values
    /// are not positions in that array.
    /// </summary>
    public const int language_default = 0;
    public const int language_zh_simple = 1;
    public const int language_zh_tra = 2;
    public const int language_ru = 3;
    public const int language_jp = 4;
    public const int language_ko = 5;
    public const int language_hindi = 6;
    public const int language_id = 7;
    public const int language_vn = 8;
    public const int language_th = 9;
    public const int language_pt = 10;
    public const int language_es = 11;
    public const int language_fr = 12;
    public const int language_de = 13;


    /// <summary>
    /// Three entries, filled by InitialLanguageData; this order is the order in which the settings
    /// panel scans them.
    /// </summary>
    public LanguageData[] languageDatas = new LanguageData[3];

    private static LanguageConfig cm;
    /// <summary>
    /// The field initialisers set both names to english, but the only constructor overwrites all
    /// three fields.
    /// </summary>
    public class LanguageData
    {

        string lanuageName = "english";
        bool isShow;
        string searchName = "english";


        public LanguageData(string lan, bool canShow, string name)
        {
            this.lanuageName = lan;
            this.isShow = canShow;
            this.searchName = name;
        }

        public string GetLanguageName()
        {
            return this.lanuageName;
        }

        public void SetLanguageName(string lan)
        {
            this.lanuageName = lan;
        }

        public bool IsShowLanguage()
        {
            return this.isShow;
        }

        public void SetShowLanguage(bool canShow)
        {
            this.isShow = canShow;
        }

        public void SetSearchName(string name)
        {
            this.searchName = name;
        }

        public string GetSearchName()
        {
            return this.searchName;
        }
    }

    /// <summary>
    /// The instance is built on the first read and the same object is returned on every read after
    /// that.
    /// </summary>
    public static LanguageConfig Instance
    {
        get
        {
            if (cm == null)
            {
                cm = new LanguageConfig();
            }
            return cm;
        }
    }


    public LanguageConfig()
    {
        InitialLanguageData();
    }


    /// <summary>
    /// Replaces all three entries with new objects, so any show flag or name changed through the
    /// setters is lost.
    /// </summary>
    public void InitialLanguageData()
    {
        languageDatas[0] = new LanguageData("english", true, "english");
        languageDatas[1] = new LanguageData("chinese", true, "chinese");
        languageDatas[2] = new LanguageData("chinesetr", true, "chinesetr");
    }

}
