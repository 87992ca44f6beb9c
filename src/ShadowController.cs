/// <summary>
/// Keeps this object's x position matched to followTarget every frame while y and z stay put, and
/// tweens its scale through iTween between half size and unit size. Start caches the transform and
/// game object that Update and both scale methods use, so those calls rely on Start having run
/// first.
/// </summary>
[System.Serializable]
public class ShadowController : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform followTarget;
	private UnityEngine.Transform thisTransform;
	private UnityEngine.GameObject thisGameObject;
	public ShadowController()
	{
	}
	public virtual void Start()
	{
		this.thisTransform = this.transform;
		this.thisGameObject = this.gameObject;
	}
	public virtual void Update()
	{
		// Vector3 is a struct, so the position is copied, changed and written back in one
		// assignment.
		UnityEngine.Vector3 position = this.thisTransform.position;
		position.x = this.followTarget.position.x;
		this.thisTransform.position = position;
	}
	public virtual void ScaleDown(object time)
	{
		Boo.Lang.Hash args = new Boo.Lang.Hash();
		args.Add("scale", new UnityEngine.Vector3(0.50f, 0.50f, 0.50f));
		// The time value is handed to iTween's argument hash as given, without checks.
		args.Add("time", time);
		args.Add("easetype", iTween.EaseType.easeOutQuint);
		iTween.ScaleTo(this.thisGameObject, args);
	}
	public virtual void ScaleOrig(object time)
	{
		Boo.Lang.Hash args = new Boo.Lang.Hash();
		// Vector3.one restores unit scale, which assumes the object's resting scale is one.
		args.Add("scale", UnityEngine.Vector3.one);
		args.Add("time", time);
		args.Add("easetype", iTween.EaseType.easeInExpo);
		iTween.ScaleTo(this.thisGameObject, args);
	}
}
