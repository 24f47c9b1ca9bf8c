/*
 * Holds the game's settings and progress as string-keyed values in two stores: PlayerPrefs for
 * values that persist between sessions, and per-type in-memory dictionaries for values that last
 * only while this instance lives. Writes go through SetKvPref or SetKv, which store the value
 * first and then notify the typed, object and key-only listeners registered for that key. The
 * constructor writes PlayerPrefs defaults for keys that are not yet present and then resets the
 * in-memory keys, and the typed properties near the end wrap each key with the same defaults.
 * GetMethodInfo, GetMethodName and GetValue work out which store and type hold a key by probing,
 * and cache that answer per key. A separate registry maps keys to delegates that Ask can call.
 */
using UnityEngine;
using zenveLix.Cs;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;

/// <summary>
/// Persisted values live in PlayerPrefs, which all code in the process shares. The in-memory
/// values, listener lists and lookup caches live in the instance fields below, so only callers that
/// use the same instance see each other's in-memory writes and listeners.
/// </summary>
public class GameContext : Singleton<GameContext>
{
    #region Kv Pref Keys

    public const string COIN = "coin";

    public const string DAY = "day";
    public const string MOREGAMEPRESSED = "moregamepressed";

    public const string LAST_LOG_TIME = "last_log_time";

    /// <summary>
    /// These three keys go through SetKv/GetKv rather than PlayerPrefs, so their values are lost
    /// when the instance is gone; ClearMems sets them back to 5, false and false.
    /// </summary>
    public const string LIVES = "lives";
    public const string UNLIMITEDLIVES = "unlimitedLives";
    public const string DOUBLESCORE = "doubleScore";

    public const int maxlivesin10minus = 5;
    public const int livesrefreshgap = 10;

    public const string REFRESHLIVESTIME = "refreshLivesTime";
    public const string UNLIMITLIVEITEMACTIVETIME = "unlimitLiveItemActiveTime";
    public const string UNLIMITLIVESFOREVER = "unlimitLivesForever";
    public const string REPLAYALLLEVEL = "ReplayAllLevel";

    public const string SOUNDON = "SoundOn";

    public const string TOPHIGHSCORE = "topHighScore";

    // 最大金币数
    public const int maxcoincnt = 9999;
    public const int unlocklevelscores = 30000;
    public const int totolgames = 24;
    public const int maxtoolcnt = 99;
    public const int maxhardlevel = 4;
    public const int maxtoolwithnumbercnt = 4;
    public const int maxhotsaildays = 3;//打折促销的天数
    public const int maxhotsaletime = 86400;//打折促销的时间长，以秒为单位
    public const int maxachievementcnt = 64;//最多成就数量

    public const int resumeoncetime = 600;//第一次恢复电池电量的间隔时间
    public const int minoncetime = 1800; //恢复电池电量的时间间隔
    public const int maxcontinuefailedtime = 2; // 用户一次上线可以继续游戏的最大次数

    public const float eps = 0.001f;

    #endregion

    /// <summary>
    /// Maps a key of any type, boxed as an object, to a Func&lt;TInput, TResult&gt; or
    /// Func&lt;TResult&gt;; Ask must later use the same type arguments to get the delegate back.
    /// </summary>
    protected Hashtable anwserFuncs = new Hashtable();

    /// <summary>
    /// Maps a Type to the Dictionary&lt;string, T&gt; for that type, so the same key string can
    /// hold separate values in the int, float, bool and string stores.
    /// </summary>
    protected Hashtable kvDictTable = new Hashtable();
    /// <summary>
    /// Maps a key string to one List&lt;Action&lt;string, T, T, object[]&gt;&gt;. The table is
    /// keyed by string only, so a key holds listeners for one T at a time.
    /// </summary>
    protected Hashtable kvListeners = new Hashtable();

    /// <summary>
    /// Listeners that receive old and new values boxed as object; SetKv and SetKvPref notify them
    /// after the typed listeners, whatever T is.
    /// </summary>
    protected Dictionary<string, List<Action<string, object, object, object[]>>> objListeners =
        new Dictionary<string, List<Action<string, object, object, object[]>>>();

    /// <summary>
    /// Listeners that receive only the key and the messages; they run last on every write.
    /// </summary>
    protected Dictionary<string, List<Action<string, object[]>>> keyListeners = new Dictionary<string, List<Action<string, object[]>>>();

    /// <summary>
    /// Per-key caches for GetMethodName, GetMethodInfo and GetValue. An entry is never removed, so
    /// once a key is resolved, later calls return the same answer even if the key's value later
    /// moves to another store or type.
    /// </summary>
    protected Dictionary<string, string> methodNameDict = new Dictionary<string, string>();
    protected Dictionary<string, MethodInfo> methodInfoDict = new Dictionary<string, MethodInfo>();

    protected Dictionary<string, Func<string, IComparable>> methodDict = new Dictionary<string, Func<string, IComparable>>();

    public const string DRAWLENTH = "DrawLenth";
    public const string SEGMENTEPS = "segmentEPS";

