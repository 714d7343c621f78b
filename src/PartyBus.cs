/*
 * Applies a car's garage record to this vehicle. Awake reads the car index from the object name,
 * builds CarName, runs FreashPartyBusSurface and subscribes to the garage notifications.
 * FreashPartyBusSurface reads the record through Main and sets the body texture, the wheels
 * (prefab swap or texture), the visible rails from the count of unlocked borad_list entries, lan's
 * scale and the motorcycle controller's stats scaled by nowLevel. ChangeColor and ChangeWheel take
 * the sending button's item before refreshing. SetFirstState switches the first-person visuals.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class PartyBus : MonoBehaviour
{
    public Material body;
    public Material wheel;

    public GameObject[] WheelOBJ;
    public GameObject[] borads;
    public GameObject[] boradHolders;

    public string CarName = "car1";
    public int carIndex = 1;

    public Transform lan;
    
    public GDECarData cardata;

    //skidmark
    public RMCSkidmarks skidmarks;

    public float wheelWidth = 0.275f;

    //FirstView
    MotorDriverAnimator target;
    public GameObject FirstViewHideOBJ;
    public GameObject FirstViewHideOBJ2;
    /// <summary>
    /// Its active state doubles as the record of which view is current.
    /// </summary>
    public GameObject FirstViewShowOBJ;
    public Camera FirstCamera;
    /// <summary>
    /// Renderers are toggled only when the requested view differs from the current one; the current
    /// passenger's renderers are toggled with the body.
    /// </summary>
    public void SetFirstState(bool firstView)
    {
        if (!target) 
        {
            // Fetched lazily on first use.
            target = gameObject.GetComponent<MotorDriverAnimator>();
        }
        if (FirstViewShowOBJ.activeInHierarchy != firstView)
        {
            var renderers = FirstViewHideOBJ.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var item in renderers)
            {
                item.enabled = !firstView;
            }
            if (target.currentPassager)
            {
                FirstViewHideOBJ2 = target.currentPassager.gameObject;
                renderers = FirstViewHideOBJ2.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (var item in renderers)
                {
                    item.enabled = !firstView;
                }
            }

           
        }
        FirstViewShowOBJ.SetActive(firstView);
    }

    void Awake()
    {
        // Reads the fourth character of the name: "car3" gives 3. A non-digit leaves carIndex 0
        // through TryParse, and a name shorter than four characters throws.
        int.TryParse(gameObject.name.Substring(3, 1), out carIndex);
        CarName = "car" + carIndex;

        FreashPartyBusSurface();

        // Subscribes under names that match the handler methods below.
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");

        //skidmark
        if (FindObjectOfType(typeof(RMCSkidmarks)))
        {
            // Skid marks take this vehicle's wheel width.
            skidmarks = FindObjectOfType(typeof(RMCSkidmarks)) as RMCSkidmarks;
            skidmarks.markWidth = wheelWidth;
        }

    }

    /// <summary>
    /// The item chosen in the garage (the sender's data) becomes the car's paint or wheels.
    /// </summary>
    void ChangeColor(NotificationCenter.Notification note)
    {
        if (cardata != null)
        {
            cardata.nowpaint = ((ItemBuyButton)note.sender).data;
        }
        FreashPartyBusSurface();
    }

    void ChangeWheel(NotificationCenter.Notification note)
    {
        if (cardata != null)
        {
            cardata.nowwheel = ((ItemBuyButton)note.sender).data;
        }
        FreashPartyBusSurface();
    }

    /// <summary>
    /// The rails count the unlock flags in borad_list, which shares the item records.
    /// </summary>
    void ChangeBoard()
    {
        FreashPartyBusSurface();
    }

    public void FreashPartyBusSurface()
    {
        Dictionary<string, object> alldata = Main.Sington().GetGameData();

        // cardata stays null when the record is not found, and then nothing below is applied.
        alldata.TryGetCustom(CarName, out cardata);

        if (cardata != null)
        {
            Texture tex = Resources.Load("CarTex/" + cardata.nowpaint.resouce) as Texture;
            body.SetTexture("_MainTex", tex);

            Debug.Log("CarTex/" + cardata.nowwheel.resouce);
            // Wheels are either separate objects replaced by a prefab or one shared material given
            // a texture.
            if (WheelOBJ.Length>0)
            {
                for (int i = 0; i < WheelOBJ.Length; i++)
                {
                    // Each new wheel copies the old one's parent, position, scale and rotation;
                    // the array then holds the new object, so the next refresh replaces it in
                    // turn.
                    GameObject obj = Instantiate(Resources.Load<GameObject>("CarTex/" + cardata.nowwheel.resouce));
                    obj.transform.parent = WheelOBJ[i].transform.parent;
                    obj.transform.position = WheelOBJ[i].transform.position;
                    obj.transform.localScale = WheelOBJ[i].transform.localScale;
                    obj.transform.localRotation = WheelOBJ[i].transform.localRotation;

                    Destroy(WheelOBJ[i]);

                    WheelOBJ[i] = obj;
                }
            }
            else
            {
                tex = Resources.Load("CarTex/" + cardata.nowwheel.resouce) as Texture;
                wheel.SetTexture("_MainTex", tex);
            }


            if (borads.Length>0)
            {
                int number = 0;

                // With three records and two unlocked, number is 2: rails 0 and 1 show, and only
                // holder 1 stays active; boradHolders must be at least as long as borads.
                for (int i = 0; i < cardata.borad_list.Count; i++)
                {
                    if (cardata.borad_list[i].isunlcok) number++;
                }

                for (int i = 0; i < borads.Length; i++)
                {
                    if (i < number)
                    {
                        borads[i].SetActive(true);
                    }
                    else
                    {
                        borads[i].SetActive(false);
                    }
                    boradHolders[i].SetActive(false);
                }

                if (number > 0)
                {
                    boradHolders[number - 1].SetActive(true);
                }

                if (lan != null)
                {
                    // Sets lan height to unlocked rails over five; 2 rails gives 0.4.
                    lan.localScale = new Vector3(lan.localScale.x, number / 5f, lan.localScale.z);
                }
            }
           

            var motor = GetComponent<RMCRealisticMotorcycleController>();

            if (motor != null)
            {
                // Steering and top speed grow by nowLevel steps: handl 30, handlAdd 2 and nowLevel
                // 3 give 36.
                motor.SteerAngle = cardata.handl + cardata.nowLevel * cardata.handlAdd;
                motor.highSpeedSteerAngle = cardata.SteerAngle;
                motor.highSpeedSteerAngleAtSpeed = cardata.highSpeed;
                motor.maxSpeed = cardata.speed + cardata.nowLevel * cardata.speedAdd;
                motor.EngineTorque = cardata.EngineTorque;
                motor.fullStateSpeed = cardata.fullStateSpeed;
            }
        }
    }
}
