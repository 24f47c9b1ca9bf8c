/*
 * Shows one of the numbered children Cable_1 to Cable_8 under parent, using the shared counter
 * UI_GamePanelButton.CloundNum to pick which one is switched on next. InitCable resets that
 * counter and those children.
 */
using UnityEngine;
using UnityEngine.UI;

public class CableText : MonoBehaviour
{

    public Transform parent;
    public Transform cable;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    void CreateCable()
    {
        // Advances the shared counter before activating, wrapping 8 back to 1, so successive calls
        // show Cable_2 through Cable_8 and then Cable_1 again.
        UI_GamePanelButton.CloundNum++;

        if (UI_GamePanelButton.CloundNum > 8)
        {
            UI_GamePanelButton.CloundNum = 1;
        }


        parent.transform.Find("Cable_" + UI_GamePanelButton.CloundNum).gameObject.SetActive(true);
    }

    void CableLayerDes()
    {
        transform.SetSiblingIndex(-1);
    }

    void CableLayer()
    {
        transform.SetSiblingIndex(0);
    }

    void DestoryCable()
    {
        gameObject.SetActive(false);

    }

    public void InitCable()
    {
        UI_GamePanelButton.CloundNum = 1;

        // After the loop only Cable_1 is active: each pass hides Cable_i and then re-shows
        // Cable_1, because the counter was just reset to 1.
        for (int i = 1; i < 9; i++)
        {
            parent.transform.Find("Cable_" + i).gameObject.SetActive(false);
            parent.transform.Find("Cable_" + UI_GamePanelButton.CloundNum).gameObject.SetActive(true);

            parent.transform.Find("Cable_" + i).transform.SetSiblingIndex(-1);
        }

        // Turning cable off and on again makes Unity run its OnDisable and OnEnable handlers.
        cable.gameObject.SetActive(false);
        cable.gameObject.SetActive(true);

    }
}
