// Stand-in for the third-party car controller RCCCarControllerV2: while enabled it drives its
// Rigidbody from the Vertical and Horizontal axes, never faster than maxspeed.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float maxspeed = 20f;
    public float acceleration = 8f;
    public float steerSpeed = 60f;

    void FixedUpdate()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        float throttle = Input.GetAxis("Vertical"), steer = Input.GetAxis("Horizontal");
        transform.Rotate(0, steer * steerSpeed * Time.deltaTime, 0);
        Vector3 v = rb.velocity + transform.forward * throttle * acceleration * Time.deltaTime;
        rb.velocity = v.magnitude > maxspeed ? v.normalized * maxspeed : v;
    }
}
