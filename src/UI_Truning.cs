using UnityEngine;

public class UI_Truning : MonoBehaviour {


    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void AniEvent() {
        this.gameObject.SetActive(false);
    }
}
