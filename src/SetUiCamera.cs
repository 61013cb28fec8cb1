using UnityEngine;

    public class SetUiCamera : MonoBehaviour
    {

        /// <summary>
        /// Expects a Canvas on this object. The camera is set once, then the component removes
        /// itself.
        /// </summary>
        private void Awake()
        {
            // Set the UI gameobject to worldCamera of type main.
            GetComponent<Canvas>().worldCamera = Camera.main;
            // Destory this script after refreshing the UI-gameobject.
            Destroy(this);
        }


    }
