/*
 * Steers the car between three lanes from device tilt. Each frame, but only while the controller
 * reports started and the collider has not flagged a hit, it reads the x axis of the
 * accelerometer. Past ±0.21 it eases the car's x toward the outer lane on that side and eases the
 * rotation's y component toward a lean value. Inside ±0.16 it eases both back to centre. Between
 * 0.16 and 0.21 nothing moves, so the car stays where it is.
 */
using System;
[Serializable]
public class Accelerometer1 : UnityEngine.MonoBehaviour
{
    private UnityEngine.Vector2 acceleration = UnityEngine.Vector2.zero;
    /// <summary>
    /// Lane x positions, from left to centre to right.
    /// </summary>
    private float[] pos = new float[] { -70f, 0f, 70f };
    private bool played = false;
    /// <summary>
    /// Written straight into the y component of the rotation quaternion. Index 1 is the resting
    /// value, used at centre and near the outer lanes.
    /// </summary>
    private float[] rotatePos = new float[] { 0.5f, 0.7f, 0.9f };
    public UnityEngine.Transform carTransform;
    public float clampLimit = 0;
    public float maxSpeed = 0;
    public float speed = 0;
    public float currSpeed = 0;
    public CarCollider1 carColl;
    public CarController1 cc;
    public virtual void Awake()
    {
        carTransform = this.transform;
        // currSpeed starts from the maxSpeed set in the inspector.
        currSpeed = maxSpeed;
        // Tilt play gives no touches to keep the screen awake.
        UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
    }
    public virtual void Update()
    {
        UnityEngine.Vector2 input = UnityEngine.Vector2.zero;
        input.x = UnityEngine.Input.acceleration.x;
        // carColl.isHit is set by CarCollider1.toggleGameOver, so steering stops for good once the
        // run ends.
        if (cc.started && !carColl.isHit)
        {
            // The Lerp fraction is deltaTime * speed. For example, speed 5 at 60 fps gives about
            // 0.083, so each frame closes roughly 8% of the remaining gap to -70.
            if (!(input.x >= -0.21f))
            {
                float xValue = UnityEngine.Mathf.Lerp(carTransform.position.x, pos[0], UnityEngine.Time.deltaTime * speed);
                UnityEngine.Vector3 newPos = carTransform.position;
                newPos.x = xValue;
                carTransform.position = newPos;
                // Once x is past -50 the car is almost in the left lane, so the lean eases back to
                // rotatePos[1] at a third of the rate. Before that it leans toward rotatePos[0].
                if (!(this.transform.position.x >= -50))
                {
                    float yValue = UnityEngine.Mathf.Lerp(carTransform.rotation.y, rotatePos[1], UnityEngine.Time.deltaTime * (speed / 3));
                    UnityEngine.Quaternion newRot = carTransform.rotation;
                    newRot.y = yValue;
                    carTransform.rotation = newRot;
                }
                else
                {
                    float yValue = UnityEngine.Mathf.Lerp(carTransform.rotation.y, rotatePos[0], UnityEngine.Time.deltaTime * speed);
                    UnityEngine.Quaternion newRot = carTransform.rotation;
                    newRot.y = yValue;
                    carTransform.rotation = newRot;
                }
            }
            // This is a separate if rather than an else-if, but the two ranges cannot both be true
            // in the same frame.
            if (!(input.x <= 0.21f))
            {
                float xValue = UnityEngine.Mathf.Lerp(carTransform.position.x, pos[2], UnityEngine.Time.deltaTime * speed);
                UnityEngine.Vector3 newPos = carTransform.position;
                newPos.x = xValue;
                carTransform.position = newPos;
                if (!(this.transform.position.x <= 50))
                {
                    float yValue = UnityEngine.Mathf.Lerp(carTransform.rotation.y, rotatePos[1], UnityEngine.Time.deltaTime * (speed / 3));
                    UnityEngine.Quaternion newRot = carTransform.rotation;
                    newRot.y = yValue;
                    carTransform.rotation = newRot;
                }
                else
                {
                    float yValue = UnityEngine.Mathf.Lerp(carTransform.rotation.y, rotatePos[2], UnityEngine.Time.deltaTime * speed);
                    UnityEngine.Quaternion newRot = carTransform.rotation;
                    newRot.y = yValue;
                    carTransform.rotation = newRot;
                }
            }
            else if (input.x > -0.16f && input.x < 0.16f)
            {
                // Reached only when |x| < 0.16, because this branch is the else of the right-tilt
                // check. A left tilt below -0.21 fails both tests here.
                float xValue = UnityEngine.Mathf.Lerp(carTransform.position.x, pos[1], UnityEngine.Time.deltaTime * speed);
                UnityEngine.Vector3 newPos = carTransform.position;
                newPos.x = xValue;
                carTransform.position = newPos;
                float yValue = UnityEngine.Mathf.Lerp(carTransform.rotation.y, rotatePos[1], UnityEngine.Time.deltaTime * speed);
                UnityEngine.Quaternion newRot = carTransform.rotation;
                newRot.y = yValue;
                carTransform.rotation = newRot;
            }
        }
    }
    public virtual void Main()
    {
    }
}
