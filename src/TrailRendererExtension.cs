using UnityEngine;

    public class TrailRendererExtension : MonoBehaviour
    {
        public TrailRenderer renderer;  // renderer for ghost/trail
        public string sortingLayer;     // sortinglayer name.
        public int sortingOrder;        // sorting in layer of choice.


        /// <summary>
        /// Applied once at Start, so later changes to these fields do not reach the renderer.
        /// </summary>
        void Start()
        {
            /*
             * Set sorting values for trail renderer
             */
            renderer.sortingLayerName = sortingLayer;
            renderer.sortingOrder = sortingOrder;
        }
    }
