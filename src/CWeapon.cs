/*
 * Keeps one weapon's fixed stats and sounds, plus two ammo counts. These are the rounds in the
 * magazine (actualContainer, which starts full at container) and the reserve rounds (ammotion).
 */
using UnityEngine;

public class CWeapon
{

	public CWeapon(string name, float speed, float damage, int container, int ammotion, Sprite image, AudioClip clipReload, AudioClip clipShoot, AudioClip empyGun, GameObject bullet) {
		this.name = name;
		this.speed = speed;
		this.damage = damage;
		this.container = container;
		this.sprite = image;
		this.clipShoot = clipShoot;
		this.clipReload = clipReload;
		this.empyGun = empyGun;
		this.bullet = bullet;
		this.actualContainer = container;
		this.ammotion = ammotion;
	}

	public string name { get; private set; }

	public float speed { get; private set; }

	public float damage { get; private set; }

	public Sprite sprite {get; private set; }

	public AudioClip clipReload {get; private set;}
	
	public AudioClip clipShoot {get; private set;}
	
	public AudioClip empyGun {get; private set;}

	
	public GameObject bullet { get; private set; }
	
	public int container { get; private set; }

	public int actualContainer { get; private set; }

	public float timeReload { get; private set; }

	public int ammotion { get; private set; }

	/// <summary>
	/// Each shot removes one round; once the magazine is at zero it stays at zero.
	/// </summary>
	public void Shoot() {
		if (--actualContainer < 0) 
		{
			actualContainer = 0;
		}
	}
	public void Reload() {
		// Moves up to one magazine from the reserve and sets the magazine to that amount. With
		// container 10 and reserve 25, the result is 10 and 15; with reserve 4, it is 4 and 0.
		int take = Mathf.Min(container, ammotion);
		ammotion -= take;
		actualContainer = take;
	}

	public void AddAmmotion(int amount) {
		ammotion += amount;
	}
}
