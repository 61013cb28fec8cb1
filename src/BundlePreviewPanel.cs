/*
 * Shows the bundle purchase panel. setPanel fills button labels, prices and texts. openPanel shows
 * buttons according to which of the two bundles are unlocked, then fades the panel in. closePanel
 * fades it out, and resetLevelOverview then hides it. The location passed to openPanel decides
 * which IPA button is hidden and later reset, which UI screen purchaseBundle returns to, and
 * whether camera dragging comes back.
 */
using UnityEngine;
using UnityEngine.UI;

public class BundlePreviewPanel : MonoBehaviour {

	public BundlePreviewBlend blend;
	public PurchaseButton purchaseButton;
	public PurchaseButton purchaseButton2;
	public PurchaseButton purchaseButtonFullVersion;
	public PurchaseButton purchaseButtonUpgrade;
	public RestorePurchaseButton restoreButton;
	public OpenIPAButton openIPAButton;
	public OpenIPAButton overviewIPAButton;
	public CloseBundlePreviewButton closeButton;
	public GameObject content;
	public ParentalGate parentalGate;
	public Text headline;
	public Text headline02;
	public Text headlineFullversion;
	public Text headlineUpgrade;
	public Text bottomLine;
	public Text bottomLine02;
	public Text bottomLineFullVersion;
	public Text bottomLineUpgrade;
	public Text priceBundle01;
	public Text priceBundle02;
	public Text priceFullVersion;
	public Text priceUpgrade;
	public GameObject boughtCheckBundle01;
	public GameObject boughtCheckBundle02;
	public GameObject buyCompleteVersion;
	public GameObject buyUpgrade;
	/// <summary>
	/// Location given to openPanel; purchaseBundle, closePanel and resetLevelOverview read it later
	/// to restore the matching screen.
	/// </summary>
	string lastlocation;





	void Start (){
		// The panel starts hidden until openPanel activates it.
		gameObject.SetActive (false);
	}
	
	public void setPanel(){
		purchaseButton.setLabel();
		purchaseButton2.setLabel();
		purchaseButtonFullVersion.setLabel();
		purchaseButtonUpgrade.setLabel();
		restoreButton.setLabel();
		// An empty price string from BundleSettings is shown as the placeholder "-,--"; indexes 0
		// to 3 feed bundle one, bundle two, full version and upgrade.
		string priceSet = BundleSettings.getPrice(0);
		if (priceSet == string.Empty){
			priceSet = "-,--";
		}
		priceBundle01.text = priceSet;

		priceSet = BundleSettings.getPrice(1);
		if (priceSet == string.Empty){
			priceSet = "-,--";
		}
		priceBundle02.text = priceSet;

		priceSet = BundleSettings.getPrice(2);
		if (priceSet == string.Empty){
			priceSet = "-,--";
		}
		priceFullVersion.text = priceSet;

		priceSet = BundleSettings.getPrice(3);
		if (priceSet == string.Empty){
			priceSet = "-,--";
		}
		priceUpgrade.text = priceSet;



		headline.text = ContentData.getLabelText("purchaseHeadline");
		headline02.text = ContentData.getLabelText("purchaseHeadline2");
		headlineFullversion.text = ContentData.getLabelText("purchaseHeadlineFullVersion");
		headlineUpgrade.text = ContentData.getLabelText("purchaseHeadlineUpgrade");
		bottomLine.text = ContentData.getLabelText("purchaseBottomLine01");
		bottomLine02.text = ContentData.getLabelText("purchaseBottomLine02");
		bottomLineFullVersion.text = ContentData.getLabelText("purchaseBottomLineFullversion");
		bottomLineUpgrade.text = ContentData.getLabelText("purchaseBottomLineUpgrade");
	}

