/*
 * Eases the camera toward the target plus padding at z = -3; with Speed 30 and deltaTime 0.02 it
 * closes 60% of the gap each frame.
 */
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour {

	public Transform target;
	public float paddingY;
	public float paddingX;
	public float Speed=30.0f;

	void Update () {

		Vector3 pos=new Vector3(target.position.x + paddingX, target.position.y+paddingY, -3);

		transform.position=Vector3.Lerp(transform.position, pos, Speed*Time.deltaTime);

	}
}
