/*
 * Publishes the most recently awakened instance through the static Instance field.
 */
using UnityEngine;
using UnityEngine.UI;
using zW.Unity;
using zW.Cs;

public class UIRoot : UIBasePanel
{
    public static UIRoot Instance;

    public float i1;
    public float i2;
    public int CiShu;

    void Awake()
    {
        Instance = this;
    }
}
