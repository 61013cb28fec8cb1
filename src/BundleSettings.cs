using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;

[XmlRoot("data")]
public class BundleSettingData
{
	[XmlArray("settings")]
	[XmlArrayItem("bundle")]
	
	public List<Bundle> bundles = new List<Bundle>();
}


/// <summary>
/// Keeps bundle unlock flags in bundleSettings.xml under the persistent data path and drives store
/// purchases. The data and unlock flags are static, so every caller shares one copy.
/// </summary>
public class BundleSettings : MonoBehaviour, IStoreListener {
	
	public Intro intro;
	public Main main;
	
	public static string productID = "com.briribex.fietesportsfullversion";
	public static string productFullVersion = "com.briribex.fietesportscompleteversion";
	public static string productIDNew = "com.briribex.fietesportspack2";
	public static string productUpgrade = "com.briribex.fietesportsupgradetocomplete";
	
	public static BundleSettingData data;
	
	public static BundleSettings instance;
	
	public static bool unlockedBundle01;
	public static bool unlockedBundle02;
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
	public static GameObject loadingIndicator;
	
	private int responseCount;
	
	
	// Use this for initialization
	void Awake () {	
	
		// setData uses this instance to start purchasing and the intro, so Awake must run before
		// setData is called.
		instance = this;
		
	}
	
	// Set data when app starts
	public static void setData(){
		// A missing file, malformed XML or a null result all land in the catch, which rewrites the
		// default file and loads it again. A failure on that second load is not caught.
		try{
			data = loadData();
			
			// Migration: a file whose only entry is Bundle01 gets a locked Bundle02 appended and
			// saved. Any other content is left as it is.
			if(data.bundles.Count == 1 && data.bundles[0].name == "CyraliaSports_Bundle01"){
				Debug.Log("Add New Bundle to Data");
				Bundle bundle = new Bundle();
				bundle.name = "CyraliaSports_Bundle02";
				bundle.unlocked = false;
				data.bundles.Add(bundle);
				saveData();
			}
			
		}catch(Exception){
			resetData();
			data = loadData();
		}	
		// getBundleStatus returns false for names that are not in the file.
		unlockedBundle01 = getBundleStatus("CyraliaSports_Bundle01");
		unlockedBundle02 = getBundleStatus("CyraliaSports_Bundle02");
		// The store is only initialized while at least one bundle is still locked. Without it,
		// getPrice returns empty strings.
		if(!unlockedBundle01 || !unlockedBundle02){
			if(m_StoreController == null){
				instance.InitializePurchasing ();
			}
		}
		// The intro starts whatever the purchasing state is. Store initialization finishes later,
		// through OnInitialized.
		instance.intro.startIntro ();
	}
	
	
	// Load data
	private static BundleSettingData loadData(){
		XmlSerializer serializer = new XmlSerializer(typeof(BundleSettingData));
        // FileMode.Open throws when the file does not exist. setData relies on that throw to fall
        // back to the defaults.
        Stream stream = new FileStream(Path.Combine(Application.persistentDataPath, "bundleSettings.xml"), FileMode.Open);
        // This also sets the static data field as a side effect. "as" gives null for a mismatched
        // root.
        data = serializer.Deserialize(stream) as BundleSettingData;
        stream.Close();
		return data;
	}
	
	// Reset data
	private static void resetData(){
		XmlDocument doc = new XmlDocument ();
		// The default content is the AppContent/bundleSettings text asset. It is written out
		// verbatim, replacing any existing file.
		TextAsset resource = Resources.Load("AppContent/bundleSettings") as TextAsset;
		doc.LoadXml(resource.text);
		doc.Save(Path.Combine(Application.persistentDataPath, "bundleSettings.xml"));
	}
	
	// Save data
	public static void saveData(){
		XmlSerializer serializer = new XmlSerializer(typeof(BundleSettingData));
        // FileMode.Create truncates the existing file, so a shorter document leaves no old bytes
        // behind.
        Stream stream = new FileStream(Path.Combine(Application.persistentDataPath, "bundleSettings.xml"), FileMode.Create);
        serializer.Serialize(stream, data);
        stream.Close();
	}
	