    public const string ISRATE = "isRate";
    public const string ISADFREE = "isAdFree";
    public const string EGLASTRESUMETIME = "egLastResumeTime";
    public const string EGCURTAKETIME = "egCurTakeTime";
    public const string EGMINTAKETIME = "egMinTakeTime";
    public const string EGLASTRESUMETIME_DATATIME = "egLastResumeTime_dataTime";
    public const string EGLASTRESUMETIME_BESTTIME = "egLastResumeTime_bestTime";
    public const string EGCUR = "egCur";
    public const string COINCOUNT = "coinCount";
    public const string MAXENERGY = "maxEnergy";
    public const string ISTOUCHEDMOREGAME = "isTouchedMoreGame";
    public const string LASTLOGINTIME = "lastLoginTime";
    public const string ISGOTDALYGIFTTIME = "isGotDalyGiftTime";
    public const string CONTINUELOGINDAYS = "continueLoginDays";
    public const string ENDLESSLOGINDAYS = "endlessLoginDays";
    public const string HOTSALELASTTIME = "hotSaleLastTime";
    public const string ISUSEDTOOL0 = "isUsedTool0";
    public const string ISUSEDTOOL1 = "isUsedTool1";
    public const string ISUSEDTOOL2 = "isUsedTool2";
    public const string CURUNLOCKLEVEL = "curUnlockLevel";
    public const string UNLOCKCOINLEVELNUM = "unlockCoinLevelNum";
    public const string COMPLETEDCNT = "completedCnt";
    public const string LANGUAGECHANGED = "languagechanged";
    public const string NOTIFICATIONON = "notificationon";
    public const string CURRENTLANGUAGE = "currentLanguage";
    public const string WINCOUNT = "wincount";
    public const string DIECOUNT = "diecount";
    public const string TASKOPEN = "taskopen";
    public const string LIFTBUTTONWIN = "liftbuttonwin";
    public const string WCWIN = "wcwin";
    public const string SCAREWIN = "scarewin";
    public const string DROPLIGHTWIN = "droplightwin";
    public const string LIGHTNINGWIN = "lightningwin";
    public const string FISHINGWIN = "fishingwin";
    public const string BLOCKHOLEWIN = "blockholewin";
    public const string PARACHUTEWIN = "parachutewin";
    public const string CODEDLOCKWIN = "codedlockwin";
    public const string WATERWIN = "waterwin";
    public const string WIRELINEWIN = "wirelinewin";
    public const string ICESKATINGWIN = "iceskatingwin";
    public const string NEXTUNLOCK0 = "nextunlock0";
    public const string NEXTUNLOCK1 = "nextunlock1";
    public const string ISLAND2LOCKED = "IsLand2Locked";


    #region constructor/destructor


    public GameContext()
    {
        // HasKey keeps values saved in an earlier session, so only absent keys get a default.
        // These defaults match the ones the properties below pass to GetKvPref. No listener can be
        // registered on a fresh instance yet, so these writes notify no one; they only create
        // empty listener lists for each key.
        if (!ContainsKvPref(COIN)) SetKvPref<int>(COIN, 120);

        if (!ContainsKvPref(DAY)) SetKvPref<int>(DAY, 1);

        if (!ContainsKvPref(MOREGAMEPRESSED)) SetKvPref<bool>(MOREGAMEPRESSED, false);

        if (!ContainsKvPref(LAST_LOG_TIME)) SetKvPref<string>(LAST_LOG_TIME, "A");

        if (!ContainsKvPref(REFRESHLIVESTIME)) { SetKvPref<string>(REFRESHLIVESTIME, "0.0"); }
        if (!ContainsKvPref(UNLIMITLIVEITEMACTIVETIME)) { SetKvPref<string>(UNLIMITLIVEITEMACTIVETIME, "0.0"); }
        if (!ContainsKvPref(UNLIMITLIVESFOREVER)) { SetKvPref<bool>(UNLIMITLIVESFOREVER, false); }
        if (!ContainsKvPref(REPLAYALLLEVEL)) { SetKvPref<bool>(REPLAYALLLEVEL, false); }
        if (!ContainsKvPref(SOUNDON)) { SetKvPref<bool>(SOUNDON, true); }
        if (!ContainsKvPref(TOPHIGHSCORE)) { SetKvPref<int>(TOPHIGHSCORE, 0); }
        // The int literal converts to float, so the PlayerPrefs entry is stored with SetFloat and
        // must be read back as float.
        if (!ContainsKvPref(DRAWLENTH)) { SetKvPref<float>(DRAWLENTH, 120); }
        if (!ContainsKvPref(SEGMENTEPS)) { SetKvPref<float>(SEGMENTEPS, 1); }
        if (!ContainsKvPref(ISRATE)) { SetKvPref<bool>(ISRATE, false); }
        if (!ContainsKvPref(ISADFREE)) { SetKvPref<bool>(ISADFREE, false); }

        if (!ContainsKvPref(EGLASTRESUMETIME)) { SetKvPref<string>(EGLASTRESUMETIME, "0.0"); }
        if (!ContainsKvPref(EGCURTAKETIME)) { SetKvPref<float>(EGCURTAKETIME, 0); }
        if (!ContainsKvPref(EGMINTAKETIME)) { SetKvPref<float>(EGMINTAKETIME, 0); }
        if (!ContainsKvPref(EGLASTRESUMETIME_DATATIME)) { SetKvPref<string>(EGLASTRESUMETIME_DATATIME, "0.0"); }
        if (!ContainsKvPref(EGLASTRESUMETIME_BESTTIME)) { SetKvPref<string>(EGLASTRESUMETIME_BESTTIME, "0.0"); }
        if (!ContainsKvPref(EGCUR)) { SetKvPref<int>(EGCUR, 5); }
        if (!ContainsKvPref(COINCOUNT)) { SetKvPref<int>(COINCOUNT, 20); }
        if (!ContainsKvPref(MAXENERGY)) { SetKvPref<int>(MAXENERGY, 5); }
        if (!ContainsKvPref(ISTOUCHEDMOREGAME)) { SetKvPref<bool>(ISTOUCHEDMOREGAME, false); }

        if (!ContainsKvPref(LASTLOGINTIME)) { SetKvPref<string>(LASTLOGINTIME, "0.0"); }
        if (!ContainsKvPref(ISGOTDALYGIFTTIME)) { SetKvPref<bool>(ISGOTDALYGIFTTIME, false); }
        if (!ContainsKvPref(CONTINUELOGINDAYS)) { SetKvPref<int>(CONTINUELOGINDAYS, 0); }
        if (!ContainsKvPref(ENDLESSLOGINDAYS)) { SetKvPref<int>(ENDLESSLOGINDAYS, 0); }
        if (!ContainsKvPref(HOTSALELASTTIME)) { SetKvPref<float>(HOTSALELASTTIME, 0); }
        if (!ContainsKvPref(ISUSEDTOOL0)) { SetKvPref<bool>(ISUSEDTOOL0, false); }
        if (!ContainsKvPref(ISUSEDTOOL1)) { SetKvPref<bool>(ISUSEDTOOL1, false); }
        if (!ContainsKvPref(ISUSEDTOOL2)) { SetKvPref<bool>(ISUSEDTOOL2, false); }
        if (!ContainsKvPref(CURUNLOCKLEVEL)) { SetKvPref<int>(CURUNLOCKLEVEL, 0); }
        if (!ContainsKvPref(UNLOCKCOINLEVELNUM)) { SetKvPref<int>(UNLOCKCOINLEVELNUM, 0); }
        if (!ContainsKvPref(COMPLETEDCNT)) { SetKvPref<int>(COMPLETEDCNT, 0); }

        if (!ContainsKvPref(LANGUAGECHANGED)) { SetKvPref<bool>(LANGUAGECHANGED, false); }

        if (!ContainsKvPref(NOTIFICATIONON)) { SetKvPref<bool>(NOTIFICATIONON, true); }

        if (!ContainsKvPref(CURRENTLANGUAGE)) { SetKvPref<string>(CURRENTLANGUAGE, "english"); }

        if (!ContainsKvPref(WINCOUNT)) { SetKvPref<int>(WINCOUNT, 0); }
        if (!ContainsKvPref(DIECOUNT)) { SetKvPref<int>(DIECOUNT, 0); }
        if (!ContainsKvPref(TASKOPEN)) { SetKvPref<int>(TASKOPEN, 0); }
        if (!ContainsKvPref(LIFTBUTTONWIN)) { SetKvPref<int>(LIFTBUTTONWIN, 0); }
        if (!ContainsKvPref(WCWIN)) { SetKvPref<int>(WCWIN, 0); }
        if (!ContainsKvPref(SCAREWIN)) { SetKvPref<int>(SCAREWIN, 0); }
        if (!ContainsKvPref(DROPLIGHTWIN)) { SetKvPref<int>(DROPLIGHTWIN, 0); }
        if (!ContainsKvPref(LIGHTNINGWIN)) { SetKvPref<int>(LIGHTNINGWIN, 0); }
        if (!ContainsKvPref(FISHINGWIN)) { SetKvPref<int>(FISHINGWIN, 0); }
        if (!ContainsKvPref(BLOCKHOLEWIN)) { SetKvPref<int>(BLOCKHOLEWIN, 0); }
        if (!ContainsKvPref(PARACHUTEWIN)) { SetKvPref<int>(PARACHUTEWIN, 0); }
        if (!ContainsKvPref(CODEDLOCKWIN)) { SetKvPref<int>(CODEDLOCKWIN, 0); }
        if (!ContainsKvPref(WATERWIN)) { SetKvPref<int>(WATERWIN, 0); }
        if (!ContainsKvPref(WIRELINEWIN)) { SetKvPref<int>(WIRELINEWIN, 0); }
        if (!ContainsKvPref(ICESKATINGWIN)) { SetKvPref<int>(ICESKATINGWIN, 0); }
        if (!ContainsKvPref(NEXTUNLOCK0)) { SetKvPref<int>(NEXTUNLOCK0, 6); }
        if (!ContainsKvPref(NEXTUNLOCK1)) { SetKvPref<int>(NEXTUNLOCK1, 6); }
        // A bool is stored through SetInt as 1 here, so a probe in GetMethodInfo finds this key as
        // an int.
        if (!ContainsKvPref(ISLAND2LOCKED)) { SetKvPref<bool>(ISLAND2LOCKED, true); }
        // Runs after the PlayerPrefs seeding, so the in-memory lives and flags start at known
        // values on every new instance.
        ClearMems();
    }

