/*
 * Set by the kayak once a gate is scored, so it counts once.
 */
using UnityEngine;

public class KayakGate : MonoBehaviour
{
    public bool passed;    
}