	/// <summary>
	/// bundleID 0–3 picks products.all by position. Any other ID, or no store controller yet,
	/// returns an empty string. getBundle maps the same IDs to products in the order they are added
	/// in InitializePurchasing, so keep all three in step.
	/// </summary>
	public static string getPrice(int bundleID){
	
		string localizedPrice = string.Empty;
		
		if (m_StoreController != null && bundleID == 0) {
            // Fetch the currency and localized price from the store, send to your UI.
            // The app must use the store-localized currency code and price.
			Product coinPacket = m_StoreController.products.all[0];
			localizedPrice = coinPacket.metadata.localizedPriceString;
		}
		else if (m_StoreController != null && bundleID == 1) {
            // Fetch the currency and localized price from the store, send to your UI.
            // The app must use the store-localized currency code and price.
			Product coinPacket = m_StoreController.products.all[1];
			localizedPrice = coinPacket.metadata.localizedPriceString;
		}else if (m_StoreController != null && bundleID == 2) {
            // Fetch the currency and localized price from the store, send to your UI.
            // The app must use the store-localized currency code and price.
			Product coinPacket = m_StoreController.products.all[2];
			localizedPrice = coinPacket.metadata.localizedPriceString;
		}
		else if (m_StoreController != null && bundleID == 3) {
            // Fetch the currency and localized price from the store, send to your UI.
            // The app must use the store-localized currency code and price.
			Product coinPacket = m_StoreController.products.all[3];
			localizedPrice = coinPacket.metadata.localizedPriceString;
		}
		return localizedPrice;
		
	}
	
	// GET BUNDLE STATUS
	public static bool getBundleStatus(string bundleName){
	
		bool unlocked = false;
		
		// No early exit: when names repeat, the last matching entry decides the result.
		foreach (Bundle bundle in data.bundles) {
			
			if(bundle.name == bundleName){
				unlocked = bundle.unlocked;
			}
			
		}
		
		return unlocked;
	}
	
	// UNLOCK BUNDLE
	public static void unlockBundle(string bundleName){
	
		// Only the two known bundle names change anything. Every entry with a matching name is
		// unlocked. The file is saved even when nothing matched.
		foreach (Bundle bundle in data.bundles) {
			if(bundle.name == bundleName && bundleName == "CyraliaSports_Bundle01"){
				Debug.Log("Unlocked Bundle 01");
				bundle.unlocked = true;
				unlockedBundle01 = true;
			}else if(bundle.name == bundleName && bundleName == "CyraliaSports_Bundle02"){
				Debug.Log("Unlocked Bundle 02");
				bundle.unlocked = true;
				unlockedBundle02 = true;
			}
		}
		
		saveData();
	}
	
	
	private void log(string message){
		// Messages go to an on-screen DebugLabel text when one exists in the scene. Otherwise they
		// are dropped.
		if(GameObject.Find("DebugLabel")){
			Text text = GameObject.Find("DebugLabel").GetComponent<Text>();
			text.text += "\n"+message;
		}
	}
	
	
	// IN APP PURCHASES
	public void InitializePurchasing() {
		log("Initialize Purchasing");
		
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(productID, ProductType.NonConsumable);
        // All four are non-consumable, so the store can report them again on a restore.
        builder.AddProduct(productIDNew, ProductType.NonConsumable);
        builder.AddProduct(productFullVersion, ProductType.NonConsumable);
        builder.AddProduct(productUpgrade, ProductType.NonConsumable);
     
     
     
        // Once you've defined the products that you want to sell, initialize the builder.
        // The result of this call will have already happened in the background
        // and the app will already be informed of any products that are available
        // for sale which are recorded with the underlying store.
        // There is no product purchasing functionality on initialisation completing.
        // In this example product purchase functionality will be enabled later (when
        // the user has pressed a purchase button)
        UnityPurchasing.Initialize(this, builder);
    }
    
    
    /// <summary>
    /// OnInitialized assigns both references together.
    /// </summary>
    bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    
    