    #endregion

    /// <summary>
    /// Creates the dictionary for T on first request and stores it in kvDictTable, so each later
    /// call for the same T returns that same instance, and writes through it are seen by GetKv and
    /// ContainsKey.
    /// </summary>
    public Dictionary<string, T> GetDict<T>()
    {
        Dictionary<string, T> data = null;

        if (kvDictTable.ContainsKey(typeof(T)))
        {
            data = (Dictionary<string, T>)kvDictTable[typeof(T)];
        }
        else
        {
            data = new Dictionary<string, T>();
            kvDictTable.Add(typeof(T), data);
        }

        return data;
    }

    /// <summary>
    /// The argument only lets the compiler infer T and its value is ignored; for example,
    /// GetDict(5) returns the int dictionary.
    /// </summary>
    public Dictionary<string, T> GetDict<T>(T t) { return GetDict<T>(); }

    /// <summary>
    /// Unlike GetDict&lt;T&gt;, this creates nothing: it returns null until some generic call has
    /// created the dictionary for that type.
    /// </summary>
    public System.Collections.IDictionary GetDict(Type type)
    {
        if (kvDictTable.ContainsKey(type))
        {
            return (System.Collections.IDictionary)kvDictTable[type];
        }

        return null;
    }

    /// <summary>
    /// Checks only the in-memory store of exactly this T, and creates that store if it is missing;
    /// PlayerPrefs is not consulted.
    /// </summary>
    public bool ContainsKey<T>(string key)
    {
        Dictionary<string, T> data = GetDict<T>();

        return data.ContainsKey(key);
    }

