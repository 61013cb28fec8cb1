/*
 * Sends a ball entering this trigger to the swing animation of either the player or the rival,
 * chosen by isRival.
 */
using UnityEngine;

public class TenninsRacketTrigger : MonoBehaviour
{
    public TennisPlayer player; 
    public TennisRival rival;
    public bool isRival;

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.name == "Ball")
        {
            if (!isRival)
            {
                player.returnBall();
            } else
            {
                rival.returnBall();
            }
        }
    }
}
