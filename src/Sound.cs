using UnityEngine;

    /// <summary>
    /// Volume fades are driven by tweening the x position of a temporary object, whose x value is
    /// used as the volume.
    /// </summary>
    public class Sound : MonoBehaviour
    {
     
        private AudioSource sound;
        private GameObject volumeTrigger;
        private float targetVolume;

	    // Use this for initialization
	    private void Awake () 
	    {
            // Access the AudioSource of this gameobject
            sound = gameObject.GetComponent<AudioSource>();
            
	    }

        public void fadeVolume(float volume, float time)
        {
            targetVolume = volume;
            // A fade still running is dropped, so that its end can't destroy this fade's trigger.
            if (volumeTrigger)
            {
                LeanTween.cancel(volumeTrigger);
                Destroy(volumeTrigger);
            }
            // Create a trigger gameobject for the volume update tween
            volumeTrigger = new GameObject();
            volumeTrigger.name = "tirgger_" + name;
            // The x starts at the current volume, so the tween runs from it to the target, e.g.
            // 0.8 down to 0 over time seconds.
            volumeTrigger.transform.position = new Vector3(sound.volume, 0, 0);
            // Start the volume update tween
            LeanTween.moveLocalX(volumeTrigger, volume, time).setOnUpdate(onUpdateVolume).setOnComplete(onVolumeComplete);
        }

        private void onUpdateVolume(float volume)
        {
            if (sound) sound.volume = volume;
        }

        /// <summary>
        /// Runs when the tween ends. The source is stopped only for a target of 0 or below, so
        /// fading up leaves it playing.
        /// </summary>
        private void onVolumeComplete()
        {
            // Destroy the trigger gameobject
            if (volumeTrigger)
            {
                Destroy(volumeTrigger);
                volumeTrigger = null;         
            }
            // Stop the currently running AudioSource if volume is 0
            if (targetVolume <= 0) sound.Stop();
        }
    }
