/*
 * Names mini-game types with shared read-only Game_Type instances that carry a string Name. It
 * also keeps one static int-keyed dictionary of game prefabs, shared by every caller for the
 * program's whole run.
 */
using System.Collections.Generic;
using UnityEngine;

/*
    保存游戏类型，方便调用，不分难度和剧情

*/
//游戏类型

public class Game_Type
{
    public string Name;

    public Game_Type()
    {
    }

    public Game_Type(string _Name)
    {
        this.Name = _Name;
    }

    public static Dictionary<int, GameObject> GamePrefab = new Dictionary<int, GameObject>();

    public static readonly Game_Type CodedLock = new Game_Type("CodedLock");
    public static readonly Game_Type ConnectWire = new Game_Type("ConnectWire");
    public static readonly Game_Type HitFish = new Game_Type("HitFish ");
    public static readonly Game_Type WC = new Game_Type("WC");
}
