// Stand-in for Realistic Motorcycle Controller (vehicle physics): its settings and readings only; nothing is simulated here.
using UnityEngine;

public class RMCRealisticMotorcycleController : MonoBehaviour
{
    public float SteerAngle;
    public float highSpeedSteerAngle;
    public float highSpeedSteerAngleAtSpeed;
    public float maxSpeed;
    public float EngineTorque;
    public float fullStateSpeed;
    public float Speed;
    public float EngineRPM;
    public float MaxEngineRPM;
}

public class RMCSkidmarks : MonoBehaviour
{
    public float markWidth;
}
