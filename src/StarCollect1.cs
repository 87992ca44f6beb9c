/*
 * Counts stars the car touches. Each star-tagged trigger bumps the run and total counts, hides the
 * star's renderer, and asks Progress whether starsRequired has been reached. If it has, Reset
 * zeroes the run count, raises the requirement by 3 (10, 13, 16…), refreshes the multiplier text
 * and emits a burst. The multiplier field is re-read from Progress every LateUpdate.
 */
using System;
[Serializable]
public class StarCollect1 : UnityEngine.MonoBehaviour
{
    private bool grow = false;
    private float valToAdd = 0;
    public int multiplier = 1;
    public UnityEngine.TextMesh multiplierGUI;
    public int stars = 0;
    public int totalStars = 0;
    public UnityEngine.TextMesh starsGUI;
    public UnityEngine.Transform starsBar;
    public float starsGUIRatio = 0;
    public int starsRequired = 10;
    public UnityEngine.ParticleEmitter starBurst;
    public UnityEngine.AudioClip clip;
    public virtual void LateUpdate()
    {
        multiplier = Progress.instance.GetMultiplier();
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider coll)
    {
        if (coll.CompareTag("star"))
        {
            totalStars++;
            stars++;
            if (Progress.instance.SetAmount(starsRequired))
            {
                Reset();
            }
            // The star is only hidden, not destroyed or deactivated.
            coll.renderer.enabled = false;
        }
    }
    public virtual void Reset()
    {
        stars = 0;
        starsRequired += 3;
        multiplierGUI.text = "x " + Progress.instance.GetMultiplier().ToString();
        starBurst.Emit();
    }
    public virtual void Main()
    {
    }
}
