/*
 * Drives a car dashboard. Turn-signal images follow the Horizontal input axis. Two needle pairs,
 * one on the UI and one on the car, turn from the user car's speed and engine RPM as fractions of
 * their maximums. All updates happen in LateUpdate and are skipped while there is no user car. A
 * context-menu action copies the z angle of solveTarget into TempAngle, giving a value that can be
 * typed into the min and max needle angles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
public class DashBoardShow : MonoBehaviour
{
    [Header("需要获取信息的RectTransform")]
    public RectTransform solveTarget;
    public float TempAngle;

    public RectTransform speedArrowUI; //车速的箭头UI
    public float MinSpeedArrowUIAngle; //车速UI角度
    public float MaxSpeedArrowUIAngle;//车速UI角度
    public RectTransform engineArrowUI;//转速的箭头UI
    public float MinEngineArrowUIAngle; //转速UI角度
    public float MaxEngineArrowUIAngle;//转速UI角度

    public RectTransform speedArrowCar;
    public float MinspeedArrowCarAngle; //车速CAR角度
    public float MaxspeedArrowCarAngle;//车速CAR角度
    public RectTransform engineArrowCar;
    public float MinEngineArrowCarAngle; //转速Car角度
    public float MaxEngineArrowCarAngle;//转速Car角度

    public List<Image> leftDirLights = new List<Image>();
    public List<Image> rightDirLights = new List<Image>();

    [ContextMenu("获取当前角度")]
    public void GetCurrentAngleZ()
    {
        // Wraps into 0..360: -30 becomes 330 and 30 stays 30.
        if (solveTarget)
            TempAngle = (solveTarget.eulerAngles.z % 360 + 360) % 360;
        else
            Debug.LogError("TransformTarget is null");
    }

    void Start()
    {
      
    }

    void Update()
    {

    }

    /// <summary>
    /// LateUpdate runs after every Update of the frame, so the needles read the car values as they
    /// stand at the end of the frame.
    /// </summary>
    private void LateUpdate()
    {
        // The ±0.1 band is a dead zone. An axis value of -0.05 lights neither side, and -0.2
        // lights the left side.
        if(CrossPlatformInputManager.GetAxis("Horizontal") < -0.1f)
        {
            turnDirLight(LightDirType.Left);
        }else if (CrossPlatformInputManager.GetAxis("Horizontal") > 0.1f)
        {
            turnDirLight(LightDirType.Right);
        }
        else
        {
            turnDirLight(LightDirType.Null);
        }


        setSpeedArrow();
        setEngineArrow();

    }

    /// <summary>
    /// Each image is enabled only for its own side, so Null turns off both lists and a side switch
    /// turns the other side off in the same call.
    /// </summary>
    private void turnDirLight(LightDirType dir)
    {
        foreach (var item in leftDirLights)
        {
            item.enabled = dir == LightDirType.Left;
        }

        foreach (var item in rightDirLights)
        {
            item.enabled = dir == LightDirType.Right;
        }
    }

    private void setSpeedArrow()
    {
        if (CarParkGameRule.singleton.userCar != null)
        {
            // LerpAngle clamps the fraction to 0..1 and turns the short way round. With min 120
            // and max -120, half speed gives 180, not 0, and any speed above maxSpeed stays at the
            // max angle.
            float SpeedArrowUIZ = Mathf.LerpAngle(MinSpeedArrowUIAngle, MaxSpeedArrowUIAngle, CarParkGameRule.singleton.userCar.Speed / CarParkGameRule.singleton.userCar.maxSpeed);
            // Only z is replaced, so any x and y tilt set on the needle is kept.
            speedArrowUI.localEulerAngles = new Vector3(speedArrowUI.localEulerAngles.x, speedArrowUI.localEulerAngles.y, SpeedArrowUIZ);

            float SpeedArrowCarZ = Mathf.LerpAngle(MinspeedArrowCarAngle, MaxspeedArrowCarAngle, CarParkGameRule.singleton.userCar.Speed / CarParkGameRule.singleton.userCar.maxSpeed);
            speedArrowCar.localEulerAngles = new Vector3(speedArrowCar.localEulerAngles.x, speedArrowCar.localEulerAngles.y, SpeedArrowCarZ);
        }
    }

    /// <summary>
    /// The fraction is EngineRPM/MaxEngineRPM for both engine needles.
    /// </summary>
    private void setEngineArrow()
    {
        if (CarParkGameRule.singleton.userCar != null)
        {
            // As with speed, RPM beyond MaxEngineRPM pins the needle at its max angle.
            float EngineArrowUIZ = Mathf.LerpAngle(MinEngineArrowUIAngle, MaxEngineArrowUIAngle, CarParkGameRule.singleton.userCar.EngineRPM / CarParkGameRule.singleton.userCar.MaxEngineRPM);
            engineArrowUI.localEulerAngles = new Vector3(engineArrowUI.localEulerAngles.x, engineArrowUI.localEulerAngles.y, EngineArrowUIZ);

            float EngineArrowCarZ = Mathf.LerpAngle(MinEngineArrowCarAngle, MaxEngineArrowCarAngle, CarParkGameRule.singleton.userCar.EngineRPM / CarParkGameRule.singleton.userCar.MaxEngineRPM);
            engineArrowCar.localEulerAngles = new Vector3(engineArrowCar.localEulerAngles.x, engineArrowCar.localEulerAngles.y, EngineArrowCarZ);
        }
    }
}
