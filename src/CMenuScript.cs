/*
 * Hides the menu, shows the loading canvas and loads scene 1 once a touch ends or the Return key
 * is released.
 */
using UnityEngine;


public class CMenuScript : MonoBehaviour {

	public GameObject canvas, canvasLoad;
	bool touches=false;

	void Start () {

		canvasLoad.SetActive(false);

	}
	
	void Update () {

		if(Input.touchCount>0){

			touches=true;
		
		}

		if((Input.touchCount==0 && touches) || Input.GetKeyUp(KeyCode.Return)){

			canvas.SetActive(false);
			canvasLoad.SetActive(true);

			Application.LoadLevel(1);
		}

	}
}
