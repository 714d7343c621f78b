using UnityEngine;

/// <summary>
/// Beside a ParkArea: when the vehicle parks here, its passenger gets off and stays in the area.
/// </summary>
public class ParkingGetOffArea : MonoBehaviour
{
    public void ParkngIn()
    {
        MotorDriverAnimator driver = GetComponent<ParkArea>().center.target.parent.GetComponent<MotorDriverAnimator>();
        if (driver.currentPassager == null)
        {
            return;
        }
        driver.currentPassager.SetParent(transform);
        driver.currentPassager = null;
    }
}
