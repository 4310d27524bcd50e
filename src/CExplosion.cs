using UnityEngine;

public class CExplosion : MonoBehaviour {

	/// <summary>
	/// The one-argument call inside binds to UnityEngine.Object.Destroy, not to this method.
	/// </summary>
	public void Destroy() {
		Destroy(this.gameObject);
	}
}