    /// <summary>
    /// Returns a getter that a caller can Invoke on this instance. It checks in this order: a
    /// public property with this exact name, then the cache, then the in-memory stores (int, float,
    /// bool, string), then PlayerPrefs probes (int, float, string), and finally falls back to a
    /// bool read from PlayerPrefs.
    /// </summary>
    public MethodInfo GetMethodInfo(string key)
    {
        MethodInfo method = null;

        // GetProperty matches names with case, and this check runs before the cache on every call.
        // "coin" finds the coin property, while "isRate" finds nothing (the property is israte)
        // and goes on to the probes.
        var pp = this.GetType().GetProperty(key);
        if (pp != null)
        {
            method = pp.GetGetMethod();
            return method;
        }

        // Only the results found from here on are cached; a property found above is looked up
        // again on each call.
        if (methodInfoDict.TryGetValue(key, out method))
        {
            return method;
        }

        // GetKv<T>(key) stores its default when the key is missing, so reading a key even once
        // through GetKv makes it match here afterwards.
        if (ContainsKey<int>(key))
        {
            // The array of one string type selects GetKv<T>(string) rather than GetKv<T>(string,
            // T). MakeGenericMethod then closes it over the type that was found.
            var m = GetType().GetMethod("GetKv", new Type[] { typeof(string) });
            method = m.MakeGenericMethod(new Type[] { typeof(int) });

            methodInfoDict[key] = method;
            return method;
        }

        if (ContainsKey<float>(key))
        {
            var m = GetType().GetMethod("GetKv", new Type[] { typeof(string) });
            method = m.MakeGenericMethod(new Type[] { typeof(float) });

            methodInfoDict[key] = method;
            return method;
        }

        if (ContainsKey<bool>(key))
        {
            var m = GetType().GetMethod("GetKv", new Type[] { typeof(string) });
            method = m.MakeGenericMethod(new Type[] { typeof(bool) });

            methodInfoDict[key] = method;
            return method;
        }

        if (ContainsKey<string>(key))
        {
            var m = GetType().GetMethod("GetKv", new Type[] { typeof(string) });
            method = m.MakeGenericMethod(new Type[] { typeof(string) });

            methodInfoDict[key] = method;
            return method;
        }

        // Asking with a sentinel default tells whether PlayerPrefs holds a value. An int entry
        // that equals -1234 is treated as absent. Because bools are saved with SetInt, a stored
        // bool such as isRate = 0 returns 0 here and resolves to GetKvPref<int>.
        var d_int = -1234;
        var v_int = GetKvPref<int>(key, d_int);
        if (v_int != d_int)
        {
            var m = GetType().GetMethod("GetKvPref", new Type[] { typeof(string) });
            method = m.MakeGenericMethod(new Type[] { typeof(int) });

            methodInfoDict[key] = method;
            return method;
        }

        // This test passes only when the stored float is more than 0.1 above the sentinel, so a
        // stored value of about -1234.47 or below is not detected as a float.
        var d_float = -1234.5677f;
        var v_float = GetKvPref<float>(key, d_float);
        if (v_float - d_float > 0.1f)
        {
            var m = GetType().GetMethod("GetKvPref", new Type[] { typeof(string) });
            method = m.MakeGenericMethod(new Type[] { typeof(float) });

            methodInfoDict[key] = method;
            return method;
        }

        // A stored string equal to "justTestKey" is treated as absent.
        var d_string = "justTestKey";
        var v_string = GetKvPref<string>(key, d_string);
        if (v_string != d_string)
        {
            var m = GetType().GetMethod("GetKvPref", new Type[] { typeof(string) });
            method = m.MakeGenericMethod(new Type[] { typeof(string) });

            methodInfoDict[key] = method;
            return method;
        }

        {
            // This is reached only when no probe matched, so an unknown key resolves to a bool
            // getter. It is cached like the others, and GetKvPref<bool> returns false for a key
            // that is missing.
            var m = GetType().GetMethod("GetKvPref", new Type[] { typeof(string) });
            method = m.MakeGenericMethod(new Type[] { typeof(bool) });

            methodInfoDict[key] = method;
            return method;
        }
    }

    /// <summary>
    /// Follows the same order as GetMethodInfo but skips the property check, so "coin" gives
    /// "GetKvPref&lt;int&gt;" instead of a property. It returns a descriptive name only; nothing
    /// here invokes the method.
    /// </summary>
    public string GetMethodName(string key)
    {
        var method = string.Empty;

        // The cache is checked first, so a key whose storage changed after its first lookup keeps
        // its old name.
        if (methodNameDict.TryGetValue(key, out method))
        {
            return method;
        }

        if (ContainsKey<int>(key))
        {
            method = "GetKv<int>";
            methodNameDict[key] = method;
            return method;
        }

        if (ContainsKey<float>(key))
        {
            method = "GetKv<float>";
            methodNameDict[key] = method;
            return method;
        }

        if (ContainsKey<bool>(key))
        {
            method = "GetKv<bool>";
            methodNameDict[key] = method;
            return method;
        }

        if (ContainsKey<string>(key))
        {
            method = "GetKv<string>";
            methodNameDict[key] = method;
            return method;
        }

        // Uses the same sentinels as GetMethodInfo, so the same edge values (int -1234, float at
        // or below about -1234.47, the string "justTestKey") are missed here too.
        var d_int = -1234;
        var v_int = GetKvPref<int>(key, d_int);
        if (v_int != d_int)
        {
            method = "GetKvPref<int>";
            methodNameDict[key] = method;
            return method;
        }

        var d_float = -1234.5677f;
        var v_float = GetKvPref<float>(key, d_float);
        if (v_float - d_float > 0.1f)
        {
            method = "GetKvPref<float>";
            methodNameDict[key] = method;
            return method;
        }

        var d_string = "justTestKey";
        var v_string = GetKvPref<string>(key, d_string);
        if (v_string != d_string)
        {
            method = "GetKvPref<string>";
            methodNameDict[key] = method;
            return method;
        }

        {
            method = "GetKvPref<bool>";
            methodNameDict[key] = method;
            return method;
        }
    }

    /// <summary>
    /// Resolves the key the same way as GetMethodName, then caches a reader delegate instead of a
    /// name. Each later call runs that delegate, so it returns the current value, not the value
    /// seen when the entry was cached.
    /// </summary>
    public IComparable GetValue(string key)
    {
        Func<string, IComparable> meth = null;
        IComparable v = null;

        if (methodDict.TryGetValue(key, out meth))
        {
            v = meth(key);
            return v;
        }

        if (ContainsKey<int>(key))
        {
            // int, float and bool values are boxed to satisfy IComparable; for example, lives = 5
            // comes back as a boxed int 5.
            meth = (k) => GetKv<int>(k);
            methodDict[key] = meth;
            v = meth(key);
            return v;
        }

        if (ContainsKey<float>(key))
        {
            meth = (k) => GetKv<float>(k);
            methodDict[key] = meth;
            v = meth(key);
            return v;
        }

        if (ContainsKey<bool>(key))
        {
            meth = (k) => GetKv<bool>(k);
            methodDict[key] = meth;
            v = meth(key);
            return v;
        }

        if (ContainsKey<string>(key))
        {
            meth = (k) => GetKv<string>(k);
            methodDict[key] = meth;
            v = meth(key);
            return v;
        }

        // When a PlayerPrefs probe matches, the value is read again through the cached delegate
        // rather than by reusing the probe result.
        var d_int = -1234;
        var v_int = GetKvPref<int>(key, d_int);
        if (v_int != d_int)
        {
            meth = (k) => GetKvPref<int>(k);
            methodDict[key] = meth;
            v = meth(key);
            return v;
        }

        var d_float = -1234.5677f;
        var v_float = GetKvPref<float>(key, d_float);
        if (v_float - d_float > 0.1f)
        {
            meth = (k) => GetKvPref<float>(k);
            methodDict[key] = meth;
            v = meth(key);
            return v;
        }

        var d_string = "justTestKey";
        var v_string = GetKvPref<string>(key, d_string);
        if (v_string != d_string)
        {
            meth = (k) => GetKvPref<string>(k);
            methodDict[key] = meth;
            v = meth(key);
            return v;
        }

        {
            // The fallback caches a bool reader, so an unknown key returns false now and on every
            // later call, even after the key is written with another type.
            meth = (k) => GetKvPref<bool>(k);
            methodDict[key] = meth;
            v = meth(key);
            return v;
        }
    }

