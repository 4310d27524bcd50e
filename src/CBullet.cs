/*
 * Launches a projectile along one of four axis-aligned directions at a fixed speed, and tears it
 * down on any collision or after ten seconds. Initialize must be called once after spawning. It
 * turns the sprite, sets the velocity and schedules the lifetime teardown. Teardown plays an
 * explosion animation, freezes the body and disables the collider, then destroys the object 0.15 s
 * later.
 */
using UnityEngine;
using System.Collections;

public class CBullet : MonoBehaviour {
	private static float SPEED = 3.0f;
	private static float LIFE_TIME = 10.0f;

	private bool started = false;
	
	private float damage;
	private Rigidbody rb;

	private Vector3 myForward;

	public void Initialize(Vector2 dir, float damage)
	{
		rb = GetComponent<Rigidbody>();
		
		
		// The 2D direction maps onto the ground plane, so screen up (0,1) moves along world +z.
		// Any other vector leaves myForward at zero, and the bullet does not move.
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
			transform.Rotate(new Vector3(0.0f, 0.0f, -90.0f));
			myForward = new Vector3(0, 0, 1f);
		}
		else if (dir == new Vector2(0.0f, -1.0f))
		{
			transform.Rotate(new Vector3(0.0f, 0.0f, 90.0f));
			myForward = new Vector3(0, 0, -1f);
		} 
		
		
		this.damage = damage;
		
		Invoke("DestroyBullet", LIFE_TIME);
		started = true;
		
		rb.velocity = myForward * SPEED;
	}

	private IEnumerator  DestroyBullet() {
		GetComponent<Animator>().SetBool("Explote", true);
		GetComponent<Rigidbody> ().isKinematic = true;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<CapsuleCollider> ().enabled = false;
		yield return new WaitForSeconds (0.15f);
		Destroy(this.gameObject);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (collision.transform.tag == "Victim") {
			GetComponent<SpriteRenderer>().color = Color.red;
		}
		if (collision.transform.tag == "InteractiveItem" && Random.Range(0, 101) < 60) {
			StartCoroutine("DestroyBullet");
		} else {
			StartCoroutine("DestroyBullet");

		}
	}
}
