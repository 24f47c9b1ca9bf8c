/*
 * Loads minigame prefabs by name from Resources and keeps the latest instance for each game kind.
 * The name/level and config-id overloads resolve a GameConfig through ConfigManager and then call
 * GetGame(config). Instance creates a host GameObject when none exists. Awake keeps the first
 * instance, destroys duplicates and keeps the pool across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePool : MonoBehaviour {
    private static GamePool instance;
    public static GamePool Instance
    {
        get
        {
            if (instance == null)
                instance = new GameObject("_GamePool").AddComponent<GamePool>();
            return instance;
        }
    }

    private Dictionary<int, AbsDieGame> pool;
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        pool = new Dictionary<int, AbsDieGame>();
    }

    public AbsDieGame GetGame(string name, int level)
    {
        return GetGame(ConfigManager.Instance.GetGameConfig(name,level));
    }

    public AbsDieGame GetGame(int gameConfigId)
    {
        return GetGame(ConfigManager.Instance.GetGameConfig(gameConfigId));
    }

    public AbsDieGame GetGame(zenveLix.Excel.GameConfig config)
    {
        AbsDieGame res = null;

        string gameName = ConfigManager.Instance.GetGameInfo(config.kind).name;
        // An existing instance of the same kind is destroyed, not reused, so every call builds a
        // fresh instance.
        if (pool.ContainsKey(config.kind))
        {
            res = pool[config.kind];
            if (res != null)
                Destroy(res.gameObject);
            Debug.Log("Get game from pool : " + gameName);
        }

        // A prefab named with a leading underscore is tried first, and the plain name is loaded
        // only if that fails.
        GameObject newGameObject = Resources.Load<GameObject>("Games/_" + gameName);

        if (!newGameObject)
        {
            newGameObject = Resources.Load<GameObject>("Games/" + gameName);
            Debug.Log("No game : " + gameName + " prefab, load old instead");
        }

        Debug.Log("Load game " +  gameName);
        if (newGameObject)
        {
            newGameObject = Instantiate(newGameObject);
            res = newGameObject.GetComponent<AbsDieGame>();
            // Init runs before SetConfig, and the new instance replaces the pool entry for its
            // kind.
            res.Init();
            pool[config.kind] = res;
        }else
        {
            Debug.LogError("No game prefab at  Games/" + gameName);
        }

        if (res)
        {
            res.SetConfig(config);
        }
        return res;
    }

}
