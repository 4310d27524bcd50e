// The two levels, built in code where Unity would load its scenes: the title (0) and the game (1).
// Sprites and clips are blank placeholders; a clip has only its name and length.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder creates its level's objects through the helpers at the bottom, which make objects,
/// attach components and fill their fields.
/// </summary>
public static class Levels {

	/// <summary>
	/// Fills slots 0 and 1 of Application.levels with the two builders. Main calls it before it
	/// loads level 0.
	/// </summary>
	public static void Register() {
		Application.levels[0] = Title;
		Application.levels[1] = Game;
	}

	/// <summary>
	/// The menu script gets both labels: the prompt as canvas and the loading text as canvasLoad.
	/// CPlayServices sits on a separate root object named PlayServices.
	/// </summary>
	static void Title() {
		GameObject title = Label("title", null, "Pulsa Return o toca la pantalla").gameObject;
		GameObject loading = Label("loading", null, "Cargando...").gameObject;
		CMenuScript menu = Make("menu").AddComponent<CMenuScript>();
		menu.canvas = title;
		menu.canvasLoad = loading;
		Make("PlayServices").AddComponent<CPlayServices>();
	}

	static void Game() {
		// This object holds the templates. It is deactivated at once, so the projectiles,
		// explosion, coin, victim, enemy and floating weapon made under it stay inactive and are
		// not returned by the by-name or by-tag finds.
		GameObject prefabs = Make("prefabs");
		prefabs.SetActive(false);

		// Canvases: the player's HUD and touch controls, the pause menu, the death screen, the seller's panels.
		GameObject playerCanvas = Make("playerCanvas");
		// The pause menu is a single label and starts active, while the death screen, seller
		// buttons and store below start hidden.
		GameObject menuCanvas = Label("menuCanvas", null, "PAUSA").gameObject;
		GameObject deathCanvas = Make("deathCanvas");
		// An empty label named Text under the death screen, hidden along with it.
		Label("Text", deathCanvas, "");
		deathCanvas.SetActive(false);
		GameObject sellerButtons = Label("sellerButtons", null, "Tienda").gameObject;
		sellerButtons.SetActive(false);
		GameObject store = Make("store");
		store.SetActive(false);

		// The shop: a weapon for each projectile kind and a potion.
		CItemStore pistol = Item(store, "item_pistol", "Pistola", "Dispara de uno en uno", 100, Projectile(prefabs, "bullet", "Bullet", 0.1f));
		pistol.speed = 0.1f; pistol.damage = 1; pistol.capacity = 6; pistol.ammotion = 12;
		CItemStore shotgun = Item(store, "item_shotgun", "Escopeta", "Dispara en abanico", 300, Projectile(prefabs, "cone", "BulletCone", 0.2f));
		shotgun.speed = 0.1f; shotgun.damage = 2; shotgun.capacity = 2; shotgun.ammotion = 8;
		// i takes -1, 0 and 1, so three pellets sit at local z -0.2, 0 and 0.2 under the cone
		// projectile, each with its own Rigidbody.
		for (int i = -1; i <= 1; i++)
			Make("pellet", shotgun.bullet, 0, i * 0.2f).AddComponent<Rigidbody>();
		// The tag Granade gives this template CGranade and a sphere of radius 0.5.
		CItemStore granade = Item(store, "item_granade", "Granada", "Explota al segundo y medio", 500, Projectile(prefabs, "granade", "Granade", 0.5f));
		granade.speed = 0.1f; granade.damage = 5; granade.capacity = 1; granade.ammotion = 1;
		// A null bullet makes Item set isWeapon to false.
		CItemStore potion = Item(store, "item_potion", "Pocion", "No es un arma", 50, null);
		potion.isPotion = true;
		// The explosion template is also registered with Resources under its object name,
		// explosionPrefab.
		GameObject explosion = Make("explosionPrefab", prefabs);
		explosion.AddComponent<CExplosion>();
		Resources.Register("explosionPrefab", explosion);

		// Print looks up the tag Player to report the player's position.
		GameObject player = Make("Player");
		player.tag = "Player";
		// Character adds CPlayer, a renderer child and sprite sets named after the object, such as
		// Player_front_0.
		CPlayer cPlayer = Character<CPlayer>(player);
		player.AddComponent<AudioSource>();
		cPlayer.speedAnim = 4;
		cPlayer.firstWeapon = pistol;
		cPlayer.laught = Clip("laugh", 1);
		// The gun light is a child at the player's origin and starts disabled.
		cPlayer.gunLight = Make("gunLight", player).AddComponent<Light>();
		cPlayer.gunLight.enabled = false;
		// Two labels share the name money, one on the HUD and one in the store panel. Print tells
		// them apart by their paths.
		cPlayer.moneyTextGUI = Label("money", playerCanvas, "");
		cPlayer.moneyTextStoreGUI = Label("money", store, "");
		cPlayer.ammotionTxtGUI = Label("ammo", playerCanvas, "");
		cPlayer.cargadorTxtGUI = Label("magazine", playerCanvas, "");
		// Five heart images on the HUD. The three heart sprites below are stored as fields, not
		// assigned to these images here.
		cPlayer.actualWeaponImage = Picture("weapon", playerCanvas);
		cPlayer.hearth_01 = Picture("heart1", playerCanvas);
		cPlayer.hearth_02 = Picture("heart2", playerCanvas);
		cPlayer.hearth_03 = Picture("heart3", playerCanvas);
		cPlayer.hearth_04 = Picture("heart4", playerCanvas);
		cPlayer.hearth_05 = Picture("heart5", playerCanvas);
		cPlayer.fullHearth = new Sprite { name = "heart_full" };
		cPlayer.mediumHearth = new Sprite { name = "heart_medium" };
		cPlayer.empyHearth = new Sprite { name = "heart_empty" };

		// The touch controls live under the HUD, and their four buttons are image children of the
		// controls object.
		TouchJoystick controls = Make("controls", playerCanvas).AddComponent<TouchJoystick>();
		controls.player = cPlayer;
		controls.joystick = Picture("joystick", controls.gameObject).gameObject;
		controls.fireBtn = Picture("fire", controls.gameObject).gameObject;
		controls.reloadBtn = Picture("reload", controls.gameObject).gameObject;
		controls.nextBtn = Picture("next", controls.gameObject).gameObject;

		// The camera is a root object at (0, 0, -3) and is given the player's transform as its
		// target.
		CameraFollowPlayer camera = Make("camera", null, 0, -3).AddComponent<CameraFollowPlayer>();
		camera.target = player.transform;
		camera.paddingY = 2;

		// The seller is a trigger sphere of radius 1 at (0, 0, 1.8) and is given the HUD and both
		// shop panels.
		CSeller seller = Trigger<CSeller>("unicorn_seller", 0, 1.8f);
		seller.buttonPanel = sellerButtons;
		seller.storePanel = store;
		seller.GUIPanel = playerCanvas;
		seller.cashRegister = Clip("cash_register", 1);
		seller.noMoneySound = Clip("no_money", 1);

		// The walls are made as children of the house, so their positions are local. With the
		// house at x -1.8, wall1 lands at world (-2.8, 0, 0) and wall2 at (-1.8, 0, 1).
		CWallVisibility house = Trigger<CWallVisibility>("house", -1.8f, 0);
		house.Walls_Hide = new[] { Make("wall1", house.gameObject, -1, 0), Make("wall2", house.gameObject, 0, 1) };

		// The victim and the enemy share this one coin template.
		GameObject coin = Make("coin", prefabs);
		// Life is 1 for victims and 2 for enemies. Walker gives both a speedMove of 0.5.
		CVictim victim = Walker<CVictim>(prefabs, "victim", "Victim", 1);
		victim.Flee = true;
		victim.coin = coin;
		CEnemy enemy = Walker<CEnemy>(prefabs, "enemy", "Enemy", 2);
		enemy.firstWeapon = pistol;
		enemy.coin = coin;

		// The GM object carries both the GM script and the AudioManager.
		GameObject gm = Make("GM");
		gm.tag = "GM";
		GM cGm = gm.AddComponent<GM>();
		AudioManager music = gm.AddComponent<AudioManager>();
		music.musicMenu = Clip("music_menu", 30);
		music.musicInGameNormal = Clip("music_normal", 60);
		music.musicInGameCrazy = Clip("music_crazy", 5);
		music.musicDead = Clip("music_dead", 10);
		cGm.DeathCanvas = deathCanvas;
		cGm.playerCanvas = playerCanvas;
		cGm.menuCanvas = menuCanvas;
		// Each spawn array holds one template from under prefabs.
		cGm.victimsPrefab = new[] { victim.gameObject };
		cGm.enemiesPrefab = new[] { enemy.gameObject };
		cGm.weaponsFloatingPrefab = new[] { Make("floatingWeapon", prefabs) };
		cGm.killer = player.transform;
		// The safe spots and weapon spawns are bare root objects that serve only for their
		// positions, here (8, 0, 8), (-8, 0, 6) and (4, 0, -9).
		cGm.safeLocs = new[] { Make("safe1", null, 8, 8).transform, Make("safe2", null, -8, 6).transform, Make("safe3", null, 4, -9).transform };
		cGm.victimsKilledText = Label("victims", playerCanvas, "");
		cGm.enemyKilledText = Label("enemies", playerCanvas, "");
		cGm.spawnWeaponsPositions = new[] { Make("weaponSpawn1", null, 3, 3).transform, Make("weaponSpawn2", null, -3, -3).transform };
	}

