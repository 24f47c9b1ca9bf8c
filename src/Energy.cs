/*
 * Keeps the player's energy count in one lazily created shared object. Playing spends it, and
 * rewards or a refill add it back up to a cap. Each add or pause writes the current time into
 * GameContext as the last restore time. The starting count and the cap are read from GameContext
 * only once, when the object is first created. A separate limited-time value is only stored and
 * read back.
 */
using UnityEngine;
using System;
using zenveLix;
using zenveLix.Excel;
using zenveLix.GameLogic;

public class Energy
{
    static Energy instance;

    bool isResume;
    /// <summary>
    /// Reset to zero whenever energy leaves or reaches the cap; nothing here advances it.
    /// </summary>
    float engergyTakenTime;
    float currentLimitedTime = 0;
    private int maxEnergy = zenveLix.Cs.Singleton<GameContext>.Instance.maxenergy;
    float resumeOnceTime = 600.0f; //能量恢复时间,一条10分钟

    float minOnceTime = 1800.0f;  //限时免费加能量时间-一次30分钟

    private int currentEnergy = 5; //当前能量
    private Energy()
    {
        isResume = false;
        currentEnergy = zenveLix.Cs.Singleton<GameContext>.Instance.egcur;
    }

    public static Energy Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Energy();
            }
            return instance;
        }
    }

    /// <summary>
    /// 消耗能量
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public bool CostEnergy(int count)
    {
        // Fails without changing anything when too little is left; for example, 2 left and 3 asked
        // returns false.
        if (currentEnergy >= count)
        {
            // Spending from a full bar resets the taken time, so timing starts from this spend.
            if (currentEnergy == maxEnergy)
                ChangeEnergy();
            currentEnergy = currentEnergy - count;
            return true;
        }
        return false;
    }
    /// <summary>
    /// 增加能量
    /// </summary>
    /// <param name="count"></param>
    public void AddEnergy(int count)
    {
        currentEnergy  = currentEnergy + count;
        // Anything over the cap is dropped: 4 plus 3 with a cap of 5 leaves 5, and the taken time
        // is reset.
        if(currentEnergy >= maxEnergy)
        {
            currentEnergy = maxEnergy;
            engergyTakenTime = 0.0f;
        }
        // Runs on every add, capped or not, so the saved restore time always matches the last add.
        recordResumeEnergyTime();
    }
    /// <summary>
    /// 能量的变化包括增加/消耗，跟时间无关
    /// </summary>
    public void ChangeEnergy()
    {
        engergyTakenTime = 0.0f;
    }

    public void recordResumeEnergyTime()
    {
        zenveLix.Cs.Singleton<GameContext>.Instance.eglastresumetime = GetCurrentTime().ToString();
        zenveLix.Cs.Singleton<GameContext>.Instance.eglastresumetime_datatime = System.DateTime.Now.TimeOfDay.ToString();
    }
    /// <summary>
    /// 补充满能量
    /// </summary>
    public void FullEnergy()
    {
        // Adds just the missing amount, e.g. 2 of 5 adds 3; the cap check in AddEnergy then marks
        // it full.
        AddEnergy(maxEnergy - currentEnergy);
    }

    /// <summary>
    ///  增加 30min (实际为1799.999秒)
    /// </summary>
    public bool AddThirtyMin()
    {
        // Writes a value just under 1800 seconds straight into GameContext and always reports
        // success.
        zenveLix.Cs.Singleton<GameContext>.Instance.egmintaketime = minOnceTime - 0.001f;
        return true;
    }

    public void OnResume()
    {
    }

    public void OnPause()
    {
        isResume = false;
        recordResumeEnergyTime();
    }
    /// <summary>
    /// 满能量
    /// </summary>
    /// <returns></returns>
    public bool isFullEnergy()
    {
        return currentEnergy >= maxEnergy;
    }

    /// <summary>
    /// 限时总时长（一天）
    /// </summary>
    /// <returns></returns>
    public float TotalLimitedTime()
    {
        return 60 * 60 * 24;
    }

    public int GetCurrentTime()
    {
        // Seconds counted from the local clock's day of year, hour, minute and second, e.g. day 2
        // at 01:00:05 gives 2*86400 + 3600 + 5 = 176405.
        return System.DateTime.Now.DayOfYear * 24 * 60 * 60 + System.DateTime.Now.Hour * 60 * 60 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second;
    }
    public float GetCurrentLimitedTime()
    {
        return currentLimitedTime;
    }

    public void SetCurrentLimitedTime(float limitedTime)
    {
        currentLimitedTime = limitedTime;
    }


}
