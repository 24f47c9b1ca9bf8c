/*
 * Shows a loading bar while the "Main" scene loads additively, then waits for an outside signal
 * before it starts the music and removes itself. Start launches the LoadingPre coroutine and
 * shrinks the panel on screens narrower than 9:16. The static AreYouOK flag is cleared in Awake
 * and must be set true elsewhere, or the panel stays up.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using zW.Unity;
using UnityEngine.SceneManagement;
using System.Collections;

public class UILoadingPanel : UIBasePanel
{
    public static UILoadingPanel Instance = null;
    public Transform _ProgressA;
    private float T = 4;
    public static bool AreYouOK;
    // Use this for initialization
    void Awake()
    {
        Instance = this;                
        AreYouOK = false;
    }

    void Start()
    {                
        StartCoroutine(LoadingPre ());
        AutoSize();
    }

    [ExecuteInEditMode]
    public void AutoSize()
    {
        //自适应屏幕
        float curRate = Screen.width * 1.0f / Screen.height;
        if (curRate < 0.5625f)
        {
            this.transform.localScale = Vector3.one * (curRate / 0.5625f);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator LoadingPre()
    {
        yield return new WaitForSeconds(1);
        AsyncOperation ao = SceneManager.LoadSceneAsync("Main", LoadSceneMode.Additive);
        ao.allowSceneActivation = true;

        float timer = 0;
        while (!ao.isDone || timer < T)
        {
            timer += Time.deltaTime;
            // The bar follows the slower of the 4-second timer and the load progress. At timer 2
            // with progress 0.9 it shows 0.5, so it never fills faster than T.
            _ProgressA.GetComponent<Image>().fillAmount = Mathf.Min(timer / T, ao.progress);
            yield return null;
        }
        _ProgressA.GetComponent<Image>().fillAmount = 1;
        while (!AreYouOK)
            yield return null;
        zenveLix.Unity.SingletonScript<SoundManager>.Instance.PlayMusic("m_main2");
        Destroy(gameObject);
    }

}
