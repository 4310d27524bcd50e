/*
 * Player character that reads axis and fire input each frame, moves its Rigidbody in one of four
 * directions and shoots the selected weapon. Weapons come from a list that grows through
 * AddWeapon. OnGUI mirrors ammunition, clip, money and Life onto UI texts and five heart images.
 * On death the money is written to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CPlayer : CharacterMove3D {

	private Dictionary<string, CWeapon> d_weapons;
	/// <summary>
	/// Weapons are kept in pickup order; actualWeapon indexes this list and must stay in range,
	/// because Update and OnGUI read it directly.
	/// </summary>
	private List<CWeapon> weapons;
	private int actualWeapon=0;
	public bool BillGates=false;
	public Text moneyTextGUI;
	public Text moneyTextStoreGUI;
	public Text ammotionTxtGUI;
	public Text cargadorTxtGUI;
	public Image actualWeaponImage;
	public Image hearth_01;
	public Image hearth_02;
	public Image hearth_03;
	public Image hearth_04;
	public Image hearth_05;
	public Sprite fullHearth;
	public Sprite mediumHearth;
	public Sprite empyHearth;

	public CItemStore firstWeapon;

	public AudioClip laught;
	/// <summary>
	/// PlayerPrefs key under which the money is written when the player dies.
	/// </summary>
	private static string PLAYERPREF_MONEY="playerPrefs_money";
	public int actualMoney {get; set;}
	private int totalBullets=0;
	
	void Start () {

		d_weapons=new Dictionary<string, CWeapon>();
		weapons=new List<CWeapon>();

		CWeapon first=new CWeapon(firstWeapon.name, firstWeapon.speed, firstWeapon.damage, firstWeapon.capacity, firstWeapon.ammotion, firstWeapon.image, firstWeapon.clipReload, firstWeapon.clipShoot, firstWeapon.empyGun, firstWeapon.bullet);

		// This must run before the first OnGUI or Shoot, since both index the weapon list.
		AddWeapon(first);

		//player
		if(BillGates){
			actualMoney+=999999;
		}else{
			actualMoney=0;

		}
	}

	void Update () {

		if(isDie)
			return;
		//move
		float V=CInput.GetAxis("Vertical");
		float H=CInput.GetAxis("Horizontal");

		// Vertical input takes priority, so a diagonal input moves only up or down.
		if(V>0){
			Move(new Vector2(0, 1));
		}else if(V<0){
			Move(new Vector2(0, -1));
		}else if(H>0){
			Move(new Vector2(1, 0));
		}else if(H<0){
			Move(new Vector2(-1, 0));
		}


		//Shoot
		if(CInput.GetButton("Fire1")){
			Shoot(weapons[actualWeapon]);
		}
	}
	
	public override void Die(){
		base.Die();

		GameObject.FindGameObjectWithTag("GM").GetComponent<GM>().PlayerKilled();

		// Money reaches PlayerPrefs only at death.
		PlayerPrefs.SetInt(PLAYERPREF_MONEY, actualMoney);

		Debug.Log("Player asesinado");

	}

	public override void Move(Vector2 dir){
		base.Move(dir);
		// The step is dir × 10 × speedMove × deltaTime; with speedMove 0.03 and deltaTime 0.02
		// that is 0.006 units per frame.
		rb.MovePosition(rb.position + new Vector3(dir.x*10, 0, dir.y*10)*speedMove*Time.deltaTime);
	}

	public bool IsPlayerDie(){
		return isDie;
	}

	void OnGUI(){

		ammotionTxtGUI.text=weapons[actualWeapon].ammotion+"";
		cargadorTxtGUI.text=weapons[actualWeapon].actualContainer+"/"+weapons[actualWeapon].container;
		moneyTextGUI.text=actualMoney+"";
		moneyTextStoreGUI.text=actualMoney+"";


		//Vida del player en el GUI
		if(Life>=10){
			
			// Each heart stands for two Life points, drawn full, then medium for an odd remainder,
			// then empty. Fractional Life drops to the lower band: Life 6.5 shows three full
			// hearts, and Life 7 shows three full, one medium and one empty.
			hearth_01.sprite=fullHearth;
			hearth_02.sprite=fullHearth;
			hearth_03.sprite=fullHearth;
			hearth_04.sprite=fullHearth;
			hearth_05.sprite=fullHearth;
			
		}else if(Life>=9){
			
			hearth_01.sprite=fullHearth;
			hearth_02.sprite=fullHearth;
			hearth_03.sprite=fullHearth;
			hearth_04.sprite=fullHearth;
			hearth_05.sprite=mediumHearth;
			
		}else if(Life>=8){
			
			hearth_01.sprite=fullHearth;
			hearth_02.sprite=fullHearth;
			hearth_03.sprite=fullHearth;
			hearth_04.sprite=fullHearth;
			hearth_05.sprite=empyHearth;
			
		}else if(Life>=7){
			
			hearth_01.sprite=fullHearth;
			hearth_02.sprite=fullHearth;
			hearth_03.sprite=fullHearth;
			hearth_04.sprite=mediumHearth;
			hearth_05.sprite=empyHearth;
			
		}else if(Life>=6){
			
			hearth_01.sprite=fullHearth;
			hearth_02.sprite=fullHearth;
			hearth_03.sprite=fullHearth;
			hearth_04.sprite=empyHearth;
			hearth_05.sprite=empyHearth;
			
		}else if(Life>=5){
			
			hearth_01.sprite=fullHearth;
			hearth_02.sprite=fullHearth;
			hearth_03.sprite=mediumHearth;
			hearth_04.sprite=empyHearth;
			hearth_05.sprite=empyHearth;
			
		}else if(Life>=4){
			
			hearth_01.sprite=fullHearth;
			hearth_02.sprite=fullHearth;
			hearth_03.sprite=empyHearth;
			hearth_04.sprite=empyHearth;
			hearth_05.sprite=empyHearth;
			
		}else if(Life>=3){
			
			hearth_01.sprite=fullHearth;
			hearth_02.sprite=mediumHearth;
			hearth_03.sprite=empyHearth;
			hearth_04.sprite=empyHearth;
			hearth_05.sprite=empyHearth;
			
		}else if(Life>=2){
			
			hearth_01.sprite=fullHearth;
			hearth_02.sprite=empyHearth;
			hearth_03.sprite=empyHearth;
			hearth_04.sprite=empyHearth;
			hearth_05.sprite=empyHearth;
			
		}else if(Life>=1){
			
			hearth_01.sprite=mediumHearth;
			hearth_02.sprite=empyHearth;
			hearth_03.sprite=empyHearth;
			hearth_04.sprite=empyHearth;
			hearth_05.sprite=empyHearth;
			
		}else{
			
			hearth_01.sprite=empyHearth;
			hearth_02.sprite=empyHearth;
			hearth_03.sprite=empyHearth;
			hearth_04.sprite=empyHearth;
			hearth_05.sprite=empyHearth;
			
		}
	}

	void OnMouseDown(){
		GetComponent<AudioSource>().clip=laught;
		GetComponent<AudioSource>().Play();
	}

	public void AddWeapon(CWeapon weapon){

		// Weapons are matched by name, so getting one already owned selects it and adds the new
		// one's ammunition instead of storing a duplicate.
		int i=weapons.FindIndex(f=>f.name==weapon.name);

		if(i>=0){
			actualWeapon=i;
			actualWeaponImage.sprite=weapons[i].sprite;
			weapons[i].AddAmmotion(weapon.ammotion);

			Debug.Log("sumando ammotion: "+weapons[i].ammotion);

		}else{
			Debug.Log("No tenia esta arma");
			weapons.Add(weapon);
			// A new weapon is appended at the end; advancing from the one before it selects it.
			actualWeapon=weapons.Count-2;
			NextWeapon();
		}

		// Only the highest tier reached is reported per call; five weapons report just the
		// five-weapon achievement.
		if (weapons.Count >= 10)
			Social.ReportProgress("ACHIEVEMENT_ID_TEN_WEAPONS", 100.0, (bool success) => {

			});
		else if (weapons.Count >= 5)
			Social.ReportProgress("ACHIEVEMENT_ID_FIVE_WEAPONS", 100.0, (bool success) => {
			
			});
		else if (weapons.Count >= 3)
			Social.ReportProgress("ACHIEVEMENT_ID_THREE_WEAPONS", 100.0, (bool success) => {
			
			});
	}	
	public void AddMoney(int amount){
		actualMoney+=amount;

	}
	public int GetMoney(){
		return actualMoney;
	}

	public void NextWeapon(){
		// Going past the last weapon wraps back to index 0.
		if((++actualWeapon)>(weapons.Count-1))
			actualWeapon=0;

		actualWeaponImage.sprite=weapons[actualWeapon].sprite;
		
		Debug.Log("mostrando we "+actualWeapon);
	}

	public void ReloadWeapon(){
		ReloadWeapon(weapons[actualWeapon]);
	}
}
