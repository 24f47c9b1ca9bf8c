/*
 * Drives the main island-select screen. Start binds the child controls by name, stores the three
 * island heads in Scenesgames so that the list index equals islandIndex (0 to 2), shows only the
 * first head, and subscribes to coin changes. The next and last buttons step islandIndex and swap
 * which head is visible. The play button starts a normal game on the current island unless the
 * second island is locked. RollCoin animates the coin label, and the enter and resume hooks
 * refresh the coins and tutorial fingers.
 */
using UnityEngine;
using UnityEngine.UI;
using zW.Cs;
using zW.Unity;
using System.Collections;
using System.Collections.Generic;

public class UI_GamePanelButton : UIBasePanel
{
	public static UI_GamePanelButton Instance;
	public int islandIndex = 0;

    public static int CloundNum;

    private Button _House;
    private Button _House2;
    private Button _J_button_last;
    private Button _O_button_Set;
    private Button _J_button_next;
    private Button _J_button_advertising;
    private Button _O_button_PlayGame;
    private Button _O_button_trophy;
    private Button _O_button_store;
    private Button _O_button_diary;
    private Button _O_button_Exit ;
    private Text _T_Gold_Money;
    public Image finger0;
    public Image finger1;
    private Text _T_Gold_HP;
    private List<GameObject> Scenesgames = new List<GameObject>();
    private GameObject GameHead1;
    private GameObject GameHead2;
    private GameObject GameHead3;
    private Text main_play_btn;

    /// <summary>
    /// The smallest per-frame step RollCoin uses, so small or negative changes still finish in a
    /// few frames.
    /// </summary>
    private int minCoinStep = 3;
    private Animator _Clound;

	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start()
    {
        CloundNum = 1;
        _Clound = UIManager.Instance.FindGetChild(gameObject, "_Cloundd").GetComponent<Animator>();
        Debug.Log(_Clound);

        _House = UIManager.Instance.FindGetChild(gameObject, "_House").GetComponent<Button>();
		_House2 = UIManager.Instance.FindGetChild(gameObject, "House2").GetComponent<Button>();
		_House.onClick.AddListener(() => ShowSpecialGame(0));
		_House2.onClick.AddListener(() => ShowSpecialGame(1));

        _T_Gold_Money = UIManager.Instance.FindGetChild(gameObject, "_T_Gold_Money").GetComponent<Text>();
        _T_Gold_HP = UIManager.Instance.FindGetChild(gameObject, "_T_Gold_HP").GetComponent<Text>();
        main_play_btn = UIManager.Instance.FindGetChild(gameObject, "_T_Text_PlayGame").GetComponent<Text>();

        GameHead1 = UIManager.Instance.FindGetChild(gameObject,"GameHead1").gameObject;
        GameHead2 = UIManager.Instance.FindGetChild(gameObject,"GameHead2").gameObject;
        GameHead3 = UIManager.Instance.FindGetChild(gameObject,"GameHead3").gameObject;
        finger0 = UIManager.Instance.FindGetChild(gameObject, "Tutorial_Finger_0").gameObject.GetComponent<Image>();
        finger1 = UIManager.Instance.FindGetChild(gameObject, "Tutorial_Finger_1").gameObject.GetComponent<Image>();

		_O_button_PlayGame = UIManager.Instance.FindGetChild(gameObject, "_O_button_PlayGame").GetComponent<Button>();
		_O_button_PlayGame.onClick.AddListener(_O_button_PlayGame_onClick);

		_O_button_Exit = UIManager.Instance.FindGetChild(gameObject, "_O_button_Exit").GetComponent<Button>();
        _O_button_Exit.onClick.AddListener(__O_button_Exit_onClick);

		_O_button_trophy = UIManager.Instance.FindGetChild(gameObject, "_O_button_trophy").GetComponent<Button>();
        _O_button_trophy.onClick.AddListener(_O_button_trophy_onClick);

		_O_button_store = UIManager.Instance.FindGetChild(gameObject, "_O_button_store").GetComponent<Button>();
        _O_button_store.onClick.AddListener(_O_button_store_onClick);

		_O_button_diary = UIManager.Instance.FindGetChild(gameObject, "_O_button_diary").GetComponent<Button>();
		_O_button_diary.onClick.AddListener(_O_button_diary_onClick);

		_O_button_Set = UIManager.Instance.FindGetChild(gameObject, "_O_button_Set").GetComponent<Button>();
        _O_button_Set.onClick.AddListener(_O_button_Set_onClick);

		_J_button_last = UIManager.Instance.FindGetChild(gameObject, "_J_button_last").GetComponent<Button>();
		_J_button_last.onClick.AddListener(_J_button_last_onClick);
        
		_J_button_next = UIManager.Instance.FindGetChild(gameObject, "_J_button_next").GetComponent<Button>();
		_J_button_next.onClick.AddListener(_J_button_next_onClick);

		_J_button_advertising = UIManager.Instance.FindGetChild(gameObject, "_VideoBtn").GetComponent<Button>();
		_J_button_advertising.onClick.AddListener(_J_button_advertising_onClick);

		_J_button_last.gameObject.SetActive (false);
        GameHead1.gameObject.SetActive(true);
        GameHead2.gameObject.SetActive(false);
        GameHead3.gameObject.SetActive(false);


        // Order matters: the list position is the islandIndex that each head stands for.
        Scenesgames.Add(GameHead1);
        Scenesgames.Add(GameHead2);
        Scenesgames.Add(GameHead3);

		// Starting from the current total makes the first roll a no-op, so the label shows the
		// count without counting up.
		lastCoin = GameContext.Instance.coin;
		UpdateCoin();
		// Any later change under the "coin" key runs UpdateCoin again, which animates from
		// lastCoin to the new total.
		GameContext.Instance.RegisterKeyListener("coin", (key, messages) => {
			UpdateCoin();
		});

		// The lock overlay sits on the second island's head, which matches islandIndex 1 and
		// island2locked.
		ghLock = transform.Find("BG/GameHead2").GetComponent<GameHeadLock>();
		RefreshIsland();
		// Shown only while the second island is locked (see RefreshIsland); it opens the unlock
		// panel.
		UIManager.Instance.FindGetChild(gameObject, "GameLock").GetComponent<Button>().onClick.AddListener(() => {
			UIManager.Instance.PushObject(UI_Type._UnlockPanel);
		});

		if (DeviceManager.Instance.IsIPhoneX) {
			transform.Find("_Upper").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
		}
    }