    public static void getBundle(int bundleID) {
		Debug.Log("Bundle ID: "+bundleID);
		// IDs outside 0–3 are rejected before the loading indicator is shown.
		if(bundleID != 0 && bundleID != 1 && bundleID != 2 && bundleID != 3){
			Debug.Log("Wrong Bundle!");
			return;
		}
		string productName = string.Empty;
		
		if(bundleID == 0){
			productName = productID;
		}else if(bundleID == 1){
			productName = productIDNew;
		}else if (bundleID == 2){
			productName = productFullVersion;
		}else if (bundleID == 3){
			productName = productUpgrade;
		}
		
		if(productName == string.Empty){
			return;
		}
		
		Debug.Log("Product Name: "+productName);
		
		// ProcessPurchase and OnPurchaseFailed destroy this indicator.
		addLoadingIndicator();
        instance.BuyProduct(productName);
    }
    
    
    
    public static void addLoadingIndicator(){
		// Unity's bool check is false for a destroyed object, so a destroyed indicator is created
		// again instead of being reused.
		if(!loadingIndicator){
			loadingIndicator = Instantiate(Resources.Load ("UI/LoadingIndicator")) as GameObject;
		}
	}
	
	public static void destroyLoadingIndicator(){
		if(loadingIndicator){
			// Destroy takes effect at the end of the frame. After that the static reference tests
			// false.
			Destroy(loadingIndicator.gameObject);
		}
	}
    

    public static void restoreBundle() {
        addLoadingIndicator();
		instance.RestorePurchases();
    }

    
    void BuyProduct(string productName) {
        // If Purchasing has been initialized ...
        if (IsInitialized()) {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productName);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase) {
                log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                 
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else {
                // ... report the product look-up failure situation  
                log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            log("BuyProductID FAIL. Not initialized.");
        }
    }
    

    
    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases() {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized()) {
            // restoreBundle shows the indicator before calling this, so every exit path removes
            // it.
            destroyLoadingIndicator();
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        MonoBehaviour.print("RestorePurchases");
        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || 
            Application.platform == RuntimePlatform.OSXPlayer) {
            // ... begin restoring purchases
            log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                log(responseCount+" RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                // Restored products arrive through ProcessPurchase, which also removes the
                // indicator.
                destroyLoadingIndicator();
            });
            
            // The callback reads responseCount when it runs, not when the request was made.
            responseCount ++;
        }
        // Otherwise ...
        else {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            destroyLoadingIndicator();
        }
    }

    
    //  
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        log("On Initialized");
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error) {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        log(instance.intro+" On Initialize Failed InitializationFailureReason:"+error);
    }

    

    /// <summary>
    /// New and restored purchases both arrive here. Unlocks are saved before Complete is returned,
    /// which tells the store the purchase is finished. Unrecognized IDs also return Complete.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
    {
        // A non-consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, productID, StringComparison.Ordinal)) {
            log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            unlockBundle("CyraliaSports_Bundle01");
            instance.main.unlockBundle("CyraliaSports_Bundle01");
        }else if (String.Equals(args.purchasedProduct.definition.id, productIDNew, StringComparison.Ordinal)) {
            log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            unlockBundle("CyraliaSports_Bundle02");
            instance.main.unlockBundle("CyraliaSports_Bundle02");
        }else if (String.Equals(args.purchasedProduct.definition.id, productFullVersion, StringComparison.Ordinal)) {
            log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// Both the full version and the upgrade unlock both bundles. Each unlockBundle call
			// saves the file.
			unlockBundle("CyraliaSports_Bundle01");
			unlockBundle("CyraliaSports_Bundle02");
			instance.main.unlockBundle("CyraliaSports_Bundle01");
               instance.main.unlockBundle("CyraliaSports_Bundle02");
         } else if (String.Equals(args.purchasedProduct.definition.id, productUpgrade, StringComparison.Ordinal)) {
            log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            	unlockBundle("CyraliaSports_Bundle01");
			unlockBundle("CyraliaSports_Bundle02");
			instance.main.unlockBundle("CyraliaSports_Bundle01");
               instance.main.unlockBundle("CyraliaSports_Bundle02");
        }
        // Or ... an unknown product has been purchased by this user. Fill in additional products here....
        else {
            log(String.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        destroyLoadingIndicator();
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        MonoBehaviour.print("*** complete ***");
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        MonoBehaviour.print("*** OnPurchaseFailed ***");
        destroyLoadingIndicator();
    }
}
