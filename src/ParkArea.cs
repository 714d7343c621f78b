/*
 * Decides when a vehicle has parked. The center trigger must be hit, all four side triggers clear,
 * and the vehicle's flat speed below 0.1. While that holds, time builds toward completeTime and a
 * ParkInfo bar loaded from Resources shows the progress. On success, a bus area sends ParkOK and
 * posts ParkCompleteSendMessge; other areas call ParkngIn on their get-on and get-off components.
 * After success, Update does nothing.
 */
using UnityEngine;

public class ParkArea : MonoBehaviour
{
    public ParkTriger[] Sides;
    public ParkTriger center;
    public float angle;
    public float time;
    public float progress;
    public bool succeed;
    private float targetSpeed;
    public ParkInfo bar;
    public ParkingGetOnArea parkingGetOnArea;
    public ParkingGetOffArea parkingGetOffArea;

    public float completeTime = 2;
    public string ParkCompleteSendMessge="ParkComplete";
    public bool busParkingArea=true;

    void Start()
    {
        // Non-bus areas take these from the same object; either one may be absent.
        if (!busParkingArea)
        {
            parkingGetOnArea = gameObject.GetComponent<ParkingGetOnArea>();
            parkingGetOffArea = gameObject.GetComponent<ParkingGetOffArea>();
        }

    }


    void Update()
    {
        if (succeed)
        {
            return;
        }

        if (center.hitCount > 0 && !succeed)
        {
            // The speed comes from the Rigidbody on the trigger target's parent, with the vertical
            // part removed so bumps do not count as moving.
            Vector3 targetVec = center.target.parent.GetComponent<Rigidbody>().velocity;
            targetVec.y = 0;
            targetSpeed = targetVec.magnitude;

            // Sides must hold at least four triggers.
            if (Sides[0].hitCount == 0 && Sides[1].hitCount == 0 && Sides[2].hitCount == 0 && Sides[3].hitCount == 0 && center.hitCount > 0 && targetSpeed < 0.1f)
            {
                if (!bar)
                {
                    
                    bar = ((GameObject)Instantiate(Resources.Load("ParkInfo"))).GetComponent<ParkInfo>();
                }

                // With completeTime 2, about two seconds of still frames are needed; after one
                // second, progress reaches 0.5.
                time += Time.deltaTime;
                if (time >= completeTime)
                {
                    time = completeTime;
                    succeed = true;
                    if (bar)
                    {
                        Destroy(bar.gameObject);
                    }

                    if (busParkingArea)
                    {
                        gameObject.SendMessage("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);
                        NotificationCenter.DefaultCenter.PostNotification(this, ParkCompleteSendMessge);
                    }
                    else
                    {
                        if (parkingGetOffArea != null)
                        {
                            parkingGetOffArea.ParkngIn();
                        }

                        if (parkingGetOnArea != null)
                        {
                            parkingGetOnArea.ParkngIn();
                        }
                    }
                }
                // Shows the progress from the previous frame, since progress is updated below.
                bar.SetBar(progress);
            }
            else
            {
                // Any break in the conditions restarts the count from zero.
                time = 0;
            }

            progress = time / completeTime;
        }
        else
        {
            // Leaving the center removes the bar.
            if (bar)
                Destroy(bar.gameObject);
        }

    }
}
