// Stand-in for the iTween plug-in: MoveTo moves an object to a place over some seconds of scaled time.
using UnityEngine;

public class iTween : MonoBehaviour {

	Vector3 from, to;
	float time, elapsed;

	// A new MoveTo on the same object starts from where it is now.
	public static void MoveTo(GameObject target, Vector3 position, float time) {
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.time = time;
		tween.elapsed = 0;
	}

	void Update() {
		if (elapsed < time) {
			elapsed += Time.deltaTime;
			transform.position = Vector3.Lerp(from, to, elapsed / time);
		}
	}
}
