/*
 * Leapfrogs two road segments. When the object named Armature enters this trigger, the
 * controller's maxSpeed rises by 3. After 0.6 s the next segment is moved so its z matches the
 * current segment's "end" child. The trigger moves to the same z, and the roles swap, so the
 * segment just left behind becomes the next one to move.
 */
using System;
using System.Collections;
[Serializable]
public class MapControl1 : UnityEngine.MonoBehaviour
{
    public CarController1 cc;
    public Accelerometer1 accel;
    public UnityEngine.Transform current;
    public UnityEngine.Transform next;
    public UnityEngine.Transform currEnd;
    public UnityEngine.Transform nextStart;
    public virtual void Start()
    {
        // Both segments need children named "end" and "start". These cached markers are refreshed
        // after every swap.
        currEnd = current.FindChild("end");
        nextStart = next.FindChild("start");
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider coll)
    {
        if (coll.name == "Armature")
        {
            this.StartCoroutine(ApplyMap());
            cc.maxSpeed += 3;
        }
    }
    public virtual IEnumerator ApplyMap()
    {
        yield return new UnityEngine.WaitForSeconds(0.6f);
        // If the game ended during the wait, the segments stay where they are.
        if (ScreenController.instance.isGameOver)
        {
            yield break;
        }
        UnityEngine.Vector3 newPos = next.position;
        newPos.z = currEnd.position.z;
        next.position = newPos;
        UnityEngine.Vector3 pos = this.transform.position;
        pos.z = currEnd.position.z;
        this.transform.position = pos;
        Swap();
    }
    public virtual void Swap()
    {
        UnityEngine.Transform temp = next;
        next = current;
        current = temp;
        currEnd = current.FindChild("end");
        nextStart = next.FindChild("start");
    }
    public virtual void Main()
    {
    }
}
