/*
 * Counts colliders named "ParkCube" inside this trigger and keeps the last one that entered as
 * target. On exit, the count drops and target is cleared even if another cube is still inside;
 * ParkArea reads both fields.
 */
using UnityEngine;

public class ParkTriger : MonoBehaviour
{
    public int hitCount;
    public Transform target;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            hitCount++;
            target = other.transform;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            hitCount--;
            target = null;
        }
    }
}