	private void ShowSpecialGame(int island)
	{
		PlayerPrefs.SetInt("IslandTouched", 1);
		// The static index is set before the push, so it already holds the chosen island when the
		// special game panel opens.
		SpecialGamePanel.islandIndex = island;
		UIManager.Instance.PushObject(UI_Type._SpecialGamePanel);
	}
	#region   点击事件
	/// <summary>
	/// 打开任务面板
	/// </summary>
	private void _O_button_diary_onClick()
    {
        UIManager.Instance.PushObject(UI_Type._SuccessJJPanel);
		GameContext.Instance.taskopen++;
    }
    /// <summary>
    /// 商店点击事件
    /// </summary>
    private void _O_button_store_onClick()
    {
        UIManager.Instance.PushObject(UI_Type._ShoppingPanel);
    }
    /// <summary>
    /// 打开奖杯  死亡笔记
    /// </summary>
    private void _O_button_trophy_onClick()
    {
        UIManager.Instance.PushObject(UI_Type._DieNotePanel);
    }
    /// <summary>
    /// 玩游戏事件
    /// </summary>
    private void _O_button_PlayGame_onClick()
    {
		// While the second island is locked, clicking play opens the unlock panel and does nothing
		// else.
		if (islandIndex == 1 && GameContext.Instance.island2locked) {
			UIManager.Instance.PushObject(UI_Type._UnlockPanel);
			return;
		}
		PlayerPrefs.SetInt("PlayBtnTouched", 1);
		GameManager.Instance.useTestGame = false;
		// Init runs before the push, so the interface panel opens already set up for a normal game
		// on this island.
		UIInterfacePanel.Instance.Init(GameManager.GameEntry.Normal, islandIndex);
		UIManager.Instance.PushObject(UI_Type._InterfacePanel);
    }

	private void _J_button_advertising_onClick()
    {
        if (AdMgr.Instance.IsRewardVideoAdLoaded){
			AdMgr.Instance.ShowReward(RewardCoins);
		}
    }

	/// <summary>
	/// Reward-ad callback. Only a true result grants 5 coins and shows the video panel; false only
	/// logs.
	/// </summary>
	private void RewardCoins(bool result) {
		if (result) {
			Coins.Instance.AddCoins(5);
			UIManager.Instance.PushObject(UI_Type._VideoPanel);
            Debug.Log("----- casey, give the user coins -----");
        } else {
            Debug.Log("----- casey, nothing to reward -----");
        }
	}

    private void _J_button_next_onClick()
    {
        _J_button_last.gameObject.SetActive(true);
		islandIndex++;
		// If the target head is not yet visible, the previous head is hidden and the target slides
		// in with the "GameLeft" trigger. Only islandIndex 1 sets IsHard2 and runs InitCale.
		if (!Scenesgames[islandIndex].activeSelf) {
			Scenesgames[islandIndex - 1].gameObject.SetActive (false);
			Scenesgames [islandIndex].gameObject.SetActive (true);
			Scenesgames [islandIndex].gameObject.transform.GetComponent<Animator> ().SetTrigger ("GameLeft");

			if (islandIndex == 1) {
				IsHard2 = true;
				InitCale ();
			} else
				IsHard2 = false;
		}
        // At the last island (2) the next button and the cloud are hidden. For example, stepping
        // from 1 to 2 also hides play, because play is kept only for islands 0 and 1.
        if (islandIndex >= 2) {
			_J_button_next.gameObject.SetActive (false);
			_Clound.gameObject.SetActive(false);
        }
		_O_button_PlayGame.gameObject.SetActive(islandIndex < 2);
    }

