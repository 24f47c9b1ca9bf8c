using UnityEngine;


/*
 旋转轮子游戏脚本
*/

public class RationGame : MonoBehaviour {
    //设置轮子代表不同的挡数
    public float ration;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        //旋转 5 挡数的基础角度为 50度
        //传动比为每次转动 150度
            //5/5=1 挡 150
            //5/4=1.25 挡
            //5/3=1.666 
            //5/2= 2.5 挡 375 

        this.transform.Rotate(0, 0, -50 * ration * Time.deltaTime, Space.Self);
    }
}
