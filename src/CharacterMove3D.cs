/*
 * Shared character logic. Move only picks sprites from the four direction arrays and records the
 * facing, and an idle frame returns one second after the last move. Shoot spawns a projectile in
 * that facing once the weapon's interval has passed. Bullet collisions lower Life through
 * SetDamage. Die lays the sprite flat, freezes the body and disables the collider; subclasses
 * extend Die and Move.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CapsuleCollider))]
public  abstract class CharacterMove3D : MonoBehaviour {

	public new string name;
	public float speedMove=0.03f, speedAnim=0.1f;
	public Sprite[] front, left, right, down;
	public Sprite sprite_die;
	[Range(1,10)] public float Life=3;
	public int index_idle=0;
	protected bool isDie=false;
	public bool Inmortal=false;
	public bool NoClip=false;
	/// <summary>
	/// Life at Awake; AddLife never raises Life above it.
	/// </summary>
	float totalLife;
	int i_actualIndex;
	/// <summary>
	/// Float animation cursor shared by all directions; its integer part is the frame index.
	/// </summary>
	float f_actualIndex;
	protected Rigidbody rb;
	SpriteRenderer spriteRender;
	public Light gunLight;
	bool gunLightActive=false, reloading=false;
	/// <summary>
	/// Time of the last fired shot, compared against weapon.speed in seconds.
	/// </summary>
	System.DateTime timeLastShoot;


	public Vector2 CharacterForward {get; private set;}


	// Use this for initialization
	protected virtual void Awake () {
		rb=GetComponent<Rigidbody>();
		spriteRender=GetSpriteRenderer();
		
		rb.constraints=RigidbodyConstraints.FreezeRotation;

		CharacterForward=new Vector2(0, -1);
		
		timeLastShoot=System.DateTime.Now;
		totalLife=Life;
		
	}	

	public virtual void Move(Vector2 dir){
		Sprite[] sprites=null;

		if(dir.x>0){

			sprites=right;
		}else if(dir.x<0){

			sprites=left;
		}else if(dir.y>0){

			sprites=front;
		}else if(dir.y<0){

			sprites=down;
		}

		if(sprites!=null && sprites.Length>0){
			
			CancelInvoke("RestoreIdlePosition");

			CharacterForward=dir;

			// With speedAnim 0.1 and deltaTime 0.02 the cursor grows 0.002 per call, so each frame
			// lasts 500 calls. Past the array's end it resets to 0.
			f_actualIndex+=speedAnim*Time.deltaTime;

			i_actualIndex=(int) f_actualIndex;


			if(i_actualIndex>sprites.Length-1)
				f_actualIndex=i_actualIndex=0;
			
			
			GetSpriteRenderer().sprite=sprites[i_actualIndex];

			// Each Move cancels and re-arms this, so the idle frame appears only after a full
			// second without movement.
			Invoke("RestoreIdlePosition", 1);
		}
	}

	public Transform GetTransform(){
		return GetComponent<Transform>();
	}

	void RestoreIdlePosition(){

		if(CharacterForward.x>0){
			GetSpriteRenderer().sprite=right[index_idle];
		}else if(CharacterForward.x<0){
			GetSpriteRenderer().sprite=left[index_idle];
		}else if(CharacterForward.y>0){
			GetSpriteRenderer().sprite=front[index_idle];
		}else if(CharacterForward.y<0){
			GetSpriteRenderer().sprite=down[index_idle];
		}
	}

	
	void OnCollisionEnter(Collision coll){
		if(!Inmortal && coll.transform.tag=="Bullet"){
			Debug.Log("Me ha dado");
			// Every Bullet-tagged hit costs one point, whatever the weapon's damage.
			SetDamage(1);
		}
	}
	
	
	protected SpriteRenderer GetSpriteRenderer(){
		
		return GetComponent<Transform>().FindChild("renderer").GetComponent<SpriteRenderer>();
	}
	
	
	
	public void SetDamage(float damage){
		Life-=damage;
		
		// Die disables the collider, so no further collisions reach OnCollisionEnter.
		if(Life<=0)
			Die();
	}
	
	public void AddLife(int points){
		Debug.Log("Añadiendo "+points+" puntos de vida a "+Life+" puntos actuales");
		if((Life+=1)>totalLife)
			Life=totalLife;
		
		Debug.Log("Han quedado "+Life+" puntos en total");
	}
	public virtual void Die(){
		isDie=true;
		CancelInvoke("RestoreIdlePosition");
		
		
		GetSpriteRenderer().sprite=sprite_die;

		GetComponent<Rigidbody>().isKinematic=true;

		GetComponent<CapsuleCollider>().enabled=false;

		GetSpriteRenderer().sortingLayerName="Floor";
		GetSpriteRenderer().sortingOrder=1;
		
		// Rotating the renderer 90° about X lays the death sprite flat on the floor.
		GetComponent<Transform>().FindChild("renderer").transform.rotation=Quaternion.Euler(new Vector3(90, 0, 0));
		
		GetComponent<Transform>().FindChild("renderer").transform.localPosition=new Vector3(0, -0.15f, 0);
		
	}
	
	public void ReloadWeapon(CWeapon weapon){
		StartCoroutine(IReloadWeapon(weapon));
	}
	
	IEnumerator IReloadWeapon(CWeapon weapon){
		
		reloading=true;

		GetComponent<AudioSource>().clip=weapon.clipReload;
		GetComponent<AudioSource>().Play();
		
		// Waits for the reload clip's length; reloading blocks Shoot until then.
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);

		weapon.Reload();

		reloading=false;
	}
	
	public virtual void Shoot(CWeapon weapon){
		// A shot, reload or empty click happens only once weapon.speed seconds have passed since
		// the last fired shot.
		if((System.DateTime.Now-timeLastShoot).TotalSeconds>=weapon.speed)
		{
			//Cargador vacio, pero con municion
			if(weapon.actualContainer<=0 && !reloading && weapon.ammotion>0){
				
				// reloading stays true until IReloadWeapon finishes, so neither this branch nor
				// the firing branch runs in the meantime.
				ReloadWeapon(weapon);
				
			}else if(weapon.actualContainer>0 && !reloading){
				
				GetComponent<AudioSource>().clip=weapon.clipShoot;
				GetComponent<AudioSource>().Play();
				
				weapon.Shoot();
				timeLastShoot=System.DateTime.Now;
				
				
				
				if(gunLight){

					gunLight.enabled=true;
					Invoke("FinishGunLight", 0.1f);
					
				}
				
				Vector3 offset=Vector3.zero;
				//Se dispara hacia la derecha
				if(CharacterForward==new Vector2(1, 0)){
					offset=transform.right-new Vector3(1, 0, 0);
					//Se dispara hacia la izquierda
				}else if(CharacterForward==new Vector2(-1, 0)){
					offset=-transform.right+new Vector3(1, 0, 0);
					//Se dispara hacia arriba
				}else if(CharacterForward==new Vector2(0, 1)){
					offset=transform.forward-new Vector3(0, 0, 1);
					//Se dispara hacia abajo
				}else if(CharacterForward==new Vector2(0, -1)){
					offset=-transform.forward+new Vector3(0, 0, 1);
				}
				
				GameObject bullet=((GameObject) 
				                   Instantiate(weapon.bullet, transform.position+offset, Quaternion.identity));
				bullet.transform.parent=GetComponent<Transform>();
				// The prefab's tag picks which projectile component receives the facing and the
				// weapon damage.
				if(weapon.bullet.tag=="Bullet"){
					bullet.GetComponent<CBullet>().Initialize(CharacterForward, weapon.damage);
				}else if(weapon.bullet.tag=="BulletCone"){
					bullet.GetComponent<CBulletCone>().Initialize(CharacterForward, weapon.damage);
				}else if(weapon.bullet.tag=="Granade"){
					bullet.GetComponent<CGranade>().Initialize(CharacterForward, weapon.damage);
				}
				
				Debug.Log("Disparando hacia "+offset);
				
			}else if(weapon.ammotion==0){
				
				// Reached when no ammunition is left, for example an empty clip with zero reserve.
				GetComponent<AudioSource>().clip=weapon.empyGun;
				GetComponent<AudioSource>().Play();
			}
		}
	}

	void FinishGunLight(){
		gunLight.enabled=false;

	}
}
