using UnityEngine;

    public class CheckMainCamera : MonoBehaviour
    {
	    /// <summary>
	    /// Keeps only the copy on the main camera. Any other copy removes its whole object.
	    /// </summary>
	    private void Awake () 
	    {
            // If this gameObject is not attached to the camera destroy is.
            if (Camera.main.gameObject != gameObject)
            {
                Destroy(gameObject);
            }
	    }
    }
