/*
 * Flees the killer. Every second it re-aims its NavMeshAgent at a stored destination. When Flee is
 * set and GM's killer position is within two units, that destination becomes a point one unit
 * directly away from the killer. FixedUpdate turns the agent's step into a four-way facing for the
 * sprites. On death the agent stops, VictimKilled is called and one coin drops.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class CVictim : CharacterMove3D {

	public GameObject coin;
	private GM _gm;
	static float FEAR_DISTANCE=2f;
	[Range(0,100)] public int probScream=8;
	private NavMeshAgent navMeshAgent;
	private Vector3 destiny_to_safe;
	private float lastX;
	private float lastY;
	public bool Flee=false;

	void Awake(){
		_gm=GameObject.FindGameObjectWithTag("GM").GetComponent<GM>();
		navMeshAgent=GetComponent<NavMeshAgent>();
		destiny_to_safe=transform.position;
		navMeshAgent.updateRotation=false;
	}

	void Start () {
		navMeshAgent.speed=speedMove;
		// The first route is set after 0.1 s, then once per second until Die cancels it.
		InvokeRepeating("UpdateRoute", 0.1f, 1f);
	
	}

	public void SetNavDestination(Vector3 pos){
		destiny_to_safe=pos;
	}
	void UpdateRoute(){	
		if(Vector3.Distance(transform.position, _gm.GetKillerPos())<FEAR_DISTANCE && Flee){
			Vector3 direction = (GetComponent<Transform>().position-_gm.killer.position).normalized;
			destiny_to_safe=transform.position+direction;
				
		}

		navMeshAgent.SetDestination(destiny_to_safe);
		
	}
	void FixedUpdate(){

		if(!isDie && navMeshAgent.hasPath){
			float nextPosX=navMeshAgent.nextPosition.x;
			float nextPosY=navMeshAgent.nextPosition.z;
			
			// Later checks overwrite earlier ones, so horizontal wins only when its change is
			// larger. With no change, the zero vector makes Move leave the sprite as it was.
			Vector2 pos2D=new Vector2(0, 0);
			
			//Se mueve hacia abajo
			if(nextPosY<lastY){
				pos2D=new Vector2(0, -1);
				//Se mueve hacia arriba
			}
			if(nextPosY>lastY){
				pos2D=new Vector2(0, 1);
				//Se mueve hacia la derecha
			}
			if(nextPosX>lastX && Mathf.Abs(nextPosX-lastX)>Mathf.Abs(nextPosY-lastY)){
				pos2D=new Vector2(1, 0);
				//Se mueve hacia la izquierda
			}
			if(nextPosX<lastX && Mathf.Abs(nextPosX-lastX)>Mathf.Abs(nextPosY-lastY)){
				pos2D=new Vector2(-1, 0);
			}
			lastX=nextPosX;
			lastY=nextPosY;
			
			Move(pos2D);
			
		}
		
	}
	public override void Die(){
		base.Die();

		navMeshAgent.Stop();
		navMeshAgent.enabled=false;

		GameObject.FindGameObjectWithTag("GM").GetComponent<GM>().VictimKilled();

		CancelInvoke("UpdateRoute");
		Instantiate(coin, transform.position, Quaternion.identity);

		Debug.Log("He muerto! :'(");
	}

	public override void Move(Vector2 dir){
		base.Move(dir);
	}
}
