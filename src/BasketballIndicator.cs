using UnityEngine;
using UnityEngine.UI;


public class BasketballIndicator : MonoBehaviour {

    public Image arrow;
    public Image line;

    private Vector3 defaultArrowPos;
    private float defaultLineWidth;

	void Start () {
        defaultArrowPos = arrow.transform.localPosition; //Indicator Pfeil am Wurfkreis (nicht wichtig)
        defaultLineWidth = line.rectTransform.rect.width;   //Wurflinie diejenige, die in UI angezeigt wird
        hideIndicator();
    }

    public void hideIndicator() {
        this.gameObject.SetActive(false);
    }

    public void showIndicator() {
        this.gameObject.SetActive(true);
    }

    //Sorgt dafür, dass eine sichtbare Wurflinie & Pfeil erstellt wird
    public void setIndicator(Quaternion rota, float distance) {
        this.transform.rotation = rota;
        // The arrow moves 1.5 units for each unit of distance. The line is 2x the distance wide
        // and is centred halfway to the arrow.
        float arrowPosition = defaultArrowPos.x + distance * 1.5f;

        LeanTween.moveLocalX(arrow.gameObject, 50f + arrowPosition, 0f).setEase(LeanTweenType.easeOutQuad);
        line.rectTransform.sizeDelta = new Vector2(distance * 2f, line.rectTransform.sizeDelta.y);
        LeanTween.moveLocalX(line.gameObject, 50f + (arrowPosition / 2f), 0f).setEase(LeanTweenType.easeOutQuad);
    }
}