    #region kv操作

    /// <summary>
    /// Stores the value and then notifies listeners in three groups: typed, object, then key-only.
    /// The value is already stored when listeners run, so a listener that calls GetKv sees the new
    /// value.
    /// </summary>
    public void SetKv<T>(string key, T value, params object[] messages)
    {
        // When the key is new, listeners receive default(T) as the old value; for example, 0 for
        // an int key.
        T oldValue = default(T);

        Dictionary<string, T> data = GetDict<T>();

        if (data.ContainsKey(key))
        {
            oldValue = data[key];
        }

        data[key] = value;

        var kvListeners = GetListeners<T>(key);
        // The loops run from the last index down, so a listener that removes itself during the
        // call does not cause the listeners before it to be skipped.
        for (int i = kvListeners.Count - 1; i >= 0; --i)
        {
            kvListeners[i](key, oldValue, value, messages);
        }

        var objListeners = GetObjListeners(key);
        for (int i = objListeners.Count - 1; i >= 0; --i)
        {
            objListeners[i](key, oldValue, value, messages);
        } // for

        var keyListeners = GetKeyListeners(key);
        for (int i = keyListeners.Count - 1; i >= 0; --i)
        {
            // An exception from a key-only listener is swallowed and the next one still runs. An
            // exception from a typed or object listener above ends the method, and the remaining
            // listeners are not called.
            try
            {
                keyListeners[i](key, messages);
            }
            catch (System.Exception)
            {
            }
        } // for
    } // SetKv

    /// <summary>
    /// A read-modify-write. With lives at 5 and editFunc v =&gt; v - 1, the new value is 4 and
    /// listeners receive (5, 4).
    /// </summary>
    public void SetKv<T>(string key, Func<T, T> editFunc, params object[] messages)
    {
        // When the key is missing, GetKv stores default(T) first, so editFunc receives default(T).
        var oldValue = GetKv<T>(key);

        var newValue = editFunc(oldValue);

        SetKv<T>(key, newValue, messages);
    } // SetKv

    public T GetKv<T>(string key) { return GetKv<T>(key, default(T)); }

    /// <summary>
    /// On a miss, the default is both returned and stored without notifying listeners. For example,
    /// the first read of lives after the dictionary was emptied stores 5.
    /// </summary>
    public T GetKv<T>(string key, T defValue)
    {
        T value = defValue;

        Dictionary<string, T> data = GetDict<T>();

        if (data.ContainsKey(key))
        {
            value = data[key];
        }
        else
        {
            data[key] = value;
        }

        return value;
    } // GetKv

    #endregion

    #region kv Pref操作

