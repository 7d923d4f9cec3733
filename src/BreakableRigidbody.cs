/*
 * Checks whether an impact exceeds relative speed 1, but takes no action on it.
 */
using UnityEngine;

public class BreakableRigidbody : MonoBehaviour {
    public float force;
    void OnCollisionEnter(Collision coll)
    {
        if (coll.relativeVelocity.magnitude > 1)
        {
        }
    }
}
