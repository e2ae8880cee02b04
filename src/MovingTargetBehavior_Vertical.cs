/*
 * Moves the object up and down between destinationA and destinationB while active is true, slowing
 * near the current target and reversing within 1 unit of it. Each frame translates by direction
 * times speed times deltaTime, then the vertical direction decides which slowdown range applies.
 * Reaching a target resets speed to maxSpeed and swaps currentDestination to the other point.
 * Setting direction to anything but up or down leaves the object moving with no turnaround.
 */
using UnityEngine;

public class MovingTargetBehavior_Vertical : MonoBehaviour
{
    public Vector3 direction = Vector3.down;
    public bool active;

    public float maxSpeed = 12f;

    public Vector3 destinationA;
    public Vector3 destinationB;

    public Vector3 currentDestination;

    public float speed;

    public float NEEDtoSEEDISTANCE;

    // Use this for initialization
    void Start()
    {
        speed = maxSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            // Translate uses local axes by default, while the distances below use world position.
            transform.Translate(direction * (speed * Time.deltaTime));

            if (direction == Vector3.down)
            {
                float distanceToTarget = Vector3.Distance(currentDestination, transform.position);
                NEEDtoSEEDISTANCE = distanceToTarget;

                // Downward legs start slowing within 4 units, but upward legs within 5.
                if (distanceToTarget < 4 && distanceToTarget > 1)
                {
                    // The factor is 0.99 raised to sixty times deltaTime, so after half a second
                    // of slowing, speed 12 drops to about 12 × 0.74 ≈ 8.9 at any frame rate.
                    speed = speed * Mathf.Pow(0.99f, 60f * Time.deltaTime);
                    if (speed < 0.5f)
                        speed = 0.5f;
                }
                else if (distanceToTarget <= 1)
                {
                    // The reversal ignores where the next destination lies, so the next leg heads
                    // toward it only if it sits on the opposite side.
                    direction = Vector3.up;
                    speed = maxSpeed;

                    // If currentDestination equals neither point, it is left unchanged and the
                    // object turns back toward the same target.
                    if (currentDestination == destinationA)
                        currentDestination = destinationB;
                    else if (currentDestination == destinationB)
                        currentDestination = destinationA;
                }
            }
            else if (direction == Vector3.up)
            {
                float distanceToTarget = Vector3.Distance(currentDestination, transform.position);
                NEEDtoSEEDISTANCE = distanceToTarget;

                if (distanceToTarget < 5 && distanceToTarget > 1)
                {
                    speed = speed * Mathf.Pow(0.99f, 60f * Time.deltaTime);

                    if (speed < 0.5f)
                        speed = 0.5f;
                }
                else if (distanceToTarget <= 1)
                {
                    direction = Vector3.down;
                    speed = maxSpeed;

                    if (currentDestination == destinationA)
                        currentDestination = destinationB;
                    else if (currentDestination == destinationB)
                        currentDestination = destinationA;

                }
            }
        }
    }
}
