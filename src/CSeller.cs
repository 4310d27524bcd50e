/*
 * Shows a button panel while the player stands inside this trigger. The store panel pauses time
 * while open. A purchase deducts the price from the player's money, hands bought weapons to
 * AddWeapon and plays a sound. After Die, entering and leaving no longer change the panel.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CSeller : MonoBehaviour {

	public GameObject buttonPanel;
	public GameObject storePanel;
	public GameObject GUIPanel;

	public Sprite normal_sprite, dead_sprite, happy_sprite;

	public AudioClip cashRegister, noMoneySound;

	/// <summary>
	/// playerInside keeps repeated enter or exit events from toggling the panel twice.
	/// </summary>
	private bool playerInside=false, die=false;
	private AudioSource audioSource;

	void Awake(){
		audioSource=GetComponent<AudioSource>();

	}
	void OnTriggerEnter(Collider coll){

		if(die)
			return;


		if(coll.tag=="Player" && !playerInside){
			playerInside=true;
			buttonPanel.SetActive(true);

		}
	}

	void OnTriggerExit(Collider coll){

		if(die)
			return;


		if(coll.tag=="Player" && playerInside){
			playerInside=false;
			buttonPanel.SetActive(false);

		}
	}

	public void Die(){		
		die=true;

		CancelInvoke("RandomPose");
	}

	public void ShowStore(){

		storePanel.SetActive(true);
		GUIPanel.SetActive(false);
		// A time scale of zero freezes physics and timed gameplay until CloseStore sets it back to
		// one.
		Time.timeScale=0;
	}

	public void CloseStore(){
		storePanel.SetActive(false);
		GUIPanel.SetActive(true);
		Time.timeScale=1;
	}

	public void StartSellItem(CItemStore item){
		CPlayer player=GameObject.FindGameObjectWithTag("Player").GetComponent<CPlayer>();

		// The price is taken first; only weapon items then create a CWeapon and play the register
		// sound.
		if(player.actualMoney>= item.price){
			player.actualMoney-=item.price;
			Debug.Log("Comprando "+item.name);

			if(item.isWeapon){
				CWeapon newWeapon=new CWeapon(item.name, item.speed, item.damage, item.capacity, item.ammotion, item.image, item.clipReload, item.clipShoot, item.empyGun, item.bullet);
				player.AddWeapon(newWeapon);

				audioSource.clip=cashRegister;
				audioSource.Play();
			}
		}else{
			audioSource.clip=noMoneySound;
			audioSource.Play();
		}
	}
}
