/*
 * Runs the shop screen, whose grid slots show either coin packs or tools depending on the selected
 * tab. Awake caches the grid, the tab strip and the config lists, wires the tab and slot buttons,
 * builds the count labels, shows the coin tab and subscribes to Purchaser's success event. In the
 * coin tab, a slot click starts a store purchase after a short delay, and coins are added when
 * Purchaser reports success. In the tool tab, a slot click spends coins on an item, or switches to
 * the coin tab if there are too few coins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using zenveLix.Excel;
using zenveLix.Cs;
using zenveLix.Unity;

public class UIShoppingPanelButton : UIBasePanel
{
	public static UIShoppingPanelButton Instance;

	Button _J_Button_Exit;

	List<ShopConfig> shopConfigList;
	List<ItemConfig> itemConfigList;

	private Transform _Grid;
	private Transform _Tab;
	float currentType 	= 0;
	bool ShopTab = false;

	const int type_coins = 1;
	const int type_tools = 2;
	private List<Text> itemCountList;

	/// <summary>
	/// Parallel arrays: SKU[i] is the store product bought for coin slot i, and coins[i] is what
	/// OnPurchaseSuccess adds for it, so both must keep the same order and length.
	/// </summary>
	public string[] SKU = new string[]{"dumb_100_coins", "dumb_260_coins","dumb_600_coins","dumb_1300_coins", "dumb_3400_coins", "dumb_7000_coins"};
	public int[] coins = new int[] {100,260,600, 1300, 3400,7000};



	void Awake(){
		Instance 	= this;
		_Grid 		= UIManager.Instance.FindGetChild(gameObject, "_Grid");
		_Tab 		= UIManager.Instance.FindGetChild(gameObject, "_Tab");

		itemCountList = new List<Text> ();

		shopConfigList = ConfigManager.Instance.GetShopList();
		itemConfigList = ConfigManager.Instance.GetItemList();
		// Every tab child calls ClickTypeButton, which finds out which tab was pressed from the
		// event system's selected object.
		for (int i=0;i<_Tab.childCount;i++){
			Transform transforms = _Tab.GetChild(i);
			transforms.GetComponent<Button> ().onClick.AddListener (ClickTypeButton);
		}
		_J_Button_Exit = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Exit").GetComponent<Button>();
		_J_Button_Exit.onClick.AddListener(delegate() {
			UIManager.Instance.PopObject();
		});

		InitUI ();

		UpdateBagUI (type_coins);

        Purchaser.Instance.onPurchaseSucces += OnPurchaseSuccess;
	}

	void InitUI ()
	{
		// Expects itemConfigList to have at least as many entries as the grid has children. Slot i
		// shows item i's count, and itemCountList keeps the labels in slot order for Show and for
		// purchases.
		for (int i = 0; i < _Grid.childCount; i++) {
			Transform transforms = _Grid.GetChild(i);
			transforms.transform.Find ("_Shopping").GetComponent<Button> ().onClick.AddListener (RMBShopClickButton);

			Text countText = transforms.transform.Find ("_BG_Icon/_BG_Red/_T_Text_Num").GetComponent<Text> ();
			itemCountList.Add (countText);

			countText.text = itemConfigList [i].count + string.Empty;
		}
	}

	public override void OnEnter (UI_Type uI_Type)
	{
		base.OnEnter (uI_Type);
		Show ();
	}

	public void Show ()
	{
		for (int i = 0; i < itemCountList.Count; i++) {
			itemCountList [i].text = itemConfigList [i].count + string.Empty;
		}
	}

	public void ClickTypeButton(){
		// The clicked tab is read from the event system rather than passed in, so this has to run
		// inside a click event.
		GameObject buttonObject = EventSystem.current.currentSelectedGameObject;//CoinsButton,BoosterButton

		for (int i=0; i < _Tab.childCount; i++) {
			_Tab.GetChild (i).Find ("_J_Button_Tab").gameObject.SetActive (false);
		}
		buttonObject.transform.Find ("_J_Button_Tab").gameObject.SetActive (true);

		// The tab type is the single character at index 13 of the button name. For _J_Button_Tab2
		// that is 2, which selects type_tools; _J_Button_Tab1 gives type_coins.
		int type = int.Parse(buttonObject.name.Substring (13, 1));
		UpdateBagUI (type);
	}

	public void SetItem(){
		GameObject buttonObject = UIManager.Instance.FindGetChild(gameObject,"_J_Button_Tab2").gameObject;//CoinsButton,BoosterButton

		for (int i=0; i < _Tab.childCount; i++) {
			_Tab.GetChild (i).Find ("_J_Button_Tab").gameObject.SetActive (false);
		}
		buttonObject.transform.Find ("_J_Button_Tab").gameObject.SetActive (true);

		UpdateBagUI (type_tools);
	}

	public void UpdateBagUI (int type){
		List<ShopConfig> shopList = ConfigManager.Instance.GetShopList ();

		// Coin view: hides the item count badge and the price, shows the pack amount from the shop
		// list, and takes the icon and button sprites from each shop entry's skuid and dollars
		// fields. Object names mix 1-based suffixes (_Shopping_Text, _T_Text_Icon) with 0-based
		// ones (_Shopping_T_).
		if (type == type_coins) {
			ShopTab = true;
			for (int i = 0; i < _Grid.childCount; i++) {
				Transform transforms = _Grid.GetChild (i);
				transforms.transform.Find ("_BG_Icon").GetComponent<Image> ().sprite = UnityEngine.Resources.Load<Sprite> ("_UI_Picture/_Shopping/" + shopConfigList [i].skuid);

				transforms.transform.Find ("_BG_Icon/_BG_Red").gameObject.SetActive (false);
				transforms.transform.Find ("_BG_Gold").gameObject.SetActive (true);
				transforms.transform.Find ("_Shopping/_T_Text_Icon" + (i + 1)).gameObject.SetActive (false);
				transforms.transform.Find ("_Shopping_Text" + (i + 1)).gameObject.SetActive (false);
				transforms.transform.Find ("_Shopping_T_" + i).gameObject.SetActive (true);
				transforms.transform.Find ("_Shopping_T_" + i).GetComponent<Text>().text = "x " + shopList [i].count;

				transforms.transform.Find ("_Shopping").GetComponent<Image> ().sprite = UnityEngine.Resources.Load<Sprite> ("_UI_Picture/_Shopping/" + shopConfigList [i].dollars);
				transforms.transform.Find ("Price").gameObject.SetActive (false);
			}
		} else if (type == type_tools) {
			ShopTab = false;
			for (int i = 0; i < _Grid.childCount; i++) {
				Transform transforms = _Grid.GetChild (i);
				transforms.transform.Find ("_BG_Icon").GetComponent<Image> ().sprite = UnityEngine.Resources.Load<Sprite> ("_UI_Picture/_Shopping/shop_" + i);

				transforms.transform.Find ("_BG_Icon/_BG_Red").gameObject.SetActive (true);
				transforms.transform.Find ("_BG_Gold").gameObject.SetActive (false);
				transforms.transform.Find ("_Shopping").GetComponent<Image> ().sprite = UnityEngine.Resources.Load<Sprite> ("_UI_Picture/_Shopping/shop_" + 6);
				transforms.transform.Find ("_Shopping_Text" + (i + 1)).gameObject.SetActive (true);
				transforms.transform.Find ("_Shopping/_T_Text_Icon" + (i + 1)).gameObject.SetActive (true);
				transforms.transform.Find ("_Shopping_T_" + i).gameObject.SetActive (false);
				transforms.transform.Find ("Price").gameObject.SetActive (true);
				transforms.transform.Find ("Price/Price_text").GetComponent<Text> ().text = itemConfigList [i].price + string.Empty;
			}
		}
	}

	void RMBShopClickButton()
	{
		GameObject buttonObject = EventSystem.current.currentSelectedGameObject;//CoinsButton,BoosterButton
		if (ShopTab) {
			// A slot is identified by its grid object's name matching a shop entry's dollars
			// value; every matching entry starts its own delayed purchase.
			for (int i = 0; i < shopConfigList.Count; i++) {
				if (buttonObject.transform.parent.name == shopConfigList [i].dollars) {
					Debug.Log (buttonObject.transform.GetComponent<Image> ().sprite.name);

					StartCoroutine(DelayAddMoney(SKU [i]));
				}
			}
		} else {
			int index 	= -1;
			// If several entries match, the last one wins; that index is then used in
			// itemConfigList, so both lists must share the same slot order.
			for (int i = 0; i < shopConfigList.Count; i++) {
				if (buttonObject.transform.parent.name == shopConfigList [i].dollars) {
					index 	= i;
				}
			}

			if (index != -1) {
				ItemConfig config = itemConfigList [index];
				// Too few coins: moves the tab highlight to _J_Button_Tab1 and shows the coin
				// packs instead of buying.
				if (GameContext.Instance.coin < config.price) {
					for (int j = 0; j < _Tab.childCount; j++) {
						_Tab.GetChild (j).Find ("_J_Button_Tab").gameObject.SetActive (false);
					}
					GameObject Tab1 = UIManager.Instance.FindGetChild (_Tab.gameObject, "_J_Button_Tab1").gameObject;
					Tab1.transform.Find ("_J_Button_Tab").gameObject.SetActive (true);

					UpdateBagUI (type_coins);
				} else {
					ConfigManager.Instance.BuyItem (config);
					// Takes the price off the local coin total after ConfigManager records the
					// item; the label shows config.count as it reads after BuyItem.
					GameContext.Instance.coin -= config.price;

					itemCountList [index].text = config.count + string.Empty;
					UIManager.Instance.ActiveDrawPanel("_UI_Picture/_Shopping/"+ buttonObject.transform.parent.Find("_BG_Icon").GetComponent<Image>().sprite.name,false,false);
				}
			}
		}
	}

	IEnumerator DelayAddMoney(string skuid){
		// Waits half a second of scaled time before starting the store flow.
		yield return new WaitForSeconds (0.5f);
		BuySuccess(skuid);
	}
	void BuySuccess (string skuid)
	{
		// Maps the SKU back to its index, which is what Purchaser.BuyProductID takes; an SKU not
		// in the array does nothing.
		for (int i = 0; i < SKU.Length; i++) {
			if (SKU [i] == skuid) {
				Purchaser.Instance.BuyProductID (i);
				return;
			}
		}

	}

	void OnPurchaseSuccess(string skuid)
	{
		// Example: a success for dumb_600_coins matches index 2 and adds coins[2], which is 600,
		// to GameContext.coin; SKUs not in the array are ignored.
		for (int i = 0; i < SKU.Length; i++) {
			if (SKU [i] == skuid) {
				GameContext.Instance.coin += coins[i];
				return;
			}
		}

	}
}
