/*
 * Fires a spread projectile made of child bodies. The parent is turned to face one of four axis
 * directions, and every child then flies along the parent's left. The whole group is removed on
 * the first collision or after ten seconds.
 */
using UnityEngine;

public class CBulletCone : MonoBehaviour {
	private static float SPEED = 3.0f;
	private static float LIFE_TIME = 10.0f;
	
	private bool started = false;
	
	private float damage;
	private Rigidbody rb;
	
	private Vector3 myForward;
	
	public void Initialize(Vector2 dir, float damage)
	{
		rb = GetComponent<Rigidbody>();
		
		
		if (dir == new Vector2(1.0f, 0.0f))
		{
			transform.Rotate(new Vector3(0.0f, 0.0f, 180.0f));
			myForward = new Vector3(1f, 0, 0);
		}
		else if (dir == new Vector2(-1.0f, 0.0f))
		{
			transform.Rotate(new Vector3(0.0f, 0.0f, 0.0f));
			myForward = new Vector3(-1f, 0, 0);
		}
		else if (dir == new Vector2(0.0f, 1.0f))
		{
			// Vertical directions turn about the y axis so that -right points along world +z or
			// -z, matching myForward.
			transform.Rotate(new Vector3(0.0f, 90.0f, 0.0f));
			myForward = new Vector3(0, 0, 1f);
		}
		else if (dir == new Vector2(0.0f, -1.0f))
		{
			transform.Rotate(new Vector3(0.0f, -90.0f, 0.0f));
			myForward = new Vector3(0, 0, -1f);
		} 
		
		
		this.damage = damage;
		
		Invoke("DestroyBullet", LIFE_TIME);
		started = true;

		int childCount = this.GetComponent<Transform>().childCount;
		for (int i = 0; i < childCount; i++) {
			// Every child needs a Rigidbody. Each child gets the same velocity, SPEED 3 along
			// -right.
			this.GetComponent<Transform>().GetChild(i).GetComponent<Rigidbody>().velocity = -this.GetComponent<Transform>().right * SPEED;
		}
		
	}
	
	private void DestroyBullet() {
		Destroy(this.gameObject);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		DestroyBullet ();
	}
}
