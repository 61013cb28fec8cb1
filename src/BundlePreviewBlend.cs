/*
 * Closes the preview panel on a pointer press, only while enabled; the panel enables it after
 * fading in.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BundlePreviewBlend : MonoBehaviour, IPointerDownHandler {

	public BundlePreviewPanel previewPanel;
	public bool enable = false;

	public void OnPointerDown (PointerEventData eventData){
		if (enable ==true){
			previewPanel.closePanel();
			setEnable(false);
		}
	}

	public void setEnable(bool isEnable){
		enable=isEnable;
	}
}
