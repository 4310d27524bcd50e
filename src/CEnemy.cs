/*
 * Chases the player with a NavMeshAgent and turns each agent step into one of four facings for the
 * sprite animation. It fires its own copy of a weapon when close to a living player. On death it
 * stops the agent, calls EnemyKilled on GM and drops coins.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CEnemy : CharacterMove3D {

	public GameObject coin;
	public CItemStore firstWeapon;
	private CWeapon weapon;
	private GM _gm;
	/// <summary>
	/// Shooting starts only when the player is closer than this many world units.
	/// </summary>
	static float ATTACK_DISTANCE=1.5f;
	private NavMeshAgent navMeshAgent;
	private Transform player;
	private Vector2 pos2D;
	private float lastX;
	private float lastY;

	void Awake(){
		_gm=GameObject.FindGameObjectWithTag("GM").GetComponent<GM>();
		navMeshAgent =GetComponent<NavMeshAgent>();
		player=GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
		// The agent moves the body but must not rotate it.
		navMeshAgent.updateRotation=false;
		// Each enemy builds its own CWeapon from the CItemStore fields, so its clip and ammunition
		// are tracked per instance.
		weapon=new CWeapon(firstWeapon.name, firstWeapon.speed, firstWeapon.damage, firstWeapon.capacity, firstWeapon.ammotion, firstWeapon.image, firstWeapon.clipReload, firstWeapon.clipShoot, firstWeapon.empyGun, firstWeapon.bullet);

	}

	void Start () {
		navMeshAgent.speed=speedMove;
		navMeshAgent.SetDestination(player.transform.position);
		lastX=navMeshAgent.nextPosition.x;
		lastY=navMeshAgent.nextPosition.z;
	}

	void FixedUpdate(){
		if(!isDie){
			navMeshAgent.SetDestination(player.transform.position);
			// Horizontal wins only when its change is strictly larger, ties go to vertical, and no
			// movement counts as down. Example: dx 0.3 and dy -0.1 give (1, 0).
			float nextPosX=navMeshAgent.nextPosition.x;
			float nextPosY=navMeshAgent.nextPosition.z;
			
			// Movement is snapped to one of four directions because sprites exist only for right,
			// left, up and down.
			//Se mueve a la derecha
			if(Mathf.Abs(nextPosX-lastX)>Mathf.Abs(nextPosY-lastY) && nextPosX>=lastX){
				pos2D=new Vector2(1, 0);
				//Se mueve a la izquierda
			}else if(Mathf.Abs(nextPosX-lastX)>Mathf.Abs(nextPosY-lastY) && nextPosX<lastX){
				pos2D=new Vector2(-1, 0);
				//Se mueve arriba
			}else if(nextPosY>lastY){
				pos2D=new Vector2(0, 1);
				//Se mueve abajo
			}else if(nextPosY<lastY){
				pos2D=new Vector2(0, -1);
			}else{
				pos2D=new Vector2(0, -1);
			}
			
			lastX=nextPosX;
			lastY=nextPosY;
			
			Debug.Log("Moviendo hacia "+pos2D);
			
			// The base Move only picks sprites; the agent itself moves the body.
			Move(pos2D);

			if(Vector3.Distance(GetComponent<Transform>().position, player.position)<ATTACK_DISTANCE && !player.GetComponent<CPlayer>().IsPlayerDie()){

				Shoot(weapon);
			}
		}
	}

	public override void Die(){
		base.Die();

		navMeshAgent.Stop();
		navMeshAgent.enabled=false;

		GameObject.FindGameObjectWithTag("GM").GetComponent<GM>().EnemyKilled();
		
		CancelInvoke("UpdateRoute");
		// Two coins drop where the enemy fell.
		for(int i=0; i<2; i++)
			Instantiate(coin, transform.position, Quaternion.identity);

		Debug.Log("He muerto! :'(");
	}

	public override void Move(Vector2 dir){
		base.Move(dir);
	}
}
