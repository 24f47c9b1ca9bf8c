using UnityEngine;
using UnityEngine.UI;
using zW.Unity;
using zW.Cs;

public class UINotePanel : UIBasePanel
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
