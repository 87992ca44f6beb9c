/*
 * Cycles a group of stars along the track in three lanes at x -80, 0 or 80. Start picks a lane,
 * staggers star rotations and polls every 0.1 seconds. Once the group is behind the destroyer in
 * z, Reposition runs 5 seconds later, moving it 10000 units ahead with every star shown and
 * lowered. A collider named Armature repositions it at once, and one named enemy lifts nearby
 * stars.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class starsControl1 : MonoBehaviour
{
	public Transform destroyer;
	public Transform start;
	public Transform end;
	public Renderer[] starsRenderer;
	private int dir;
	/// <summary>
	/// Random.Range(0,3) with int bounds excludes 3, so it picks index 0, 1 or 2.
	/// </summary>
	private float[] pos = new float[]{-80f,0,80f};
	private GameObject coins;
	private int layerMask = 2048;
	
	public virtual void Start() {
		float xPos = pos[Random.Range(0,3)];
		var newPos = transform.position;
		newPos.x = xPos;
		transform.position = newPos;
		SetRotation();
		InvokeRepeating("FixedUpdates",0.1f,0.1f);
	}
	
	public virtual IEnumerator OnTriggerEnter(Collider coll) {
		if(coll.name == "Armature"){
			Reposition();
			yield return new WaitForSeconds (0.3f);
		}
		else if(coll.name == "enemy")
			RearrangeStars(coll.gameObject.transform);
	}
	
	public virtual void SetRotation() {
		float rotationTime = 0.1f;
		foreach(Renderer star in starsRenderer){
			// Each star needs a StarRotationRandomizer component; the delays grow 0.1, 0.3, 0.5
			// seconds.
			StarRotationRandomizer obj = star.gameObject.GetComponent(typeof(StarRotationRandomizer)) as StarRotationRandomizer;
			obj.Rotate(rotationTime);
			rotationTime+=0.2f;
		}
	}
	
	public virtual void FixedUpdates() {
		// IsInvoking keeps only one Reposition pending while this poll keeps firing behind the
		// destroyer.
		if(transform.position.z < destroyer.position.z && !IsInvoking("Reposition"))
			Invoke("Reposition",5f);
	}
	
	public virtual void Reposition() {
		// Moves 10000 units ahead along z into a random lane; y 1000 is set to 0 below.
		transform.position = new Vector3(pos[Random.Range(0,3)],1000,transform.position.z+10000);
		foreach(Renderer star in starsRenderer){
			star.gameObject.transform.localPosition = new Vector3(star.gameObject.transform.localPosition.x,1.084143f,star.gameObject.transform.localPosition.z);
			star.enabled = true;
		}
		var newPos = transform.position;
		newPos.y = 0;
		transform.position = newPos;
		gameObject.SetActive(true);
	}
	
	public virtual void RearrangeStars(Transform obj) {
		float dist;
		foreach(Renderer star in starsRenderer){
			dist = Vector3.Distance(star.gameObject.transform.position,obj.position);
			// A star 250 units from the enemy falls in the second band and is lifted to y 20.
			if(dist <=180) {
				star.gameObject.transform.localPosition = new Vector3(star.gameObject.transform.localPosition.x,60f,star.gameObject.transform.localPosition.z);
			}
			else if(dist <= 380) {
				star.gameObject.transform.localPosition = new Vector3(star.gameObject.transform.localPosition.x,20f,star.gameObject.transform.localPosition.z);
			}
		}
	}
	
	public virtual void RepositionXAxis(float xPos) {
		float posChange = 0;
		// xPos 0 picks a random side lane, 50 gives -80, -50 gives 80; other values leave x at 0.
		if(xPos==0)
			posChange = Random.Range(-1f,1f) <=0?80f:-80f;
		else if(xPos==50f)
			posChange = -80f;
		else if(xPos==-50f)
			posChange = 80f;
		var newPos = transform.position;
		newPos.x = posChange;
		transform.position = newPos;
		ResetStarY();
	}
	
	public virtual void ResetStarY() {
		foreach(Renderer star in starsRenderer){
			star.gameObject.transform.localPosition = new Vector3(star.gameObject.transform.localPosition.x,0,star.gameObject.transform.localPosition.z);
		}
	}
	
	public virtual void Main() {
	}
}