    public bool ContainsKvPref(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    /// <summary>
    /// Reads the old value first, so listeners receive the stored old value, or the PlayerPrefs
    /// default for the type when the key is absent (0, 0f, an empty string or false).
    /// </summary>
    public void SetKvPref<T>(string key, T value, params object[] messages)
    {
        var oldValue = GetKvPref<T>(key);

        // Only string, int, float and bool are written. For any other T nothing is stored, but
        // listeners are still notified.
        switch (System.Type.GetTypeCode(typeof(T)))
        {
            case System.TypeCode.String:
                // A null string has no ToString, so it throws here before anything is written or
                // any listener runs.
                PlayerPrefs.SetString(key, value.ToString());
                break;
            case System.TypeCode.Int32:
                PlayerPrefs.SetInt(key, (int)System.Convert.ChangeType(value, typeof(int)));
                break;
            case System.TypeCode.Single:
                PlayerPrefs.SetFloat(key, (float)System.Convert.ChangeType(value, typeof(float)));
                break;
            case System.TypeCode.Boolean:
                // A bool is stored as int 1 or 0, so it shares the int entry type in PlayerPrefs,
                // and GetKvPref<bool> depends on this encoding.
                PlayerPrefs.SetInt(key, ((bool)System.Convert.ChangeType(value, typeof(bool))) ? 1 : 0);
                break;
        }

        var kvListeners = GetListeners<T>(key);
        for (int i = kvListeners.Count - 1; i >= 0; --i)
        {
            kvListeners[i](key, oldValue, value, messages);
        }

        var objListeners = GetObjListeners(key);
        for (int i = objListeners.Count - 1; i >= 0; --i)
        {
            objListeners[i](key, oldValue, value, messages);
        } // for

        var keyListeners = GetKeyListeners(key);
        for (int i = keyListeners.Count - 1; i >= 0; --i)
        {
            // Unlike SetKv, an exception from a key-only listener is not caught here; it ends the
            // notification loop.
            keyListeners[i](key, messages);
        } // for
    } // SetKvPref

    public void SetKvPref<T>(string key, Func<T, T> editFunc)
    {
        var oldValue = GetKvPref<T>(key);

        var newValue = editFunc(oldValue);

        // No messages are passed, so every listener receives an empty messages array.
        SetKvPref<T>(key, newValue);
    } // SetKvPref

    /// <summary>
    /// A missing key gives the PlayerPrefs default for its type: 0, 0f or an empty string. A bool
    /// reads as true only for a stored int of exactly 1, so a stored 2 reads as false. Any other T
    /// returns default(T).
    /// </summary>
    public T GetKvPref<T>(string key)
    {
        T value = default(T);

        switch (Type.GetTypeCode(typeof(T)))
        {
            case TypeCode.String:
                value = (T)Convert.ChangeType(PlayerPrefs.GetString(key), typeof(T));
                break;
            case TypeCode.Int32:
                value = (T)Convert.ChangeType(PlayerPrefs.GetInt(key), typeof(T));
                break;
            case TypeCode.Single:
                value = (T)Convert.ChangeType(PlayerPrefs.GetFloat(key), typeof(T));
                break;
            case TypeCode.Boolean:
                value = (T)Convert.ChangeType(PlayerPrefs.GetInt(key) == 1, typeof(T));
                break;
        }

        return value;
    }

    /// <summary>
    /// The default is handed to PlayerPrefs in that type's encoding, so it is returned only when
    /// the key is absent. An existing value wins even if it equals the type's zero value.
    /// </summary>
    public T GetKvPref<T>(string key, T defValue)
    {
        T value = default(T);

        switch (Type.GetTypeCode(typeof(T)))
        {
            case TypeCode.String:
                // A null default for a string throws here, because ToString is called on it even
                // when the key exists.
                value = (T)Convert.ChangeType(PlayerPrefs.GetString(key, defValue.ToString()), typeof(T));
                break;
            case TypeCode.Int32:
                value = (T)Convert.ChangeType(PlayerPrefs.GetInt(key, (int)System.Convert.ChangeType(defValue, typeof(int))), typeof(T));
                break;
            case TypeCode.Single:
                value = (T)Convert.ChangeType(PlayerPrefs.GetFloat(key, (float)System.Convert.ChangeType(defValue, typeof(float))), typeof(T));
                break;
            case TypeCode.Boolean:
                // A bool default is encoded as 1 or 0 before the lookup, and the result is true
                // only when the stored int is 1.
                value = (T)Convert.ChangeType(PlayerPrefs.GetInt(key, (bool)System.Convert.ChangeType(defValue, typeof(bool)) ? 1 : 0), typeof(T));
                break;
        }

        return value;
    }

    #endregion

    #region kv监听

    /// <summary>
    /// The list must be registered with the same T the writer uses. SetKvPref&lt;int&gt;(COIN, ...)
    /// notifies only listeners registered as int for "coin".
    /// </summary>
    public void RegisterKvListener<T>(string key, System.Action<string, T, T, object[]> listener)
    {
        List<Action<string, T, T, object[]>> list = GetListeners<T>(key);

        // Delegate equality blocks a second copy of the same target and method, so a listener runs
        // once per write however often it is registered.
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    /// <summary>
    /// At most one copy can be in the list, so a single Remove takes the listener out completely.
    /// </summary>
    public void UnregisterKvListener<T>(string key, System.Action<string, T, T, object[]> listener)
    {
        List<Action<string, T, T, object[]>> list = GetListeners<T>(key);

        if (list.Contains(listener))
        {
            list.Remove(listener);
        }
    }

    /// <summary>
    /// Creates and stores an empty list on first use, so each write creates an entry for its key
    /// even when no one listens.
    /// </summary>
    public List<Action<string, T, T, object[]>> GetListeners<T>(string key)
    {
        List<Action<string, T, T, object[]>> list = null;

        if (kvListeners.ContainsKey(key))
        {
            // When the key holds a list for another T, the cast gives null and the check below
            // puts a new, empty list in its place. Listeners stored under the other T are then no
            // longer reachable.
            list = kvListeners[key] as List<Action<string, T, T, object[]>>;
        }
        else
        {
            list = new List<Action<string, T, T, object[]>>();
            kvListeners[key] = list;
        }

        if (list == null)
        {
            list = new List<Action<string, T, T, object[]>>();
            kvListeners[key] = list;
        }

        return list;
    }

    #endregion

    #region object监听

    /// <summary>
    /// Object listeners run for writes of any T. They receive old and new values boxed, for example
    /// a boxed 120 and a boxed 130 for a coin write.
    /// </summary>
    public void RegisterObjListener(string key, Action<string, object, object, object[]> listener)
    {
        List<Action<string, object, object, object[]>> list = GetObjListeners(key);

        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    public void UnregisterObjListener(string key, Action<string, object, object, object[]> listener)
    {
        List<Action<string, object, object, object[]>> list = GetObjListeners(key);

        if (list.Contains(listener))
        {
            list.Remove(listener);
        }
    }

    /// <summary>
    /// Creates an empty list on first request, so register, unregister and write calls can add to
    /// it or loop over it without a null check.
    /// </summary>
    public List<Action<string, object, object, object[]>> GetObjListeners(string key)
    {
        List<Action<string, object, object, object[]>> list = null;

        if (objListeners.ContainsKey(key))
        {
            list = objListeners[key] as List<Action<string, object, object, object[]>>;
        }
        else
        {
            list = new List<Action<string, object, object, object[]>>();
            objListeners[key] = list;
        }

        if (list == null)
        {
            list = new List<Action<string, object, object, object[]>>();
            objListeners[key] = list;
        }

        return list;
    }

    #endregion

    #region key监听

    /// <summary>
    /// Key-only listeners learn that a key changed but receive no values; they must read the value
    /// again with GetKv or GetKvPref.
    /// </summary>
    public void RegisterKeyListener(string key, Action<string, object[]> listener)
    {
        List<Action<string, object[]>> list = GetKeyListeners(key);

        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    public void UnregisterKeyListener(string key, Action<string, object[]> listener)
    {
        List<Action<string, object[]>> list = GetKeyListeners(key);

        if (list.Contains(listener))
        {
            list.Remove(listener);
        }
    }

    /// <summary>
    /// Creates an empty list on first request, like GetObjListeners.
    /// </summary>
    public List<Action<string, object[]>> GetKeyListeners(string key)
    {
        List<Action<string, object[]>> list = null;

        if (keyListeners.ContainsKey(key))
        {
            list = keyListeners[key] as List<Action<string, object[]>>;
        }
        else
        {
            list = new List<Action<string, object[]>>();
            keyListeners[key] = list;
        }

        return list;
    }

    #endregion

    #region anwser

    /// <summary>
    /// The first registration for a key wins and later ones are ignored. RemoveAnwser must be
    /// called first to replace a delegate.
    /// </summary>
    public void AddAnwser<TKey, TInput, TResult>(TKey key, Func<TInput, TResult> anwserFunc)
    {
        if (!anwserFuncs.ContainsKey(key))
            anwserFuncs[key] = anwserFunc;
    }

    /// <summary>
    /// Fixes TKey as int, so AddAnwser(3, f) and Ask(3, x) use the same boxed int key.
    /// </summary>
    public void AddAnwser<TInput, TResult>(int key, Func<TInput, TResult> anwserFunc)
    {
        AddAnwser<int, TInput, TResult>(key, anwserFunc);
    }

    /// <summary>
    /// Stores a delegate that takes no input. It shares anwserFuncs with the overload above, so the
    /// same key cannot hold both kinds at once.
    /// </summary>
    public void AddAnwser<TKey, TResult>(TKey key, Func<TResult> anwserFunc)
    {
        if (!anwserFuncs.ContainsKey(key))
            anwserFuncs[key] = anwserFunc;
    }

    public void AddAnwser<TResult>(int key, Func<TResult> anwserFunc)
    {
        AddAnwser<int, TResult>(key, anwserFunc);
    }

    /// <summary>
    /// Removing a missing key does nothing.
    /// </summary>
    public void RemoveAnwser<TKey>(TKey key)
    {
        anwserFuncs.Remove(key);
    }

    public void RemoveAnwser(int key)
    {
        RemoveAnwser<int>(key);
    }

    /// <summary>
    /// Callers must use the same TInput and TResult that were registered. The stored delegate is
    /// cast back with as, and a delegate of another shape gives null.
    /// </summary>
    public TResult Ask<TKey, TInput, TResult>(TKey key, TInput input)
    {
        TResult result = default(TResult);

        // The Hashtable indexer returns null for a missing key, so an unregistered key returns
        // default(TResult) without throwing.
        if (anwserFuncs[key] != null)
        {
            Func<TInput, TResult> anwserFunc = anwserFuncs[key] as Func<TInput, TResult>;

            result = anwserFunc(input);
        }

        return result;
    }

    public TResult Ask<TInput, TResult>(int key, TInput input)
    {
        return Ask<int, TInput, TResult>(key, input);
    }

    /// <summary>
    /// Same lookup as above for delegates that take no input; it also returns default(TResult) for
    /// an unregistered key.
    /// </summary>
    public TResult Ask<TKey, TResult>(TKey key)
    {
        TResult result = default(TResult);

        if (anwserFuncs[key] != null)
        {
            Func<TResult> anwserFunc = anwserFuncs[key] as Func<TResult>;
            result = anwserFunc();
        }

        return result;
    }

    public TResult Ask<TResult>(int key)
    {
        return Ask<int, TResult>(key);
    }

    #endregion

    #region Kv属性

    /// <summary>
    /// Each property reads and writes one key. The getter defaults match the constructor's seeds,
    /// and each setter goes through SetKvPref, so an assignment such as coin = 130 writes
    /// PlayerPrefs and notifies that key's listeners with (120, 130).
    /// </summary>
    public int coin { get { return GetKvPref<int>(COIN, 120); } set { SetKvPref<int>(COIN, value); } }

    public int day { get { return GetKvPref<int>(DAY, 1); } set { SetKvPref<int>(DAY, value); } }
    public bool moregamepressed { get { return GetKvPref<bool>(MOREGAMEPRESSED, false); } set { SetKvPref<bool>(MOREGAMEPRESSED, value); } }

    public string last_log_time { get { return GetKvPref<string>(LAST_LOG_TIME, "A"); } set { SetKvPref<string>(LAST_LOG_TIME, value); } }

    /// <summary>
    /// These three properties use the in-memory store. Reading lives before any write stores and
    /// returns 5, and writing it notifies SetKv listeners.
    /// </summary>
    public int lives { get { return GetKv<int>(LIVES, 5); } set { SetKv<int>(LIVES, value); } }

    public bool unlimitedlives { get { return GetKv<bool>(UNLIMITEDLIVES, false); } set { SetKv<bool>(UNLIMITEDLIVES, value); } }

    public bool doublescore { get { return GetKv<bool>(DOUBLESCORE, false); } set { SetKv<bool>(DOUBLESCORE, value); } }

    public string refreshlivestime { get { return GetKvPref<string>(REFRESHLIVESTIME, "0.0"); } set { SetKvPref<string>(REFRESHLIVESTIME, value); } }

    public string unlimitliveitemactivetime { get { return GetKvPref<string>(UNLIMITLIVEITEMACTIVETIME, "0.0"); } set { SetKvPref<string>(UNLIMITLIVEITEMACTIVETIME, value); } }

    public bool unlimitlivesforever { get { return GetKvPref<bool>(UNLIMITLIVESFOREVER, false); } set { SetKvPref<bool>(UNLIMITLIVESFOREVER, value); } }

    public bool replayalllevel { get { return GetKvPref<bool>(REPLAYALLLEVEL, false); } set { SetKvPref<bool>(REPLAYALLLEVEL, value); } }

    public bool soundon { get { return GetKvPref<bool>(SOUNDON, true); } set { SetKvPref<bool>(SOUNDON, value); } }

    public int tophighscore { get { return GetKvPref<int>(TOPHIGHSCORE, 0); } set { SetKvPref<int>(TOPHIGHSCORE, value); } }

    /// <summary>
    /// Stored as float, so readers must use GetKvPref&lt;float&gt;; an int read of this key would
    /// not return the float value.
    /// </summary>
    public float drawlenth { get { return GetKvPref<float>(DRAWLENTH, 120); } set { SetKvPref<float>(DRAWLENTH, value); } }

    public float segmenteps { get { return GetKvPref<float>(SEGMENTEPS, 1); } set { SetKvPref<float>(SEGMENTEPS, value); } }

    public bool israte { get { return GetKvPref<bool>(ISRATE, false); } set { SetKvPref<bool>(ISRATE, value); } }

    public bool isadfree { get { return GetKvPref<bool>(ISADFREE, false); } set { SetKvPref<bool>(ISADFREE, value); } }

    public string eglastresumetime { get { return GetKvPref<string>(EGLASTRESUMETIME, "0.0"); } set { SetKvPref<string>(EGLASTRESUMETIME, value); } }
    public float egcurtaketime { get { return GetKvPref<float>(EGCURTAKETIME, 0); } set { SetKvPref<float>(EGCURTAKETIME, value); } }
    public float egmintaketime { get { return GetKvPref<float>(EGMINTAKETIME, 0); } set { SetKvPref<float>(EGMINTAKETIME, value); } }
    public string eglastresumetime_datatime { get { return GetKvPref<string>(EGLASTRESUMETIME_DATATIME, "0.0"); } set { SetKvPref<string>(EGLASTRESUMETIME_DATATIME, value); } }
    public string eglastresumetime_besttime { get { return GetKvPref<string>(EGLASTRESUMETIME_BESTTIME, "0.0"); } set { SetKvPref<string>(EGLASTRESUMETIME_BESTTIME, value); } }
    public int egcur { get { return GetKvPref<int>(EGCUR, 5); } set { SetKvPref<int>(EGCUR, value); } }
    public int coincount { get { return GetKvPref<int>(COINCOUNT, 20); } set { SetKvPref<int>(COINCOUNT, value); } }
    public int maxenergy { get { return GetKvPref<int>(MAXENERGY, 5); } set { SetKvPref<int>(MAXENERGY, value); } }
    public bool istouchedmoregame { get { return GetKvPref<bool>(ISTOUCHEDMOREGAME, false); } set { SetKvPref<bool>(ISTOUCHEDMOREGAME, value); } }

    public string lastlogintime { get { return GetKvPref<string>(LASTLOGINTIME, "0.0"); } set { SetKvPref<string>(LASTLOGINTIME, value); } }
    public bool isgotdalygifttime { get { return GetKvPref<bool>(ISGOTDALYGIFTTIME, false); } set { SetKvPref<bool>(ISGOTDALYGIFTTIME, value); } }
    public int continuelogindays { get { return GetKvPref<int>(CONTINUELOGINDAYS, 0); } set { SetKvPref<int>(CONTINUELOGINDAYS, value); } }

    public int endlesslogindays { get { return GetKvPref<int>(ENDLESSLOGINDAYS, 0); } set { SetKvPref<int>(ENDLESSLOGINDAYS, value); } }
    public float hotsalelasttime { get { return GetKvPref<float>(HOTSALELASTTIME, 0); } set { SetKvPref<float>(HOTSALELASTTIME, value); } }


    public bool isusedtool0 { get { return GetKvPref<bool>(ISUSEDTOOL0, false); } set { SetKvPref<bool>(ISUSEDTOOL0, value); } }
    public bool isusedtool1 { get { return GetKvPref<bool>(ISUSEDTOOL1, false); } set { SetKvPref<bool>(ISUSEDTOOL1, value); } }
    public bool isusedtool2 { get { return GetKvPref<bool>(ISUSEDTOOL2, false); } set { SetKvPref<bool>(ISUSEDTOOL2, value); } }

    public int curunlocklevel { get { return GetKvPref<int>(CURUNLOCKLEVEL, 0); } set { SetKvPref<int>(CURUNLOCKLEVEL, value); } }
    public int unlockcoinlevelnum { get { return GetKvPref<int>(UNLOCKCOINLEVELNUM, 0); } set { SetKvPref<int>(UNLOCKCOINLEVELNUM, value); } }

    public int completedcnt { get { return GetKvPref<int>(COMPLETEDCNT, 0); } set { SetKvPref<int>(COMPLETEDCNT, value); } }

    public bool languagechanged { get { return GetKvPref<bool>(LANGUAGECHANGED, false); } set { SetKvPref<bool>(LANGUAGECHANGED, value); } }

    public bool notificationon { get { return GetKvPref<bool>(NOTIFICATIONON, true); } set { SetKvPref<bool>(NOTIFICATIONON, value); } }

    public string currentlanguage { get { return GetKvPref<string>(CURRENTLANGUAGE, "english"); } set { SetKvPref<string>(CURRENTLANGUAGE, value); } }

    public int wincount { get { return GetKvPref<int>(WINCOUNT, 0); } set { SetKvPref<int>(WINCOUNT, value); } }
    public int diecount { get { return GetKvPref<int>(DIECOUNT, 0); } set { SetKvPref<int>(DIECOUNT, value); } }
    public int taskopen { get { return GetKvPref<int>(TASKOPEN, 0); } set { SetKvPref<int>(TASKOPEN, value); } }
    public int liftbuttonwin { get { return GetKvPref<int>(LIFTBUTTONWIN, 0); } set { SetKvPref<int>(LIFTBUTTONWIN, value); } }
    public int wcwin { get { return GetKvPref<int>(WCWIN, 0); } set { SetKvPref<int>(WCWIN, value); } }
    public int scarewin { get { return GetKvPref<int>(SCAREWIN, 0); } set { SetKvPref<int>(SCAREWIN, value); } }
    public int droplightwin { get { return GetKvPref<int>(DROPLIGHTWIN, 0); } set { SetKvPref<int>(DROPLIGHTWIN, value); } }
    public int lightningwin { get { return GetKvPref<int>(LIGHTNINGWIN, 0); } set { SetKvPref<int>(LIGHTNINGWIN, value); } }
    public int fishingwin { get { return GetKvPref<int>(FISHINGWIN, 0); } set { SetKvPref<int>(FISHINGWIN, value); } }
    public int blockholewin { get { return GetKvPref<int>(BLOCKHOLEWIN, 0); } set { SetKvPref<int>(BLOCKHOLEWIN, value); } }
    public int parachutewin { get { return GetKvPref<int>(PARACHUTEWIN, 0); } set { SetKvPref<int>(PARACHUTEWIN, value); } }
    public int codedlockwin { get { return GetKvPref<int>(CODEDLOCKWIN, 0); } set { SetKvPref<int>(CODEDLOCKWIN, value); } }
    public int waterwin { get { return GetKvPref<int>(WATERWIN, 0); } set { SetKvPref<int>(WATERWIN, value); } }
    public int wirelinewin { get { return GetKvPref<int>(WIRELINEWIN, 0); } set { SetKvPref<int>(WIRELINEWIN, value); } }
    public int iceskatingwin { get { return GetKvPref<int>(ICESKATINGWIN, 0); } set { SetKvPref<int>(ICESKATINGWIN, value); } }

    public int nextunlock0 { get { return GetKvPref<int>(NEXTUNLOCK0, 6); } set { SetKvPref<int>(NEXTUNLOCK0, value); } }
    public int nextunlock1 { get { return GetKvPref<int>(NEXTUNLOCK1, 6); } set { SetKvPref<int>(NEXTUNLOCK1, value); } }
    public bool island2locked { get { return GetKvPref<bool>(ISLAND2LOCKED, true); } set { SetKvPref<bool>(ISLAND2LOCKED, value); } }

    #endregion

    #region


    /// <summary>
    /// Sets the in-memory keys back to their starting values through SetKv, so any listeners
    /// registered for these keys are notified when it is called again after construction.
    /// </summary>
    public void ClearMems()
    {
        this.SetKv<int>(LIVES, 5);
        this.SetKv<bool>(UNLIMITEDLIVES, false);
        this.SetKv<bool>(DOUBLESCORE, false);
    }
    #endregion
}
