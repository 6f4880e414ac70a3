/*
 * Orbits a camera around a target on demand. PlayerRotation adds input to yaw and pitch, clamps
 * the pitch, and places the camera distance units behind the target and 2 units up in the rotated
 * frame. Last_Rotation copies the camera's current angles into the orbit state so the next input
 * continues from there. Start only sets yaw to -25 and clamps pitch; it does not move the camera.
 */
using UnityEngine;

/// <summary>
/// Orbit camera.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Camera/Orbit")]
public class RCC_CameraOrbit : MonoBehaviour
{

    public Transform target;
    public float distance = 10.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    /// <summary>
    /// Pitch limits in degrees, applied by ClampAngle after every input.
    /// </summary>
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    private Vector3 moveDirection = Vector3.zero;
    private float x = 0.0f;
    private float y = 0.0f;

    private Transform myTransform;
    private Transform cameraTransform;
    // Use this for initialization
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = -25;
        y = ClampAngle(y, yMinLimit, yMaxLimit);

        Quaternion rotation = Quaternion.Euler(y, x, 0);
        Vector3 position = rotation * new Vector3(0.0f, 2f, -distance) + target.position;

    }
    public void Last_Rotation()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x > 180 ? angles.x - 360 : angles.x;
    }


    float rotation1 = 0, rotation1_X = 0;
     
    public void PlayerRotation(float horizontal,float vertical)
    {
         rotation1 = vertical * 1f;
         // Horizontal input is scaled by 10 and vertical by 1; for example, input (0.5, 0.5) adds
         // 5° to yaw and takes 0.5° off pitch.
         rotation1_X = horizontal * 10f;

        x += rotation1_X;
        y -= rotation1;
        y = ClampAngle(y, yMinLimit, yMaxLimit);

        Quaternion rotation = Quaternion.Euler(y, x, 0);
        Vector3 position = rotation * new Vector3(0.0f, 2f, -distance) + target.position;

        transform.rotation = rotation;
        transform.position = position;
    }

    void LateUpdate()
    {
        if (target)
        {
        }


    }

    /// <summary>
    /// Wraps the angle once by 360 and then clamps it; for example, -370 becomes -10, which is
    /// already inside -20 to 80.
    /// </summary>
    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
