using UnityEngine;

/// <summary>
/// On the vehicle: the passenger it carries, if any.
/// </summary>
public class MotorDriverAnimator : MonoBehaviour
{
    public Transform currentPassager;
}
