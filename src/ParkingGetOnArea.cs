using UnityEngine;

/// <summary>
/// Beside a ParkArea: when the vehicle parks here, the waiting passenger boards it.
/// </summary>
public class ParkingGetOnArea : MonoBehaviour
{
    public Transform passenger;

    public void ParkngIn()
    {
        Transform vehicle = GetComponent<ParkArea>().center.target.parent;
        vehicle.GetComponent<MotorDriverAnimator>().currentPassager = passenger;
        passenger.SetParent(vehicle);
    }
}