	/// <summary>
	/// A null or destroyed parent makes a root object. The parent is set first and the position
	/// after it, so x and z are local to the parent and y is always 0.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0) {
		var g = new GameObject(name);
		g.transform.parent = parent ? parent.transform : null;
		g.transform.localPosition = new Vector3(x, 0, z);
		return g;
	}

	static Text Label(string name, GameObject parent, string text) {
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(string name, GameObject parent) {
		return Make(name, parent).AddComponent<Image>();
	}

	static AudioClip Clip(string name, float length) {
		return new AudioClip { name = name, length = length };
	}

	/// <summary>
	/// Returns two frames named after the set: Sprites("Player_left") gives Player_left_0 and
	/// Player_left_1.
	/// </summary>
	static Sprite[] Sprites(string name) {
		return new[] { new Sprite { name = name + "_0" }, new Sprite { name = name + "_1" } };
	}

	/// <summary>
	/// Sprite names are built from the object's name, so a character on an object named victim gets
	/// victim_front_0, victim_front_1 and victim_dead.
	/// </summary>
	static T Character<T>(GameObject g) where T : CharacterMove3D {
		T character = g.AddComponent<T>();
		Make("renderer", g).AddComponent<SpriteRenderer>();
		character.front = Sprites(g.name + "_front");
		character.left = Sprites(g.name + "_left");
		character.right = Sprites(g.name + "_right");
		character.down = Sprites(g.name + "_down");
		character.sprite_die = new Sprite { name = g.name + "_dead" };
		return character;
	}

	// A victim or enemy prefab, walking on its agent.
	static T Walker<T>(GameObject prefabs, string name, string tag, float life) where T : CharacterMove3D {
		// The name becomes the prefix of the sprite names, and the tag is the one Print counts in
		// its status line for victims and enemies.
		GameObject g = Make(name, prefabs);
		g.tag = tag;
		g.AddComponent<NavMeshAgent>();
		T character = Character<T>(g);
		character.Life = life;
		character.speedMove = 0.5f;
		return character;
	}

	/// <summary>
	/// Places a root object at (x, 0, z) with a sphere trigger of radius 1, then adds T last and
	/// returns it.
	/// </summary>
	static T Trigger<T>(string name, float x, float z) where T : Component {
		GameObject g = Make(name, null, x, z);
		SphereCollider trigger = g.AddComponent<SphereCollider>();
		trigger.isTrigger = true;
		trigger.radius = 1;
		return g.AddComponent<T>();
	}

	/// <summary>
	/// The tag picks the set of components. Bullet gets CBullet, a capsule, an Animator and a
	/// SpriteRenderer. Granade gets a sphere and CGranade. Any other tag gets a sphere and
	/// CBulletCone. Every kind gets a Rigidbody, and the radius goes to its single collider.
	/// </summary>
	static GameObject Projectile(GameObject prefabs, string name, string tag, float radius) {
		GameObject g = Make(name, prefabs);
		g.tag = tag;
		g.AddComponent<Rigidbody>();
		if (tag == "Bullet") {
			g.AddComponent<CBullet>();
			g.AddComponent<CapsuleCollider>().radius = radius;
			g.AddComponent<Animator>();
			g.AddComponent<SpriteRenderer>();
		} else {
			g.AddComponent<SphereCollider>().radius = radius;
			if (tag == "Granade")
				g.AddComponent<CGranade>();
			else
				g.AddComponent<CBulletCone>();
		}
		return g;
	}

	// A store item: its labels under "info", and a confirm panel.
	static CItemStore Item(GameObject store, string name, string title, string description, int price, GameObject bullet) {
		GameObject g = Make(name, store);
		g.tag = "StoreItem";
		GameObject info = Make("info", g);
		Label("Title", info, "");
		Label("info", info, "");
		Label("price", info, "");
		Picture("image", info);
		// The purchase prompt starts hidden beside the info labels.
		Label("confirm_buy", g, "Comprar?").gameObject.SetActive(false);
		CItemStore item = g.AddComponent<CItemStore>();
		// Setting name on the component renames its object, so item_pistol becomes Pistola. The
		// sprite below still takes the first name.
		item.name = title;
		item.description = description;
		item.price = price;
		item.image = new Sprite { name = name };
		item.isWeapon = bullet != null;
		item.bullet = bullet;
		// Each item gets its own new shot, reload and empty-gun clips, all with the same names and
		// lengths.
		item.clipShoot = Clip("shot", 0.2f);
		item.clipReload = Clip("reload", 0.5f);
		item.empyGun = Clip("empty_gun", 0.1f);
		return item;
	}
}
