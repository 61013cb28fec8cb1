/*
 * Makes this button close the bundle preview panel by assigning the panel's closePanel method as
 * its inherited callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseBundlePreviewButton : ButtonBase {

  public BundlePreviewPanel bundlePreviewPanel;

  // Use this for initialization
  void Start () {
    callback = bundlePreviewPanel.closePanel;
  }
}
