/*
 * Orbits the camera with two touch axes. Input moves a target angle, the pitch is held between 2
 * and 89 degrees, and the shown rotation eases toward that target each frame. A "ResetCamera"
 * notification puts the target back to the angle it had at start.
 */
using UnityEngine;

public class CameraTouchCtrl : MonoBehaviour
{
    public float speed = 0.5f;
    public Vector3 angle = Vector3.zero;
    private Vector3 nowAngle;
    private Vector3 oldAngle;

    float scale;
    void Start ( ) {
        oldAngle = angle;
        NotificationCenter.DefaultCenter.AddObserver(this , "ResetCamera");
        // Speed is scaled by 1280 over the screen width, so on a 640-pixel-wide screen a speed of
        // 0.5 becomes 1.
        speed = 1280f / Screen.width * speed;
    }

    void ResetCamera ( NotificationCenter.Notification note ) {
        nowAngle.y -= ((int)(nowAngle.y / 360))*360;
        angle = oldAngle;
        nowAngle = angle;
    }


    void Update ( ) {
        var touchX = ETCInput.GetAxis("TX"); var touchY = ETCInput.GetAxis("TY");
        angle.y += touchX * speed * Time.deltaTime;
        // Yaw drifts 3 degrees per second even with no touch input.
        angle.y -= 3 * Time.deltaTime;
        angle.x -= touchY * speed * Time.deltaTime;
        if ( angle.x > 89f ) {
            angle.x = 89f;
        }
        if ( angle.x<2f ) {
            angle.x = 2f;
        }
        // Lerp with 5 times deltaTime closes about a twelfth of the gap per frame at 60 fps.
        nowAngle = Vector3.Lerp(nowAngle , angle , 5f * Time.deltaTime);
        transform.eulerAngles = nowAngle;
    }
}
