/*
 * Panel that closes itself and stops its Animator when IsActive runs.
 */
using UnityEngine;

/// <summary>
/// 用来控制一波推出来的惊喜
/// </summary>
public class DrawPanel : UIBasePanel
{

    private void IsActive(){
        UIManager.Instance.PopObject();
        gameObject.GetComponent<Animator>().enabled = false;

    }
}
