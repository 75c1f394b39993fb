/*
 * Static glue between the game and the in-app billing service: init refreshes the main menu
 * reference on every call, but only on its first call finds the GameManager, registers the
 * purchase and setup listeners and loads the store. A successful setup chains into product
 * retrieval, and a successful retrieval marks billing as ready and sets the premium flag from the
 * cached inventory. A purchase result either grants premium or tells the menu it failed. The
 * handlers dereference the static gm, so init must have run once before any billing event arrives,
 * and the premium state is mirrored into the "isp" PlayerPrefs key that GameManager reads on
 * start.
 */
using UnityEngine;
using UnionAssets.FLE;

public class GPaymnetManager : MonoBehaviour {

	public const string PREMIUM_ITEM = "peasoupers_premium";

	public const string ANDROID_TEST_PURCHASED		 = "android.test.purchased";
	public const string ANDROID_TEST_CANCELED		 = "android.test.canceled";
	public const string ANDROID_TEST_REFUNDED		 = "android.test.refunded";
	public const string ANDROID_TEST_ITEM_UNAVALIABLE = "android.test.item_unavailable";

	private static bool _isInited = false;

	private static GameManager gm;
	private static MainMenuManager mmm;

	private static bool ListnersAdded = false;

	public static void init () {

		// The menu reference is refreshed before the early return, so a menu in a newly loaded
		// scene is picked up on later calls; when no menu object exists the old reference stays,
		// and the `if (mmm)` checks below skip it once Unity has destroyed it.
		if (GameObject.Find ("__MainMenuManager")) {
			mmm = GameObject.Find ("__MainMenuManager").GetComponent<MainMenuManager> ();
		}
		// The flag is static, so the listeners and store load happen once per process even though
		// every GameManager Awake calls init.
		if (ListnersAdded == true) {
			return;
		}
		gm = GameObject.Find ("__GameManager").GetComponent<GameManager> ();

		// Listeners are added before loadStore so the handlers are in place when the store reports
		// its events.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_product_purchased", OnProductPurchased);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_billing_setup_finished", OnBillingConnected);
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
		ListnersAdded = true;
	}	

	// Simple Methods, That  will handle inApp Purchases for you, they are pretty self explained

	public static void purchase(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase (SKU);
	}

	public static void consume (string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume (SKU);
	}

	/// <summary>
	/// Becomes true only after both billing setup and product retrieval succeed; failures leave it
	/// false.
	/// </summary>
	public static bool isInited {
		get {return _isInited;}
	}



	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		// Only the premium SKU is acted upon; any other purchased SKU is ignored here.
		if (purchase.SKU == PREMIUM_ITEM) {
			gm.isPremium = true;
			PlayerPrefs.SetInt ("isp", 1);
			if (mmm) mmm.PremiumBought(true);
		}
	}

	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {

	}


	//Event Handlers

	private static void OnProductPurchased(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		} else {
			// A failed purchase only informs the menu; the premium flag is not touched.
			if (mmm) mmm.PremiumBought(false);
		}
	}

	private static void OnBillingConnected(CEvent e) {
		BillingResult result = e.data as BillingResult;
		
		// The handler removes itself so it runs for a single setup result; on failure the chain
		// stops here and isInited stays false.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener ("on_billing_setup_finished", OnBillingConnected);
		if(result.isSuccess) {			
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_retrieve_produc_finished", OnRetriveProductsFinised);
	
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails ();

		}			
	}

	private static void OnRetriveProductsFinised(CEvent e) {
		BillingResult result = e.data as BillingResult;		
		
		// Removed after one result, like the setup handler, so a later retrieval would need the
		// listener added again.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener ("on_retrieve_produc_finished", OnRetriveProductsFinised);
		
		if(result.isSuccess) {			
			
			_isInited = true;
			//Lets check, maybe cached inventory already have purchased items.
			gm.isPremium = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(PREMIUM_ITEM);
			PlayerPrefs.SetInt("isp", gm.isPremium? 1 : 0);
		} else {
		}
	}

}
