/*
 * Checks ConfigManager against its shipped tables: the item, shop, daily and task lists load,
 * games resolve between ids, kinds and names, and language text follows the chosen or system
 * language. Two tests restart on the data folder that TestHost.Fresh returns, showing that a
 * bought item survives a new ConfigManager and that an older database keeps its counts while
 * taking shipped columns such as price again.
 */
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    [Fact]
    public void TablesLoadAndGamesResolveByIdAndName()
    {
        TestHost.Fresh();
        var cm = ConfigManager.Instance;
        Assert.Equal(new[] { "item_0", "item_1", "item_2", "item_3", "item_4", "item_5" }, cm.GetItemList().Select(i => i.id));
        // The shop rows carry the same SKUs as Purchaser.Skus, in the same order.
        Assert.Equal(Purchaser.Skus, cm.GetShopList().Select(s => s.skuid));
        Assert.Equal(7, cm.GetDailyList().Count);
        Assert.NotEmpty(cm.GetTaskList());

        var wc = cm.GetGameConfig("WC", 2);
        Assert.Equal(203, wc.id);
        Assert.Equal("WC", cm.GetGameInfo(wc.kind).name);
        // Game config 1000 also has kind 1000, which GetGameInfo maps to SpecialFlyBird below.
        Assert.Equal(1000, cm.GetGameConfig(1000).kind);
        Assert.Equal("LevelUpGame", cm.GetGameInfo(-1).name);
        Assert.Equal("SpecialFlyBird", cm.GetGameInfo(1000).name);
        Assert.Equal(1001, cm.GetKindFromName("SpeicalAvoidManholeCover"));
        Assert.Equal(26, cm.GetKindFromName("Trampoline"));
        Assert.Equal(-1, cm.GetKindFromName("LevelUpGame"));
        // None of these lookups logged an unknown id or name.
        Assert.False(TestHost.Logged("ERROR ID") || TestHost.Logged("No such game name"));
        // the practice list keeps the island kinds only
        Assert.DoesNotContain(cm.GetGameInfoList(), g => g.id < 0 || g.id >= 1000);
    }

    [Fact]
    public void BoughtItemIsKeptByTheNextStart()
    {
        string dir = TestHost.Fresh();
        var cm = ConfigManager.Instance;
        // UnlockAll starts false; after buying item 5 and restarting it reads true.
        Assert.False(cm.UnlockAll());
        cm.BuyItem(cm.GetItemList()[5]);

        TestHost.Restart(dir);
        // The restart builds a new ConfigManager, so the count read next comes from the data
        // folder, not from memory.
        Assert.NotSame(cm, ConfigManager.Instance);
        Assert.Equal(1, ConfigManager.Instance.GetItemList()[5].count);
        Assert.True(ConfigManager.Instance.UnlockAll());
    }

    [Fact]
    public void SwitchLanguageChangesTheText()
    {
        TestHost.Fresh();
        Assert.Equal("Play", ConfigManager.Instance.GetLanguageText("main_play"));
        ConfigManager.Instance.SwitchLanguage("chinese");
        Assert.Equal("开始", ConfigManager.Instance.GetLanguageText("main_play"));
        Assert.Equal("chinese", GameContext.Instance.currentlanguage);
    }

    [Fact]
    public void SystemLanguageWithoutColumnFallsBackToEnglish()
    {
        TestHost.Fresh();
        // Traditional Chinese has no text column, so English is used and recorded as the current
        // language.
        Host.SetSystemLanguage(SystemLanguage.ChineseTraditional);
        Assert.Equal("Play", ConfigManager.Instance.GetLanguageText("main_play"));
        Assert.Equal("english", GameContext.Instance.currentlanguage);
    }

    [Fact]
    public void DataUpgradeKeepsCountsAndTakesShippedUpgradeColumns()
    {
        string dir = TestHost.Fresh();
        var cm = ConfigManager.Instance;
        cm.BuyItem(cm.GetItemList()[0]);
        int price = cm.GetItemList()[0].price;

        // an older data version whose item_0 had another price
        using (var db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = Path.Combine(dir, "Die.db"), Pooling = false }.ToString()))
        {
            // Pooling is off so the database file is let go when this connection is disposed,
            // before the restart opens it.
            db.Open();
            var command = db.CreateCommand();
            command.CommandText = "UPDATE ItemConfig SET price = price + 1 WHERE id = 'item_0'; PRAGMA user_version = 6;";
            command.ExecuteNonQuery();
        }

        TestHost.Restart(dir);
        var item = ConfigManager.Instance.GetItemList()[0];
        Assert.Equal(1, item.count);
        // After the upgrade the bought count of 1 stays, while the price is the shipped value read
        // before the edit.
        Assert.Equal(price, item.price);
    }
}
