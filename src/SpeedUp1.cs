/*
 * A speed pickup placed in one of three lanes far ahead of the car. Every 0.2 s, once it falls
 * behind the destroyer, it respawns 40000–60000 units past it. Touching a star shifts it to the
 * next lane. When the car collects it, the car becomes immune and faster, and the pickup jumps
 * 50000–85000 units ahead. After 8 s ReturnToNormal restores hits and drops the speed back near
 * its old value.
 */
using System;
using System.Collections;
[Serializable]
public class SpeedUp1 : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Lane x positions, slightly wider than the car's ±70 lanes.
    /// </summary>
    private float[] pos = new float[] { -80f, 0f, 80f };
    private int dir = 0;
    private float oldSpeed = 0;
    private UnityEngine.Material[] materials;
    public CarController1 cc;
    public UnityEngine.Transform destroyer;
    public UnityEngine.Material ghostMaterial;
    public UnityEngine.AudioSource sound;
    public UnityEngine.GameObject horseShoe;
    public virtual void Start()
    {
        dir = UnityEngine.Random.Range(0, 3);
        this.transform.position = new UnityEngine.Vector3(pos[dir], 22, this.transform.position.z + UnityEngine.Random.Range(25000, 30000));
        this.InvokeRepeating("Updates", 0.2f, 0.2f);
    }
    public virtual IEnumerator OnTriggerEnter(UnityEngine.Collider coll)
    {
        if (coll.tag == "star")
        {
            {
                // Only i == currentDir matches, so the loop amounts to dir = (dir + 1) % 3: 0→1,
                // 1→2, 2→0. Comparing against the captured copy stops the increment from matching
                // again on the next pass.
                int currentDir = dir;
                for (int i = 0; i < 3; i++)
                {
                    if (i == currentDir)
                    {
                        if (i == 0 || i == 1)
                        {
                            dir++;
                        }
                        if (i == 2)
                        {
                            dir = 0;
                        }
                    }
                }
            }
            // dir is already 0 to 2 here, so the clamp leaves it unchanged.
            dir = UnityEngine.Mathf.Clamp(dir, 0, 2);
            UnityEngine.Vector3 newPos = this.transform.position;
            newPos.x = pos[dir];
            this.transform.position = newPos;
        }
        else if (coll.name == "Armature")
        {
            horseShoe.SetActive(true);
            sound.Play();
            cc.carColl.canBeHit = false;
            cc.SetAnimSpeed(4f);
            oldSpeed = cc.currSpeed;
            // For example, currSpeed 60.7 gives maxSpeed 160 after the int cast, and
            // ReturnToNormal later sets 70.
            cc.maxSpeed = (int)(oldSpeed + 100);
            // The pickup moves away at once, but this coroutine keeps running and still restores
            // normal speed after the wait.
            this.gameObject.transform.position = new UnityEngine.Vector3(pos[UnityEngine.Random.Range(0, 3)], 22, coll.transform.position.z + UnityEngine.Random.Range(50000, 85000));
            // A second pickup within these 8 s records the already boosted currSpeed as oldSpeed.
            yield return new UnityEngine.WaitForSeconds(8f);
            ReturnToNormal();
        }
    }
    public virtual void Updates()
    {
        // Behind means a z smaller than the destroyer's.
        if (!(this.transform.position.z >= destroyer.position.z))
        {
            dir = UnityEngine.Random.Range(0, 3);
            this.transform.position = new UnityEngine.Vector3(pos[dir], 22, destroyer.transform.position.z + UnityEngine.Random.Range(40000, 60000));
        }
    }
    public virtual void ReturnToNormal()
    {
        horseShoe.SetActive(false);
        cc.maxSpeed = (int)(oldSpeed + 10);
        cc.SetAnimSpeed(2.5f);
        cc.carColl.canBeHit = true;
    }
    public virtual void Main()
    {
    }
}
