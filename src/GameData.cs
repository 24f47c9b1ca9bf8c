/*
 * Holds game-wide static settings (24 games, at most 99 tools, hardest level 4) and login flags,
 * plus a lazily created GameData singleton that has no instance state of its own.
 */
using UnityEngine;
using zenveLix.Excel;

//游戏内的数据
public class GameData
{
    private static GameData instance = null;

    private static bool isDailyFirstLogin = true;

	//游戏游戏数量
	public static int totoalGames = 24;
	//工具上限
	public static int maxToolCount = 99;
    //游戏最高难度
    public static int maxHardLevel = 4;

    public static bool isFirstLogin;

    public static GameData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameData();
            }
            return instance;
        }
    }
}
