using UnityEngine;

/// <summary>
/// The level's rules holder, reached through singleton; userCar is the player's vehicle.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule singleton;
    public RMCRealisticMotorcycleController userCar;

    void Awake()
    {
        singleton = this;
    }
}
