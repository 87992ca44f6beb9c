/*
 * Passes rearrange and x-reposition requests on to the assigned starsControl1 without handling
 * them itself.
 */
using System;
[Serializable]
public class ObsacleDetector : UnityEngine.MonoBehaviour
{
    public starsControl1 sc;
    public virtual void Rearrange(UnityEngine.Transform obj)
    {
        sc.RearrangeStars(obj);
    }
    public virtual void Reposition(float xPos)
    {
        sc.RepositionXAxis(xPos);
    }
    public virtual void Main()
    {
    }
}
