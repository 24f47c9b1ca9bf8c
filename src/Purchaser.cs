/*
 * Wraps Unity IAP for a fixed set of consumable products behind one persistent component.
 * InitializePurchasing registers either the six Skus or TestSKU alone, depending on IsTest.
 * OnInitialized stores the controller and extension provider in static fields, and every buy and
 * restore call checks them first. BuyProductID(int) starts a purchase, and the store later calls
 * ProcessPurchase, which raises onPurchaseSucces with the bought SKU. Log keeps the latest ten
 * messages, and OnGUI draws them on screen in test mode.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using System;
using System.Collections.Generic;
using UnityEngine.Assertions;

public class Purchaser : MonoBehaviour, IStoreListener {
    public delegate void OnPurchaseSuccess(string id);
	#region public static
	public static string[] Skus = new string[]{"dumb_100_coins","dumb_260_coins","dumb_600_coins"
		,"dumb_1300_coins"  ,"dumb_3400_coins"  ,"dumb_7000_coins"  };

	public static string[] dollarPrice = new string[]{"1.99","4.99","9.99"
		,"19.99"  ,"49.99"  ,"99.99"  };
	/// <summary>
	/// The only product registered when IsTest is set; in test mode every purchase buys this ID,
	/// whatever index is requested.
	/// </summary>
	public static string TestSKU="10hints";


	/// <summary>
	/// Raised from ProcessPurchase. In test mode the argument is lastSku rather than the ID the
	/// store returned.
	/// </summary>
	public event  OnPurchaseSuccess onPurchaseSucces;
	#endregion

	public bool IsTest;

	#region instance

	private static Purchaser instance;

	/// <summary>
	/// Creates a "_Purchase" GameObject with this component if none exists. AddComponent runs Awake
	/// at once, which marks the object DontDestroyOnLoad.
	/// </summary>
	public static Purchaser Instance
	{
		get 
		{
			if(instance == null)
			{
				GameObject load = new GameObject("_Purchase");
				instance = load.AddComponent<Purchaser>();	
			}
			return instance;

		}
	}

	#endregion

	#region private static
	/// <summary>
	/// Static, so a purchaser created later still sees an earlier successful initialization. Both
	/// fields must be set before IsInitialized returns true.
	/// </summary>
	private static IStoreController m_StoreController; 

	private static IExtensionProvider m_StoreExtensionProvider;  
	#endregion
	#region private
	private List<string> msgList = new List<string>();
	/// <summary>
	/// The SKU reported to listeners after a test purchase. It starts as TestSKU and is set by
	/// BuyProductID(int) before TestSKU is bought.
	/// </summary>
	private string  lastSku=TestSKU;
	#endregion

	private void Awake()
	{
		if(instance!=null && instance!=this)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
			instance = this;

		}
	}

	void Start()
	{
		if (m_StoreController == null)
		{
			InitializePurchasing();
			Log("init purchase");

		}


	}

	public void InitializePurchasing()
	{
		if (IsInitialized())
		{
			return;
		}
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance()); 

		if (IsTest) {

			builder.AddProduct (TestSKU, ProductType.Consumable); 
		} 
		else 
		{

			for(var i=0;i<Skus.Length;i++)
			{

				builder.AddProduct(Skus[i],ProductType.Consumable); 

			}
		}

		// Initialization finishes asynchronously through OnInitialized or OnInitializeFailed; a
		// purchase attempted before then only logs "Not initialized".
		UnityPurchasing.Initialize(this, builder);

	}
	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;

	}



	/// <summary>
	/// Takes an index into Skus from 0 to 5; an index outside that range throws
	/// IndexOutOfRangeException in both modes. Example: i = 2 in test mode sets lastSku to
	/// "dumb_600_coins" and buys TestSKU.
	/// </summary>
	public void BuyProductID(int i)
	{

		if (IsTest) {
			
			lastSku=Skus[i];
			BuyProductID (TestSKU);

		} 
		else 
		{

			BuyProductID (Skus[i]);

		}
	}
	/// <summary>
	/// Starts a purchase only if the controller knows the ID and the product is available. Every
	/// failure path just logs, so callers get no result back.
	/// </summary>
	void BuyProductID(string productId)
	{


		if (IsInitialized())
		{

			Product product = m_StoreController.products.WithID(productId);

			Log(string.Format("Purchasing product asychronously: '{0}'", product != null ? product.definition.id : productId));
			
			if (product != null && product.availableToPurchase)
			{
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}

        else
        {
            Log("BuyProductID FAIL. Not initialized.");
        }

    }


    public void RestorePurchases()
	{

		if (!IsInitialized())
		{
			Log("RestorePurchases FAIL. Not initialized.");

			return;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Log("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			apple.RestoreTransactions((result) => {
                Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

			});
		}
		else
		{
			Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}

	}


	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{

		Log("OnInitialized: PASS");

		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{

		
		Log("OnInitializeFailed InitializationFailureReason:" + error);
	}


	/// <summary>
	/// Returns Complete in every branch, including an unrecognized product. Listeners are raised
	/// only for TestSKU in test mode or for a listed SKU otherwise.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
        Log(args.purchasedProduct.definition.id);

        if (IsTest) {
            if (String.Equals (args.purchasedProduct.definition.id, TestSKU, StringComparison.Ordinal)) {

                Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                if (onPurchaseSucces != null) {

                    // Passes lastSku, so listeners see the SKU the player picked even though
                    // TestSKU was bought.
                    onPurchaseSucces.Invoke (lastSku);
                } else {
                    Log ("No purchase success callback");
                }

            }

            return PurchaseProcessingResult.Complete;
        } 
        else 
        {
		
            for (int i = 0; i < Skus.Length; i++) {
                if (String.Equals (args.purchasedProduct.definition.id, Skus [i], StringComparison.Ordinal)) {

                    Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                    if (onPurchaseSucces != null) {

                        onPurchaseSucces (args.purchasedProduct.definition.id);
                    } else {
                        Log ("No purchase success callback");
                    }

                    return PurchaseProcessingResult.Complete;
                }

            }
		

            Log (string.Format ("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            return PurchaseProcessingResult.Complete;
        }



	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)

	{
        Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
	}

	//----调试工具----

	private void Log(string s)
	{

		// Once ten entries exist, the oldest is dropped before appending, so the count stays at
		// ten.
		if (msgList.Count < 10)
		{
			msgList.Add(s);
		}

		else
		{

			msgList.RemoveAt(0);

			msgList.Add(s);


		}

		Debug.Log(s);
	}

	private void OnGUI()
	{

		if (IsTest)
		{
			
			int w = Screen.width; int h = Screen.height;

			GUIStyle style = new GUIStyle();

			style.alignment = TextAnchor.UpperLeft;

			// Integer arithmetic: a screen 1080 pixels high gives a 32-point font.
			style.fontSize = h * 3 / 100;

			style.normal.textColor = Color.white;


			for (int i = 0; i < msgList.Count; i++)

			{

				// Rows start at mid-screen and step down by 3% of the height. With h = 1080, row 2
				// sits at y = 604.8 with a height of 21.
				GUI.Label(new Rect(10, h / 2f + 1.5f * i * h * 2 / 100, w, h * 2 / 100), msgList[i], style);

			}

		}
	}
}