    private void _J_button_last_onClick()
    {
        // Checked before the decrement. Stepping back from island 2 leaves the cloud hidden; it
        // only returns on a later step back from island 1.
        if (islandIndex != 2)
        {
            _Clound.gameObject.SetActive(true);
        }
        _J_button_next.gameObject.SetActive (true);
		// Moves one island left with the "GameRight" trigger and hides the head to its right.
		// Landing on island 1 sets IsHard2 and runs InitCale.
		if (Scenesgames [islandIndex].activeSelf) {
			islandIndex--;
			Scenesgames [islandIndex].gameObject.SetActive (true);
			Scenesgames [islandIndex].gameObject.transform.GetComponent<Animator> ().SetTrigger ("GameRight");
			Scenesgames [islandIndex + 1].gameObject.SetActive (false);
			if (islandIndex == 1) {
				IsHard2 = true;
				InitCale ();
			} else
				IsHard2 = false;
		}
		if (islandIndex <= 0) {
			_J_button_last.gameObject.SetActive (false);
		}
		_O_button_PlayGame.gameObject.SetActive(islandIndex < 2);
    }

    private void __O_button_Exit_onClick()
    {
		UIManager.Instance.PopObject ();
        UIManager.Instance.IsQuit = true;
    }
    /// <summary>
    /// 设置点击事件
    /// </summary>
    private void _O_button_Set_onClick()
    {
        UIManager.Instance.PushObject(UI_Type._SettingPanel);
    }
	#endregion


	private void InitialMainScreenUI() {
		TextUtils.Resigter(main_play_btn, TextUtils.mainscreen_play_txt);
	}

    public override void OnEnter(UI_Type uI_Type)
    {
        base.OnEnter(uI_Type);
		UpdateCoin();
		UpdateFinger();
    }

	/// <summary>
	/// Returning from a pushed panel refreshes the same way as entering, for example after the
	/// store or a reward video changed the coin count.
	/// </summary>
	public override void OnResume(UI_Type uI_Type)
	{
		base.OnResume(uI_Type);
		UpdateCoin();
		UpdateFinger();
	}

	private void UpdateFinger()
	{
		//教程
		bool isFinish = GameContext.Instance.wincount == 0;
		// Each flag is true while its PlayerPrefs key is still 0, meaning the action has not
		// happened yet. finger0 targets players with no wins who never pressed play; finger1
		// targets those who pressed play but never tapped an island.
		bool playBtnTouched = PlayerPrefs.GetInt("PlayBtnTouched", 0) == 0;
		bool islandTouched = PlayerPrefs.GetInt ("IslandTouched", 0) == 0;
		finger0.enabled = isFinish && playBtnTouched;
		finger1.enabled = !playBtnTouched && islandTouched;
		finger0.enabled = finger1.enabled = false;
	}

	private Coroutine coroutine;
	private int lastCoin;
	public void UpdateCoin() {
		//未启用
		if (!gameObject.activeSelf) {
			// Coroutines cannot run on an inactive object, so the label is set directly. lastCoin
			// stays unchanged, so the next active roll counts from the older value.
			_T_Gold_Money.text = GameContext.Instance.coin + "";
			return;
		}
		//刷新金币
		if (coroutine != null)
			StopCoroutine(coroutine);
		// Stopping the previous roll first keeps two coroutines from writing the label at once.
		coroutine = StartCoroutine(RollCoin());
	}

	private IEnumerator RollCoin() {
		yield return null;

		int add = GameContext.Instance.coin - lastCoin;
		int all = GameContext.Instance.coin;
		_T_Gold_Money.text = lastCoin + "";
		// The step is a sixtieth of the change but at least minCoinStep. A change of +300 moves 5
		// per frame over 60 frames. A change of +5 moves 3 and then 2 (103, then 105 from 100).
		// Any loss uses 3, because add/60 is then negative.
		int gap = add / 60 > minCoinStep ? add / 60 :minCoinStep;
		while (add != 0) {
			if (add > 0) {
				add -= gap;
				if (add < 0)
					add = 0;
			} else {
				add += gap;
				if (add > 0)
					add = 0;
			}
			// lastCoin is updated every frame, so a restarted roll continues from the value on
			// screen.
			lastCoin = all - add;
			_T_Gold_Money.text = lastCoin + "";
			yield return null;
		}
	}

	private GameHeadLock ghLock;
	internal void RefreshIsland()
	{
		// Both the head lock and the GameLock button follow island2locked; call this after the
		// lock state changes.
		ghLock.Lock(GameContext.Instance.island2locked);
		UIManager.Instance.FindGetChild(gameObject, "GameLock").gameObject.SetActive(GameContext.Instance.island2locked);
	}
}
