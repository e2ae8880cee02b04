/*
 * Moves the object back and forth along a horizontal axis while active is true, easing toward a
 * target point and turning around near it. Each frame it translates by direction times speed times
 * deltaTime, then measures the distance to currentDestination. Within 5 units it slows. Within 1
 * unit it flips direction, restores maxSpeed and swaps the target between destinationA and
 * destinationB.
 */
using UnityEngine;

public class MovingTargetBehavior_Horizontal : MonoBehaviour
{
    /// <summary>
    /// Only Vector3.right and Vector3.left get the distance check and turnaround; any other value
    /// keeps translating with no reversal.
    /// </summary>
    public Vector3 direction = Vector3.right;
    public bool active;

    public float maxSpeed = 12f;

    public Vector3 destinationA;
    public Vector3 destinationB;

    /// <summary>
    /// Swapped only on an exact match with destinationA or destinationB; a value equal to neither
    /// never changes, so every leg aims at that same point.
    /// </summary>
    public Vector3 currentDestination;

    public float speed;

    /// <summary>
    /// Holds the last measured distance to currentDestination, written on each active frame but not
    /// read in this class.
    /// </summary>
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
            // Translate uses local axes by default, while the distance check below uses world
            // position.
            transform.Translate(direction * (speed * Time.deltaTime));

            if (direction == Vector3.right)
            {
                float distanceToTarget = Vector3.Distance(currentDestination, transform.position);
                NEEDtoSEEDISTANCE = distanceToTarget;

                // Slows by 1% per sixtieth of a second at any frame rate, so speed 12 drops to
                // about 6.6 after one second.
                if (distanceToTarget < 5 && distanceToTarget > 1)
                {
                    speed = speed * Mathf.Pow(0.99f, 60f * Time.deltaTime);

                    // The 0.5 floor keeps the object creeping forward, so it can still reach the
                    // 1-unit turnaround.
                    if (speed < 0.5f)
                        speed = 0.5f;
                }
                else if (distanceToTarget <= 1)
                {
                    // The new direction is not taken from where the next destination lies; it
                    // simply flips.
                    direction = Vector3.left;
                    speed = maxSpeed;

                    if (currentDestination == destinationA)
                        currentDestination = destinationB;
                    else if (currentDestination == destinationB)
                        currentDestination = destinationA;

                }
            }
            else if (direction == Vector3.left)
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
                    direction = Vector3.right;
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
