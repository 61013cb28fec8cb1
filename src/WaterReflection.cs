/*
 * Scatters 20 copies of a template sprite at random positions under particleHolder for a water
 * reflection, and schedules a fresh set again and again. Each round first destroys the previous
 * copies.
 */
using UnityEngine;

public class WaterReflection : MonoBehaviour
{
    public string sortingLayerName;
    public int sortingOder;
    public GameObject masterParticle;
    public Transform particleHolder;



    // Use this for initialization
    void Start()
    {
        initReflection();
    }

    void clearPaticles()
    {
        // Destroy takes effect at the end of the frame, so the old children are gone before the
        // next round.
        foreach (Transform child in particleHolder)
        {
            Destroy(child.gameObject);
        }
    }

    void initReflection()
    {
        clearPaticles();
        // Each copy gets the configured sorting layer and order so it draws at the intended depth.
        for (int i = 0; i < 20; i++)
        {
            GameObject particle = Instantiate(masterParticle);
            particle.gameObject.SetActive(true);
            SpriteRenderer spriteRenderer = particle.GetComponent<SpriteRenderer>();
            spriteRenderer.sortingLayerName = sortingLayerName;
            spriteRenderer.sortingOrder = sortingOder;
            particle.transform.SetParent(particleHolder);
            // Local x ranges over 0 to 91 and y over 0 down to -3 within the holder.
            float xPos = Random.Range(0f, 91f);
            float yPos = Random.Range(0f, -3f);
            particle.transform.localPosition = new Vector3(xPos, yPos, 0);
        }
        // The next round is scheduled after a random 1 to 2.5 seconds.
        float delay = Random.Range(1f, 2.5f);
        InvokeRepeating("initReflection", delay, 0f);
    }


}
