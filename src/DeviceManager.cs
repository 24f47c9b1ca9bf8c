/*
 * Lazily builds one shared instance on first access, which reads the device model once and stores
 * the result as a flag.
 */
using UnityEngine;

public class DeviceManager
{
    static DeviceManager instance;
    public bool IsIPhoneX;
    DeviceManager()
    {
        string device = SystemInfo.deviceModel;

        // A substring match, so any model string containing either identifier sets the flag;
        // otherwise it stays false.
        if (device.Contains("iPhone10,3") || device.Contains("iPhone10,6"))
            IsIPhoneX = true;
    }

    public static DeviceManager Instance { 
        get
        {
            if (instance == null)
                instance = new DeviceManager();
            return instance;
        }
    }
}
