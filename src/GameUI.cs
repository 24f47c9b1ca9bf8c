/*
 * The in-game HUD: the game's tutorial line on the child named TutorialText, the time bar at the
 * top, the left progress bar, and the level-up screen after the bonus game, where the gathered
 * coins are paid once, or twice after a rewarded video, before the round goes on.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public static GameUI Instance;

    public Image topProgress;
    public Image leftProgress;
    public GameObject levelUp;
    public Text levelUpCoinTxt;
    public Button getBtn;
    public Button doubleBtn;

    private Text tutorialText;

    void Awake()
    {
        Instance = this;
        tutorialText = transform.Find("TutorialText").GetComponent<Text>();
        getBtn.onClick.AddListener(() =>
        {
            Scores.Instance.StoreLevelUpCoin(1);
            NextGame();
        });
        doubleBtn.onClick.AddListener(() =>
        {
            AdMgr.Instance.ShowReward((ok) =>
            {
                if (ok)
                {
                    Scores.Instance.StoreLevelUpCoin(2);
                    NextGame();
                }
            });
        });
    }

    public void ShowTutorialText(string text, Vector2 pos, Color color, TextAnchor alignment)
    {
        tutorialText.text = ConfigManager.Instance.GetLanguageText(text);
        tutorialText.GetComponent<RectTransform>().anchoredPosition = pos;
        tutorialText.color = color;
        tutorialText.alignment = alignment;
        tutorialText.gameObject.SetActive(true);
        topProgress.gameObject.SetActive(true);
    }

    public void UpdateTopProgresss(float value)
    {
        topProgress.fillAmount = value;
    }

    public void UpdateLeftProgress(float value)
    {
        leftProgress.gameObject.SetActive(true);
        leftProgress.fillAmount = value;
    }

    public void HideAll()
    {
        tutorialText.gameObject.SetActive(false);
        topProgress.gameObject.SetActive(false);
        leftProgress.gameObject.SetActive(false);
        levelUp.SetActive(false);
    }

    public void ShowLevelUp()
    {
        levelUpCoinTxt.text = Scores.Instance.levelUpCoin + "";
        levelUp.SetActive(true);
    }

    void NextGame()
    {
        levelUp.SetActive(false);
        GameManager.Instance.PlayNextGame();
    }
}
