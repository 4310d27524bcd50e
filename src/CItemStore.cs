/*
 * Drives one shop entry. It fills the title, description, price and image labels from Inspector
 * fields, and toggles between an info panel and a purchase confirmation panel. Only one entry
 * shows its confirmation at a time, because Click first resets every StoreItem-tagged entry.
 * Confirming hands this entry to the CSeller on the object named unicorn_seller.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CItemStore : MonoBehaviour {
	private static string TITLE = "info/Title";
	private static string INFO = "info/info";
	private static string PRICE = "info/price";
	private static string IMAGE = "info/image";

	public bool isWeapon;
	public bool isPotion;
	public bool isAmmution;

	public string name;
	public string description;
	public Sprite image;
	public AudioClip clipReload;
	public AudioClip clipShoot;
	public AudioClip empyGun;

	public GameObject bullet;
	public float speed;
	public float damage;
	public int capacity;
	public int ammotion;
	public int price;

	private GameObject infoDisplayGO;
	private GameObject confirmBuyGO;

	/// <summary>
	/// ExecuteInEditMode makes this run in the editor too. The children info and confirm_buy and
	/// the info/ label paths must exist, otherwise FindChild yields null and this throws.
	/// </summary>
	void Awake () {
		infoDisplayGO = GetComponent<Transform>().FindChild("info").gameObject;
		confirmBuyGO = GetComponent<Transform>().FindChild("confirm_buy").gameObject;

		GetComponent<Transform>().FindChild(TITLE).GetComponent<Text>().text = name;
		GetComponent<Transform>().FindChild(INFO).GetComponent<Text>().text = description;
		GetComponent<Transform>().FindChild(PRICE).GetComponent<Text>().text = price + "";
		GetComponent<Transform>().FindChild(IMAGE).GetComponent<Image>().sprite = image;

	}

	public void Click() {
		CancelClick();
		confirmBuyGO.SetActive(true);
		infoDisplayGO.SetActive(false);
	}

	public void ConfirmClick() {
		GameObject.Find ("unicorn_seller").GetComponent<CSeller> ().StartSellItem(this);
		CancelClick ();
	}

	public void CancelClick() {
		GameObject[] storeItems = GameObject.FindGameObjectsWithTag ("StoreItem");
		foreach (GameObject store_item in storeItems) {
			store_item.GetComponent<CItemStore> ().confirmBuyGO.SetActive (false);
			store_item.GetComponent<CItemStore> ().infoDisplayGO.SetActive (true);
		}
	}
}
