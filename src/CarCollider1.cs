/*
 * Ends the run for the car in one of two ways: a trigger with an enemy-tagged collider while
 * canBeHit is set, or a once-a-second poll finding Progress.instance.isGameover. toggleGameOver
 * sets isHit, which halts Accelerometer1 steering. It then notifies the controller, shakes the
 * camera, plays smoke, sends StopSound upward, starts the results tally and slides the results
 * panel in.
 */
using System;
[Serializable]
public class CarCollider1 : UnityEngine.MonoBehaviour
{
    public Results1 result;
    public bool canBeHit = false;
    public bool isHit = false;
    public UnityEngine.ParticleSystem smoke;
    public UnityEngine.AudioClip[] clips;
    public UnityEngine.AudioClip thudSound;
    public UnityEngine.Material carLights;
    public UnityEngine.AudioClip clip;
    public CarController1 cc;
    public UnityEngine.GameObject smokeParticle;
    public UnityEngine.Animation jockeyAnim;
    public UnityEngine.GameObject carCam;
    public virtual void Start()
    {
        // The poll reschedules itself every second until game over is seen, then stops.
        this.Invoke("CheckifGameOver", 1f);
    }
    public virtual void CheckifGameOver()
    {
        if (Progress.instance.isGameover)
        {
            toggleGameOver();
        }
        else
        {
            this.Invoke("CheckifGameOver", 1);
        }
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider coll)
    {
        // SpeedUp1 clears canBeHit during a boost, so enemies pass through harmlessly.
        if (coll.CompareTag("enemy") && canBeHit)
        {
            toggleGameOver();
        }
        else if (this.gameObject.name == "Armature" && coll.CompareTag("star"))
        {
        }
    }
    public virtual void toggleGameOver()
    {
        isHit = true;
        cc.IsHit();
        iTween.ShakeRotation(this.carCam, new UnityEngine.Vector3(10, 5, 5), 0.3f);
        smoke.Play(true);
        this.gameObject.SendMessageUpwards("StopSound");
        this.StartCoroutine(result.Total());
        result.Show();
    }
    public virtual void Main()
    {
    }
}
