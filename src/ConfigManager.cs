/*
 * Lazily built singleton that reads every config table from the SQLite database Die.db through an
 * ORM model on first use and keeps the results in lists and lookup dictionaries. The game-info
 * list and the name lookup are narrowed to the kinds found in the first two rows of
 * GameRandomManager.games, while id lookups still see every row. Language text is loaded into one
 * key-to-string dictionary, chosen from a saved manual choice or from the system language. Update
 * methods change the cached object and write it back through the model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using zenveLix;
using zenveLix.Datas.Sqlites.Orm;
using zenveLix.Excel;
using Object = UnityEngine.Object;

public class ConfigManager
{
    private static ConfigManager cm;
    private List<GameConfig> gameList;
    private List<ItemConfig> itemList;
    private List<DaliyRewardConfig> dailyList;
    private List<TaskConfig> taskList;
    private List<ShopConfig> shopList;
    private List<Language> languageDict;
    private Dictionary<string, ItemConfig> itemDict;
    private Dictionary<string, BoxConfig> boxDict;
    private Dictionary<int, GameConfig> gameconfigDict;
    private Dictionary<string, GameInfo> gameInfoNameDict;
    private List<GameInfo> gameInfoList;
    private Dictionary<int, GameInfo> infodict;
    private Dictionary<string, string> currentLanguageDict;
    /// <summary>
    /// ORM model that fixes the database name and hands out one cached DieGenerator.
    /// </summary>
    private class Mode : SqliteOrmModel
    {
        DieGenerator bg;
        protected override string GetDbName()
        {
            return "Die.db";
        }

        protected override Generator NewGenerator()
        {
            if (bg == null)
            {
                bg = new DieGenerator();
            }
            return bg;
        }

    }

    private Mode model = new Mode();
    public static ConfigManager Instance
    {
        get
        {
            if (cm == null)
            {
                cm = new ConfigManager();
            }
            return cm;

        }
    }

    private ConfigManager()
    {
        this.gameList = model.SelectAll<GameConfig>();
        this.itemList = model.SelectAll<ItemConfig>();
        this.dailyList = model.SelectAll<DaliyRewardConfig>();
        this.taskList = model.SelectAll<TaskConfig>();
        this.gameInfoList = model.SelectAll<GameInfo>();
        infodict = new Dictionary<int, GameInfo>();
        foreach (var item in gameInfoList)
        {
            // Add throws on a duplicate id, so each GameInfo id must be unique; the same holds for
            // the other tables below.
            infodict.Add(item.id, item);
        }

        HashSet<int> kinds = new HashSet<int>();
        gameInfoNameDict = new Dictionary<string, GameInfo>();
        var games = GameRandomManager.games;
        // Only rows 0 and 1 of the games table are read; the HashSet drops repeated kinds, and a
        // kind with no GameInfo row throws on the infodict lookup.
        for(int i = 0; i < 2; i++)
        {
            for (int j = 0; j < games.GetLength(1); j++)
            {
                kinds.Add(games[i, j]);
            }
        }
        gameInfoList.Clear();
        foreach (var item in kinds)
        {
            gameInfoList.Add(infodict[item]);
            gameInfoNameDict.Add(infodict[item].name, infodict[item]);
        }
        gameconfigDict = new Dictionary<int, GameConfig>();
        itemDict = new Dictionary<string, ItemConfig>();
        foreach (var item in gameList)
        {
            gameconfigDict.Add(item.id, item);
        }
        foreach (var item in itemList)
        {
            itemDict.Add(item.id, item);
        }
        
        this.shopList = model.SelectAll<ShopConfig>();
        List<BoxConfig> box = model.SelectAll<BoxConfig>();
        boxDict = new Dictionary<string, BoxConfig>();
        foreach (var item in box)
        {
            boxDict.Add(item.id, item);
        }
        currentLanguageDict = new Dictionary<string, string>();
        SystemLanguage e = Application.systemLanguage;
        Debug.Log("local language is " + e);
        if (PlayerPrefs.GetInt("ManualSetLangage", 0) == 1)
        {

            SwitchLanguage(GameContext.Instance.currentlanguage);//语言初始化
        }
        else
        {
            // The system language is lowered to a column name, so for example ChineseSimplified
            // becomes chinese and Unknown becomes english.
            if (e == SystemLanguage.ChineseSimplified)
            {
                e = SystemLanguage.Chinese;
            }
            if (e == SystemLanguage.Unknown)
                e = SystemLanguage.English;
            // A language with no matching Language field makes GetField return null, so GetValue
            // throws and the catch falls back to english.
            try
            {
                SwitchLanguage(e.ToString().ToLower());//语言初始化
            }
            catch (Exception)
            {
                SwitchLanguage(SystemLanguage.English.ToString().ToLower());
            }
        }




    }

    internal void RemoveItem(int index)
    {
        // The index is into the item list order, not the item id; the count is decremented and
        // saved.
        ItemConfig item = itemList[index];
        item.count--;
        model.Update(item);
    }

    internal int GetScore(GameInfo gameInfo, GameConfig gameConfig)
    {
        // Example: base score 50 at level 3 gives 50 + 300 = 350.
        return gameInfo.score + gameConfig.level*100;
    }

    public void SwitchLanguage(string type) //传入内容国家缩写
    {
        if (languageDict != null)
        {
            languageDict.Clear();
        }
        GameContext.Instance.currentlanguage = type;
        Dictionary<string, string> dict = new Dictionary<string, string>();
        var all = model.SelectAll<Language>();
        languageDict = all;
        Type t = typeof(Language);
        // Reflection picks the public Language field named by the code, so each row's textName
        // maps to that column; existing keys are overwritten, not cleared.
        var field = t.GetField(type);
        foreach (var obj in all)
        {
            {
                currentLanguageDict[obj.textName] = (string)field.GetValue(obj);
            }
        }
    }


    internal bool UnlockAll()
    {
        // Unlock state rests on holding at least one item_5.
        return itemDict["item_5"].count > 0;
    }

    internal void UpGameInfo(GameInfo info)
    {
        model.Update(info);
    }

    public string GetLanguageText(string textname)
    {
        return currentLanguageDict[textname];
    }

    public void UpdateTask(TaskConfig t)
    {
        model.Update(t);
    }
    public List<GameConfig> GetGameList()
    {
        return gameList;
    }
    public List<ItemConfig> GetItemList()
    {
        return itemList;
    }
    public List<DaliyRewardConfig> GetDailyList()
    {
        return dailyList;
    }
    public List<TaskConfig> GetTaskList()
    {
        return taskList;
    }
    public List<ShopConfig> GetShopList()
    {
        return shopList;
    }
    public List<Language> GetLanguageDict()
    {
        return languageDict;
    }
    public BoxConfig GetBox(string id)
    {
        return boxDict[id];
    }

    public GameConfig GetGameConfig(string name, int level)
    {
        // Config ids encode level and kind, so level 2 of a game with id 7 is 207; only names in
        // the narrowed list resolve.
        int id = level * 100 + gameInfoNameDict[name].id;
        return GetGameConfig(id);
    }

    public GameConfig GetGameConfig(int id)
    {

        return gameconfigDict[id];
    }


    public List<GameInfo> GetGameInfoList()
    {
        return gameInfoList;
    }

    public GameInfo GetGameInfo(int kind)
    {
        // Searches all loaded infos; an unknown kind is logged and answered with the first
        // narrowed entry.
        foreach (var item in infodict.Values)
        {
            if (item.id == kind)
                return item;
        }
        Debug.LogError("ERROR ID " + kind);
        return gameInfoList[0];
    }

    public int GetKindFromName(string name)
    {
        foreach (var item in infodict.Values)
        {
            if (item.name.Equals(name))
            {
                return item.id;
            }
        }
        Debug.LogError("No such game name  in config : " + name);
        // -1 signals that no game has that name.
        return -1;
    }

    internal void BuyItem(ItemConfig item)
    {
        item.count++;
        model.Update(item);
    }

    internal void AddItem(string reward_id, int reward_num)
    {
       // An unknown reward id throws KeyNotFoundException; the new count is saved at once.
       itemDict[reward_id].count += reward_num;
        model.Update(itemDict[reward_id]);
    }
}