	public void openPanel(string locationName){
		lastlocation=locationName;
		parentalGate.hidePanel();
		content.SetActive (true);
		gameObject.SetActive (true);
		if (lastlocation == "startpage")
		{
			openIPAButton.hideButton();
			UI.hideMoreAppsButton();
		}
		if (lastlocation == "overview")
		{
			overviewIPAButton.hideButton();
		}
		
		// An unbought bundle gets an active purchase button; a bought one hides the button and
		// shows its check mark instead.
		if (BundleSettings.unlockedBundle01 == false){
			purchaseButton.gameObject.SetActive(true);
			purchaseButton.setEnable(true);
		}
		else{
			purchaseButton.gameObject.SetActive(false);
			boughtCheckBundle01.SetActive(true);
		}

		if (BundleSettings.unlockedBundle02 == false){
			purchaseButton2.gameObject.SetActive(true);
			purchaseButton2.setEnable(true);
		}
		else{
			purchaseButton2.gameObject.SetActive(false);
			boughtCheckBundle02.SetActive(true);
		}


		// The full version offer shows only when neither bundle is owned; owning either one
		// switches to the upgrade offer.
		if (BundleSettings.unlockedBundle01 == false && BundleSettings.unlockedBundle02 == false){
			buyCompleteVersion.SetActive(true);
			buyUpgrade.SetActive(false);

			purchaseButtonFullVersion.setEnable(true);
		}
		else{
			buyCompleteVersion.SetActive(false);
			buyUpgrade.SetActive(true);

			purchaseButtonUpgrade.setEnable(true);
		}

		purchaseButton2.setEnable(true);


		closeButton.setEnable(true);
		closeButton.gameObject.SetActive(true);

		// The restore button is hidden once both bundles are unlocked.
		if (BundleSettings.unlockedBundle01 && BundleSettings.unlockedBundle02) {

			restoreButton.gameObject.SetActive(false);
		}
		else{
			restoreButton.gameObject.SetActive(true);
			restoreButton.setEnable(true);
		}

		gameObject.SetActive(true);

		// Cancels any running fade, such as a fade-out from closePanel, before fading in; the
		// blend becomes clickable only when this fade completes.
		LeanTween.cancel(gameObject);
		LeanTween.alphaCanvas(gameObject.transform.GetComponent<CanvasGroup>(), 1f, 0.25f).setOnComplete(enableBlend);
		CameraDrag.setEnable(false);


	}


	/// <summary>
	/// Swaps the panel content for the parental gate of this bundle; any fade is cancelled and
	/// camera dragging stays off.
	/// </summary>
	public void openParentalGate(int bundleID){
		BundleSettings.destroyLoadingIndicator();
		LeanTween.cancel(gameObject);

		content.SetActive (false);
		parentalGate.showPanel (bundleID);
		CameraDrag.setEnable (false);
	}


	/// <summary>
	/// Returns the UI to the screen the panel was opened from, closes the panel, then requests the
	/// bundle from BundleSettings.
	/// </summary>
	public void purchaseBundle(int bundleID){
		if (lastlocation == "startpage"){
			UI.setStartpage();
		}
		else{
			UI.setLevelOverview();
		}
		closePanel();
		BundleSettings.getBundle(bundleID);
	}

	public void restoreBundle(){
		BundleSettings.restoreBundle();
	}

	public void enableBlend(){
		blend.setEnable(true);
	}
	public void closePanel(){
		BundleSettings.destroyLoadingIndicator ();
		// resetLevelOverview runs only after this 0.25 second fade-out; the remaining steps here
		// happen immediately.
		LeanTween.alphaCanvas(gameObject.transform.GetComponent<CanvasGroup>(), 0f, 0.25f).setOnComplete(resetLevelOverview);
		// IPA buttons are reset only while at least one bundle is still locked.
		if (BundleSettings.unlockedBundle01 == false || BundleSettings.unlockedBundle02 == false){
			if (lastlocation == "startpage"){
				openIPAButton.resetButton();
			}
			if (lastlocation == "overview"){
				overviewIPAButton.resetButton();
			}
		}
		closeButton.gameObject.SetActive(false);
		UI.showMoreAppsButton();
	}

	/// <summary>
	/// Final step of closing: deactivates the panel and disables the blend; camera dragging is
	/// re-enabled only when the panel was opened from the overview.
	/// </summary>
	public void resetLevelOverview(){
		UI.showPanel();
		gameObject.SetActive(false);
		blend.setEnable(false);
		if (lastlocation == "overview"){
			CameraDrag.setEnable(true);
		}

	}





}
