/*
 * Logs the name of every collider that enters this trigger.
 */
using UnityEngine;

public class VolleyballTrigger : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D coll)
    {
        print(coll.name);
    }
}
