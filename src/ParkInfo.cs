/*
 * A park progress bar: SetBar writes the 0 to 1 fraction from ParkArea into the Image fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkInfo : MonoBehaviour
{
    public Image bar;

    void Start()
    {

    }

    public void SetBar(float t)
    {
        bar.fillAmount = t;
    }
}
