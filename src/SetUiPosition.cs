using UnityEngine;
using UnityEngine.UI;

    public class SetUiPosition : MonoBehaviour
    {

        public GameObject kanuSprite;   // kanu-Gameobject.
        
       public float yOffset;            // y-offset for text.

      
        /// <summary>
        /// Only y changes and x keeps its anchored value. The y is the object's viewport fraction
        /// plus yOffset, so an object mid-screen gives 0.5 + yOffset. Runs once, since the
        /// component then removes itself.
        /// </summary>
        public void setPosition()
        {
            /*
             * Sets the position of the dollar text.
             * Transform the kanu-vector to an viewport-vector.
             * Set position to viewport-vector and yOffset
             */
            GetComponent<RectTransform>().anchoredPosition = new Vector2(GetComponent<RectTransform>().anchoredPosition.x,
                Camera.main.WorldToViewportPoint(kanuSprite.transform.position).y + yOffset);
            Destroy(this);  // Destory this script after refreshing dollar-position
        }

    }
