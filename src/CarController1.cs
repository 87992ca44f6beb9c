/*
 * Drives a lane-based runner: FixedUpdate moves carTransform forward at a speed that ramps up each
 * fixed step, and eases the armature toward one of three side slots and through a jump-and-land
 * pose. TurnLeft, TurnRight and Jump only change state (lane, isTurning, isJumping, t), and timed
 * Invoke calls chain Jump to Land to ResumeGallop and a turn to ReturnToCorrectOrientation. The
 * field t is the shared interpolation factor, reset to 0 at each jump phase and grown back toward
 * 1 by FixedUpdate. Forward motion waits for StartRun, and once ScreenController reports game over
 * only a landing already under way is finished.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarController1 : MonoBehaviour {
    
    public Score myScore;
    public CarCollider1 carColl;
    /// <summary>
    /// Set by IsHit, but the acceleration in FixedUpdate reads carColl.isHit instead.
    /// </summary>
    public bool isHit;
    /// <summary>
    /// Set once by StartRun; until then FixedUpdate leaves carTransform in place.
    /// </summary>
    public bool started;
    
    public Transform carTransform;
    public int maxSpeed;
    /// <summary>
    /// Grows by one per fixed step up to maxSpeed and scales both forward movement and the sideways
    /// easing rate.
    /// </summary>
    public int currSpeed;
    public GameObject TapToStart;
    
    public Transform armature;
    /// <summary>
    /// Makes StartRun act only on its first call.
    /// </summary>
    private bool played;
    
    private Lane lane = Lane.Center;
    /// <summary>
    /// Entries are ordered left, center, right: pos holds local x slots and rotatePos holds yaw
    /// angles in degrees.
    /// </summary>
    private float[] rotatePos = new float[] { -10.0f, 0.0f, 10.0f };
    private float[] pos = new float[] { -80.0f, 0.0f, 80.0f };
    
    private IsJump isJumping = IsJump.NotJumping;
    private bool isTurning;
    
    private float originalY;
    /// <summary>
    /// Jump, Land and ResumeGallop reset this to 0, and FixedUpdate clamps it back up to 1. It is
    /// also the Lerp fraction applied to a value that is already moving, so the pose converges
    /// faster than linearly.
    /// </summary>
    private float t = 1.0f;
    
    public AudioSource hit;
    public AudioSource gallop;
    
    public virtual void Awake ()
    {
        Application.targetFrameRate = 60;
    }
    public virtual void Start () {
        currSpeed = 0;
        
        // Baseline height that the armature returns to after a jump and is pinned to while on the
        // ground.
        originalY = this.armature.localPosition.y;
        
        // SetAnimSpeed has an empty body here, so this call does nothing unless a subclass
        // overrides it.
        this.SetAnimSpeed(1.5f);
    }
    
    public virtual void SetAnimSpeed (float amount)
    {
    }
    
    public virtual IEnumerator StartRun ()
    {
        
        // Later calls skip everything, so a second call cannot restart the sounds.
        if (played == false)
        {
        
            this.gallop.Play();
            this.started = true;
            // Reaches any component on this GameObject that has a StartSound method.
            this.gameObject.SendMessage("StartSound");
            this.played = true;
            // Nothing follows the wait, so the coroutine ends a second later.
            yield return new WaitForSeconds(1);
        }
    }
    
    public virtual void FixedUpdate () {
        
        // After game over, forward motion and lane easing stop, and only a landing already under
        // way keeps easing toward the ground pose.
        if (ScreenController.instance.isGameOver == true) {
            if (this.isJumping == IsJump.AboutToLand) {
                this.armature.localPosition = new Vector3(this.armature.localPosition.x,
                                                                  Mathf.Lerp(this.armature.localPosition.y, this.originalY,
                                                                             this.t), this.armature.localPosition.z);
                this.armature.eulerAngles = new Vector3(Mathf.LerpAngle(this.armature.eulerAngles.x, 50, t),
                                                                this.armature.eulerAngles.y, this.armature.eulerAngles.z);
                        
                t = Mathf.Clamp01(t + Time.deltaTime * 0.6f);
            }
        } else {
            
            if (started == true) {
                // Inside FixedUpdate, Time.deltaTime is the fixed timestep. With 0.02 s this is
                // 0.14, so at currSpeed 20 the transform moves 2.8 units per step.
                float speed = Time.deltaTime * 7; 
            
                // Once the collider reports a hit, speed stops growing, but the last value still
                // moves the transform.
                if (this.carColl.isHit == false) {
                    this.currSpeed++;
                    this.currSpeed = Mathf.Clamp(currSpeed, 0, maxSpeed);
                }
                
                this.carTransform.Translate(Vector3.forward * speed * currSpeed);
            }
            if (this.isJumping == IsJump.NotJumping) {
            
                // Integer division happens before the float conversion: currSpeed 40 gives 2, and
                // anything under 15 gives 0, which leaves the armature's x where it is.
                float mag = currSpeed / 15;
                float xTurn = 0;
                
                if (this.lane == Lane.Left) {
                    this.armature.localPosition = new Vector3(Mathf.Lerp(this.armature.localPosition.x,
                                                                         pos[0],
                                                                         Time.deltaTime * mag),
                                                                         this.armature.localPosition.y,
                                                                         this.armature.localPosition.z);

                }
                else if (this.lane == Lane.Right) {
                    this.armature.localPosition = new Vector3(Mathf.Lerp(this.armature.localPosition.x,
                                                                         pos[2],
                                                                         Time.deltaTime * mag),
                                                                         this.armature.localPosition.y,
                                                         this.armature.localPosition.z);
                }
                else if (this.lane == Lane.Center) {
                    // True for every yaw except exactly 270, so easing back to the center lane
                    // normally runs at mag plus 100.
                    if (this.armature.eulerAngles.y > 270 || this.armature.eulerAngles.y < 270) {
                        xTurn = 100;
                    }
                    else {
                        xTurn = 0;
                    }
                    
                    // While a turn's 0.2 s window is open the yaw is left alone. Only the center
                    // lane eases yaw back to 0.
                    if (isTurning == false) {
                        this.armature.eulerAngles = new Vector3(this.armature.eulerAngles.x,
                                                                Mathf.Lerp(this.armature.eulerAngles.y,
                                                                        rotatePos[1],
                                                                        Time.deltaTime * (mag + xTurn)),
                                                                this.armature.eulerAngles.z);
                    }
                    
                    this.armature.localPosition = new Vector3(Mathf.Lerp(this.armature.localPosition.x,
                                                                         pos[1],
                                                                         Time.deltaTime * mag),
                                                                         this.armature.localPosition.y,
                                                                         this.armature.localPosition.z);
                }
                
                // Runs on every grounded step and overrides any pitch and height left over from
                // the jump, so the armature sits level at originalY.
                this.armature.eulerAngles = new Vector3(0,
                                                        this.armature.eulerAngles.y,
                                                        this.armature.eulerAngles.z);
                this.armature.localPosition = new Vector3(this.armature.localPosition.x,
                                                          this.originalY,
                                                          this.armature.localPosition.z);
                
                t = Mathf.Clamp01(t + Time.deltaTime);
            }
            else if (this.isJumping == IsJump.AboutToLand) {
                // Height descends to originalY while pitch eases toward 50 degrees, with t rising
                // from 0 at 0.6 per second.
                this.armature.localPosition = new Vector3(this.armature.localPosition.x,
                                                                  Mathf.Lerp(this.armature.localPosition.y, this.originalY,
                                                                             this.t), this.armature.localPosition.z);
                this.armature.eulerAngles = new Vector3(Mathf.LerpAngle(this.armature.eulerAngles.x, 50, t),
                                                                this.armature.eulerAngles.y, this.armature.eulerAngles.z);
                        
                t = Mathf.Clamp01(t + Time.deltaTime * 0.6f);
            }
            else if (this.isJumping == IsJump.IsJumping) {
                
                // Airborne pose: pitch eases toward -20 degrees and height toward 40, with t
                // rising at 1 per second.
                this.armature.eulerAngles = new Vector3(Mathf.LerpAngle(this.armature.eulerAngles.x, -20, t),
                                                                this.armature.eulerAngles.y, this.armature.eulerAngles.z);
                
                this.armature.localPosition = new Vector3(this.armature.localPosition.x,
                                                                  Mathf.Lerp(this.armature.localPosition.y, 40, t), this.armature.localPosition.z);
                    
                t = Mathf.Clamp01(t + Time.deltaTime);
            }
        
        }
        
    }
    
    public virtual void Jump ()
    {
        // Refused while airborne or landing, as the turns are.
        if (this.isJumping != IsJump.NotJumping) return;
        t = 0;
        this.isJumping = IsJump.IsJumping;
        this.gallop.mute = true;
        // Land follows 0.5 s later and ResumeGallop 0.5 s after that, so a full jump lasts about
        // one second, during which turns and new jumps are refused.
        Invoke("Land", 0.5f);
    }
    
    public virtual void Land ()
    {
        t = 0;
        this.isJumping = IsJump.AboutToLand;
        Invoke("ResumeGallop", 0.5f);
    }
    
    public virtual void ResumeGallop ()
    {
        t = 0;
        this.isJumping = IsJump.NotJumping;
        // StartSound is skipped after a collision, but the mute flag is still cleared.
        if (this.carColl.isHit == false) this.gameObject.SendMessage("StartSound");
        this.gallop.mute = false;
    }
    
    public virtual void TurnLeft ()
    {
        
        if (this.isJumping != IsJump.NotJumping) return;
        // isTurning only matters in the center lane, where it holds off the yaw easing.
        this.isTurning = true;
        if (this.lane == Lane.Center) {
            this.lane = Lane.Left;
        }
        else if (this.lane == Lane.Right) {
            this.lane = Lane.Center;
        }
        else {
            // you're trying to get off road
            this.hit.Play();
            // Turning further outward from an edge lane keeps the lane and only plays the hit
            // sound with a 0.3 s camera shake.
            iTween.ShakeRotation(Camera.mainCamera.gameObject, new Vector3(2, 2, 2), 0.3f);
        }

        // Clears isTurning after 0.2 s. Each turn schedules its own call, and the first one to run
        // clears the flag.
        Invoke("ReturnToCorrectOrientation", .2f);
    }
    
    /// <summary>
    /// Mirrors TurnLeft with Left and Right swapped.
    /// </summary>
    public virtual void TurnRight ()
    {
        if (this.isJumping != IsJump.NotJumping) return;
        
        this.isTurning = true;
        if (this.lane == Lane.Center) {
            this.lane = Lane.Right;
        }
        else if (this.lane == Lane.Left) {
            this.lane = Lane.Center;
        }
        else {
            // you're trying to get off road
            this.hit.Play();
            iTween.ShakeRotation(Camera.mainCamera.gameObject, new Vector3(2, 2, 2), 0.3f);
        }

        Invoke("ReturnToCorrectOrientation", .2f);
    }
    
    public virtual void IsHit ()
    {
        // Only records the hit and swaps sounds; speed and lane are untouched here.
        this.isHit = true;
        
        this.gallop.Stop();
        this.hit.Play();
    }
    
    public virtual void ReturnToCorrectOrientation ()
    {
        this.isTurning = false;
    }
    
    public virtual void PlayIdle ()
    {
    }
    
    /// <summary>
    /// Direct control of the gallop AudioSource, separate from the mute that Jump and ResumeGallop
    /// toggle.
    /// </summary>
    public virtual void StopGallop ()
    {
        this.gallop.Stop();
    }
    
    public virtual void PlayGallop ()
    {
        this.gallop.Play();
    }
}
