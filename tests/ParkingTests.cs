/*
 * Tests the parking pieces. These are trigger zones that count a car's ParkCube, and areas that
 * time a car held still in their centre, then report success or board or drop a passenger. The
 * tilt input, the dashboard, the touch camera and the stored control choice are covered too. A
 * test car is a rigidbody with a driver animator and one child collider named ParkCube. An area
 * has a centre trigger and four side triggers, and the tests feed them colliders by sending
 * trigger messages directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

public class ParkingTests : GameTest
{
    static Rigidbody Vehicle()
    {
        Rigidbody car = Make("Car").AddComponent<Rigidbody>();
        car.gameObject.AddComponent<MotorDriverAnimator>();
        // The root has no collider, so this child is the first collider Enter finds.
        Make("ParkCube", car.gameObject).AddComponent<Collider>();
        return car;
    }

    /// <summary>
    /// extra adds a component of that type to the area, such as a get-on or get-off handler or a
    /// Recorder.
    /// </summary>
    static ParkArea Area(bool bus, System.Type extra = null)
    {
        GameObject g = Make("Area", null, false);
        ParkArea area = g.AddComponent<ParkArea>();
        area.busParkingArea = bus;
        if (extra != null) g.AddComponent(extra);
        area.center = Make("Center", g).AddComponent<ParkTriger>();
        area.Sides = Enumerable.Range(0, 4).Select(i => Make("Side", g).AddComponent<ParkTriger>()).ToArray();
        g.SetActive(true);
        return area;
    }

    static void Enter(ParkTriger t, Rigidbody car, bool enter = true)
    {
        // Sends the enter or exit message with the car's first collider, which is its ParkCube.
        t.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", car.GetComponentsInChildren<Collider>()[0]);
    }

    [Fact]
    public void TriggerCountsParkCubesOnly()
    {
        ParkTriger t = Make("Trigger").AddComponent<ParkTriger>();
        Rigidbody car = Vehicle();
        Collider wall = Make("Wall").AddComponent<Collider>();
        Enter(t, car);
        // A collider not named ParkCube is ignored, so the count stays at 1.
        t.SendMessage("OnTriggerEnter", wall);
        Assert.Equal(1, t.hitCount);
        Assert.Equal("ParkCube", t.target.name);
        t.SendMessage("OnTriggerExit", wall);
        Enter(t, car, false);
        Assert.Equal(0, t.hitCount);
        Assert.Null(t.target);
    }

    [Fact]
    public void ParkingStillInTheCentreSucceedsOnce()
    {
        Recorder complete = Recorder.Observe("ParkComplete");
        ParkArea area = Area(true, typeof(Recorder));
        Rigidbody car = Vehicle();
        Enter(area.center, car);
        // After 1 s still in the centre the progress bar is at 0.45. After 2.2 s parking succeeds,
        // the bar is removed, ParkComplete is posted once and the area itself receives ParkOK with
        // the ParkCube.
        Frames(10);
        Assert.Equal(0.45f, Object.FindObjectOfType<ParkInfo>().bar.fillAmount, 3);
        Frames(12);
        Assert.True(area.succeed);
        Assert.Null(Object.FindObjectOfType<ParkInfo>());
        Assert.Single(complete.heard);
        Assert.Equal(new object[] { car.transform.GetChild(0).gameObject }, area.GetComponent<Recorder>().heard);
    }

    [Fact]
    public void PassengersBoardAndGetOff()
    {
        Rigidbody car = Vehicle();
        ParkArea on = Area(false, typeof(ParkingGetOnArea));
        Transform passenger = Make("Passenger").transform;
        on.GetComponent<ParkingGetOnArea>().passenger = passenger;
        Enter(on.center, car);
        // After 2.2 s the passenger is handed to the driver animator and parented to the car; the
        // get-off area later clears it and parents it to itself.
        Frames(22);
        Assert.Same(passenger, car.GetComponent<MotorDriverAnimator>().currentPassager);
        Assert.Same(car.transform, passenger.parent);
        ParkArea off = Area(false, typeof(ParkingGetOffArea));
        Enter(off.center, car);
        Frames(22);
        Assert.Null(car.GetComponent<MotorDriverAnimator>().currentPassager);
        Assert.Same(off.transform, passenger.parent);
    }

    [Fact]
    public void ASideTouchedOrMovingResetsTheTimeAndLeavingRemovesTheBar()
    {
        ParkArea area = Area(true);
        Rigidbody car = Vehicle();
        Enter(area.center, car);
        Frames(5);
        // Touching a side resets the held time to 0.
        Enter(area.Sides[2], car);
        Frames(1);
        Assert.Equal(0, area.time);
        Enter(area.Sides[2], car, false);
        // Speed 1 along z resets the time, while a vertical speed of 3 lets it grow, so vertical
        // movement is not counted.
        car.velocity = new Vector3(0, 0, 1);
        Frames(1);
        Assert.Equal(0, area.time);
        car.velocity = new Vector3(0, 3, 0);
        Frames(1);
        Assert.True(area.time > 0);
        // Leaving the centre removes the progress bar.
        Enter(area.center, car, false);
        Frames(1);
        Assert.Null(Object.FindObjectOfType<ParkInfo>());
    }

    [Fact]
    public void TiltFeedsOneSharedAxisAndTheDashboardLightsTheSignalsAndMovesTheNeedles()
    {
        GameObject rule = Make("Rule", null, false);
        RMCRealisticMotorcycleController car = rule.AddComponent<RMCRealisticMotorcycleController>();
        rule.AddComponent<CarParkGameRule>().userCar = car;
        rule.SetActive(true);
        car.Speed = 30;
        car.maxSpeed = 120;
        car.EngineRPM = 3000;
        car.MaxEngineRPM = 6000;
        Make("Tilt").AddComponent<AccelerometerAxis>().gyroTiltMultiplier = 1;
        // Two axis components with multiplier 1 feed one shared Horizontal axis, which ends at
        // 0.05, the last tilt, not 0.1.
        Make("SameTilt").AddComponent<AccelerometerAxis>().gyroTiltMultiplier = 1;
        DashBoardShow d = Make("Dash").AddComponent<DashBoardShow>();
        d.speedArrowUI = (RectTransform)Make("SpeedUI").transform;
        d.speedArrowCar = (RectTransform)Make("SpeedCar").transform;
        d.engineArrowUI = (RectTransform)Make("EngineUI").transform;
        d.engineArrowCar = (RectTransform)Make("EngineCar").transform;
        d.MaxSpeedArrowUIAngle = 160;
        d.MaxspeedArrowCarAngle = 80;
        d.MaxEngineArrowUIAngle = 120;
        d.MaxEngineArrowCarAngle = 100;
        Image left = Make("Left").AddComponent<Image>(), right = Make("Right").AddComponent<Image>();
        d.leftDirLights.Add(left);
        d.rightDirLights.Add(right);
        // A tilt of -0.5 lights the left signals, 0.5 the right ones, and 0.05 neither.
        foreach (var (tilt, l, r) in new[] { (-0.5f, true, false), (0.5f, false, true), (0.05f, false, false) })
        {
            Host.SetAcceleration(new Vector3(tilt, 0, 0));
            Frames(1);
            Assert.Equal(new[] { l, r }, new[] { left.enabled, right.enabled });
        }
        // Needles turn by the fraction of the maximum. Speed 30 / 120 = 0.25 gives 160 × 0.25 = 40
        // and 80 × 0.25 = 20. RPM 3000 / 6000 = 0.5 gives 60 and 50.
        Near(new Vector3(40, 20, 60), new Vector3(d.speedArrowUI.localEulerAngles.z, d.speedArrowCar.localEulerAngles.z, d.engineArrowUI.localEulerAngles.z));
        Assert.Equal(50, d.engineArrowCar.localEulerAngles.z, 3);
        d.solveTarget = d.speedArrowCar;
        // GetCurrentAngleZ copies solveTarget's z angle, 20, into TempAngle.
        d.GetCurrentAngleZ();
        Assert.Equal(20, d.TempAngle, 3);
        Assert.Equal(0.05f, CrossPlatformInputManager.GetAxis("Horizontal"));
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void CameraTurnsWithTouchDriftsKeepsItsPitchAndResets()
    {
        Screen.width = 640;
        // With a screen width of 640, the camera speed is expected to be 1.
        CameraTouchCtrl cam = Make("Camera").AddComponent<CameraTouchCtrl>();
        cam.angle = new Vector3(30, 0, 0);
        ETCInput.SetAxis("TX", 10);
        ETCInput.SetAxis("TY", 1000);
        // One frame with TX 10 and TY 1000 moves the stored angle from (30, 0, 0) to (2, 0.7, 0),
        // while the transform has turned halfway there, to (1, 0.35, 0).
        Frames(1);
        Assert.Equal(1, cam.speed);
        Near(new Vector3(2, 0.7f, 0), cam.angle);
        Near(new Vector3(1, 0.35f, 0), cam.transform.eulerAngles);
        // A large opposite TY clamps the pitch at 89.
        ETCInput.SetAxis("TY", -1000);
        Frames(1);
        Assert.Equal(89, cam.angle.x);
        // ResetCamera restores the starting angle.
        NotificationCenter.DefaultCenter.PostNotification(cam, "ResetCamera");
        Assert.Equal(new Vector3(30, 0, 0), cam.angle);
    }

    [Fact]
    public void ControlChoiceIsStoredAndShownAlone()
    {
        PlayerPrefs.SetInt("CtrlType", 2);
        GameObject g = Make("Choose", null, false);
        CtrlChoose c = g.AddComponent<CtrlChoose>();
        c.yess = new[] { Make("A"), Make("B"), Make("C") };
        g.SetActive(true);
        Frames(1);
        // A stored type of 2 shows only the third marker. Choose2 stores 1 and Choose1 shows the
        // first, so each choice saves its index counted from zero.
        Assert.Equal(new[] { false, false, true }, c.yess.Select(y => y.activeSelf));
        c.Choose2();
        Assert.Equal(1, PlayerPrefs.GetInt("CtrlType"));
        Assert.Equal(new[] { false, true, false }, c.yess.Select(y => y.activeSelf));
        c.Choose1();
        Assert.True(c.yess[0].activeSelf);
    }
}
