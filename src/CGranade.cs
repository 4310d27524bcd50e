/*
 * Throws a grenade in an arc along one of four ground directions. After 1.7 s it damages and
 * pushes everything near it, spawns an explosion effect and removes itself. Initialize must run
 * once after spawning; it sets the one-off launch velocity and schedules Explode.
 */
using UnityEngine;

public class CGranade : MonoBehaviour {
	private static float SPEED = 1.8f;
	private static float LIFE_TIME = 10.0f;

	private Rigidbody rb;
	private Vector3 myForward;
	private float damage;
	

	public void Initialize(Vector2 dir, float damage)
	{
		this.damage = damage;
		rb = GetComponent<Rigidbody>();
		
		if (dir == new Vector2(1.0f, 0.0f))
		{
			// Launch velocity example: for right it is (1.8, 2.34, 0), where the upward part is
			// 1.3 times SPEED.
			myForward = new Vector3(SPEED, SPEED*1.3f, 0f);
		}
		else if (dir == new Vector2(-1.0f, 0.0f))
		{
			myForward = new Vector3(-SPEED, SPEED*1.3f, 0f);
		}
		else if (dir == new Vector2(0.0f, 1.0f))
		{
			myForward = new Vector3(0, SPEED*1.3f, SPEED);
		}
		else if (dir == new Vector2(0.0f, -1.0f))
		{
			myForward = new Vector3(0, SPEED*1.3f, -SPEED);
		} 
		rb.velocity = myForward;

		Invoke ("Explode", 1.7f);

	}

	private void Explode() {
		
		// A zero-length sphere cast, with twice the collider radius, gathers nearby hits. Each hit
		// may be pushed, and it takes damage once for each of CVictim, CEnemy and CPlayer it
		// carries.
		RaycastHit[] hits = Physics.SphereCastAll(transform.position, GetComponent<SphereCollider>().radius * 2f, transform.forward, 0f);
		foreach (RaycastHit hit in hits)
		{
			if (hit.transform.GetComponent<Rigidbody>() != null) {
				hit.rigidbody.AddExplosionForce(80f, hit.transform.position, this.GetComponent<SphereCollider>().radius * 5f);
			}

			if (hit.transform.GetComponent<CVictim>() != null) {
				hit.transform.GetComponent<CVictim>().SetDamage(this.damage);
			}

			if (hit.transform.GetComponent<CEnemy>() != null) {
				hit.transform.GetComponent<CEnemy>().SetDamage(this.damage);
			}

			if (hit.transform.GetComponent<CPlayer>() != null) {
				hit.transform.GetComponent<CPlayer>().SetDamage(this.damage);
			}
			
		}

		Object.Instantiate (Resources.Load ("explosionPrefab"), this.transform.position, Quaternion.identity);
		Destroy (this.gameObject);
	}
	
}
