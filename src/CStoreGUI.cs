using UnityEngine;

/// <summary>
/// Only holds the two panel references.
/// </summary>
public class CStoreGUI : MonoBehaviour {

	public GameObject buttonPanel;
	public GameObject storePanel;

}
