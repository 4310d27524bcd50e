/*
 * Lowers a set of walls by one unit while the player is inside this trigger and raises them when
 * the player leaves. Each wall is tweened over two seconds from the position stored in Awake.
 */
using UnityEngine;

public class CWallVisibility : MonoBehaviour {

	public GameObject[] Walls_Hide;
	private Vector3[] originPos;
	private bool inside=false;

	void Awake () {

		originPos=new Vector3[Walls_Hide.Length];
		for(int i=0; i<originPos.Length; i++){

			originPos[i]=Walls_Hide[i].transform.position;

		}

	}

	void MoveWalls(bool up){

		for(int i=0; i<originPos.Length; i++){
			
			float x=originPos[i].x;
			// Targets come from the stored origins, so repeated entries never push a wall lower
			// than one unit.
			float y=up?originPos[i].y: originPos[i].y-1;
			float z=originPos[i].z;
			
			iTween.MoveTo(Walls_Hide[i], new Vector3(x, y, z), 2);
			
			
		}


	}

	void OnTriggerEnter(Collider coll){
		if(!inside && coll.tag=="Player"){

			inside=true;
			MoveWalls(false);
		}

	}
	void OnTriggerExit(Collider coll){
		if(inside && coll.tag=="Player"){

			inside=false;
			MoveWalls(true);
		}

	}
}
