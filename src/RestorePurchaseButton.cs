/*
 * Restores the purchased bundle through the bundle preview panel and shows the restore button's
 * caption.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestorePurchaseButton : ButtonBase {

  public BundlePreviewPanel bundlePreviewPanel;
  public Text label;

  // Use this for initialization
  void Start () {
    callback = restore;
  }

  void restore() {
    bundlePreviewPanel.restoreBundle();
    // Calls setEnable(true) after each restore request.
    setEnable(true);
  }

  /// <summary>
  /// The caption is looked up in ContentData by the key "restorePurchaseButtonLabel". It is set
  /// only when this method is called, not in Start.
  /// </summary>
  public void setLabel() {
    label.text = ContentData.getLabelText ("restorePurchaseButtonLabel");
  }
}
