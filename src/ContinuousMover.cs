using UnityEngine;

/// <summary>
/// An object is constantly moved back and forth
/// between two positions (origin & target)
/// </summary>
public class ContinuousMover : MonoBehaviour
{
    public Vector3 target        = Vector3.up;
    public float speed           = 1.0f;
    public bool move             = false;
    public Vector3 origin;

    /// <summary>
    /// 1 heads to target, any other value heads to origin; starts at 1 so the first leg goes toward
    /// target.
    /// </summary>
    private int dir              = 1;
    /// <summary>
    /// Arrival threshold in local units; a speed high enough to step past it in one frame makes the
    /// object overshoot and oscillate around the end point.
    /// </summary>
    private float moveAccuracy   = 0.1f;

    /// <summary>
    /// When set, spins about rotAxis at rotSpeed full turns per second, e.g. 0.5 gives 180 degrees
    /// per second.
    /// </summary>
    public bool rotate;
    public Vector3 rotAxis;
    public float rotSpeed;


    void Start()
    {
        // Snaps to origin at start, so the first move always begins at origin even if the object
        // was placed elsewhere.
        transform.localPosition = origin;
    }

    void Update()
    {
        // If we're able to move
        if (move)
        {
            // Either go to origin or target depending on the dir value
            transform.localPosition += ((dir == 1 ? target : origin) - transform.localPosition).normalized * speed * Time.deltaTime;

            // If the distance between the origin and the current position is less than moveAccuracy unit
            if (Vector3.Distance(transform.localPosition, origin) < moveAccuracy)
            {
                // Then we should go towards the target
                dir = 1;
            }
            // If the distance between the target and the current position is less than moveAccuracy unit
            else if (Vector3.Distance(transform.localPosition, target) < moveAccuracy)
            {
                // Then we should go towards the origin
                dir = -1;
            }
        }

        // If we're able to rotate
        if (rotate)
        {
            // Rotate on its axis, rotSpeed time per second
            transform.Rotate(rotAxis, rotSpeed * Time.deltaTime * 360.0f);
        }
    }
}
