/*
 * Plays the game's scenes under xUnit: each test starts from the title, drives the game with text
 * commands and single frames, and checks labels, object counts, positions and captured console
 * text. The constructor resets the static state that the scenes share and loads level 0, and
 * helpers such as Enter, Buy and Fire chain commands into steps the tests repeat. Sounds,
 * achievements and leaderboards are read as printed lines, so Output clears the capture each time
 * it is read. Game time moves only through "wait" commands and frames.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on the title, as the example does, and plays through the example's levels with its commands.
public class Jobs {

	/// <summary>
	/// Captures everything the stubs print, such as "play: &lt;clip&gt;" lines and the achievement
	/// and leaderboard listings.
	/// </summary>
	StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit makes a new instance for each test, but time scale, axes, buttons and touches are
	/// static and outlive it, so they are reset here before level 0 loads; test parallelization is
	/// disabled for the same shared state.
	/// </summary>
	public Jobs() {
		Console.SetOut(output);
		Levels.Register();
		Time.timeScale = 1;
		CInput.SetAxis("Vertical", 0);
		CInput.SetAxis("Horizontal", 0);
		CInput.SetButton("Fire1", false);
		Input.touchCount = 0;
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// Commands run in the given order, each through Program.Run, so a later command sees what
	/// earlier ones left.
	/// </summary>
	static void Do(params string[] commands) {
		foreach (string command in commands)
			Program.Run(command);
	}

	// From the title into the game, the ad closed and the spawn timers stopped.
	static GM Enter() {
		Do("key Return", "closead", "GM StopSpawns");
		return Find<GM>("GM");
	}

	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static CPlayer Player() { return Find<CPlayer>("Player"); }
	static string Label(string name) { return Find<Text>(name).text; }
	static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }
	static Text ItemLabel(string item, string path) { return GameObject.Find(item).transform.FindChild(path).GetComponent<Text>(); }
	/// <summary>
	/// An item awaits confirmation exactly while its "confirm_buy" child is active.
	/// </summary>
	static bool Confirming(string item) { return GameObject.Find(item).transform.FindChild("confirm_buy").gameObject.activeSelf; }
	static GameObject Spawn(GameObject prefab, float x, float y, float z) { return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity); }

	// Shots are timed on the wall clock, so each waits out the weapon's speed first.
	static void Fire() {
		Thread.Sleep(120);
		Do("controls PressShoot", "controls UnpressShoot");
	}

	static void Buy(string item) {
		// The 1000 granted before each purchase covers any item shown here, and whatever the item
		// leaves unspent stays with the player, so money adds up across several Buy calls.
		Do("Player AddMoney 1000", "unicorn_seller ShowStore", item + " ConfirmClick", "unicorn_seller CloseStore");
	}

	/// <summary>
	/// Reading also clears the capture, so each check sees only what was printed since the previous
	/// read.
	/// </summary>
	string Output() {
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>
	/// The capture is cleared first so the result holds only the listing that ShowAchievements
	/// prints.
	/// </summary>
	string Achievements() {
		Output();
		Do("PlayServices ShowAchievements");
		return Output();
	}

	// A platform of its own, signed in by the game's first call.
	static void FreshPlayGames() {
		// Replacing the platform keeps earlier reports out of the listing that the test then
		// checks.
		Social.Active = new PlayGamesPlatform();
		Do("PlayServices ShowAchievements");
	}

	[Fact]
	public void TitleShowsLoadingAndLoadsTheGameOnReturnOrALiftedTouch() {
		CMenuScript menu = Find<CMenuScript>("menu");
		// The loading canvas stays hidden until Return is released or a touch is lifted.
		Assert.False(menu.canvasLoad.activeSelf);
		Input.Release(KeyCode.Return);
		Engine.Frame();
		Assert.False(menu.canvas.activeSelf);
		Assert.True(menu.canvasLoad.activeSelf);
		Assert.NotNull(GameObject.Find("Player"));
		Do("closead");
		Application.LoadLevel(0);
		Engine.Frame();
		// A touch still held after 0.1 s keeps the title up, and only lifting it ("touch 0") loads
		// the game.
		Do("touch 1", "wait 0.1");
		Assert.NotNull(GameObject.Find("title"));
		Do("touch 0", "closead");
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void PlayGamesSignsInOnTheTitleAndShowsWhatTheGameReported() {
		// The title already installs and signs in a platform, and a fresh one is signed in by the
		// first leaderboard call.
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.True(Social.localUser.authenticated);
		Social.Active = new PlayGamesPlatform();
		Do("PlayServices ShowLeaderboards");
		Assert.True(Social.localUser.authenticated);
		Enter();
		Buy("item_shotgun");
		Buy("item_granade");
		// The pistol, the shotgun and the grenade make three weapons, which reports THREE_WEAPONS
		// at 100.
		Assert.Contains("achievement ACHIEVEMENT_ID_THREE_WEAPONS: 100", Achievements());
	}

	[Fact]
	public void GameStartsWithZeroKillsNormalMusicAndTimeHeldByTheAd() {
		Do("key Return");
		Assert.Null(GameObject.Find("menuCanvas"));
		Assert.Equal("0", Label("victims"));
		Assert.Equal("0", Label("enemies"));
		Assert.Contains("play: music_normal", Output());
		// Time stays at scale 0 until the ad closes, so the two-second wait spawns no victims.
		Assert.Equal(0, Time.timeScale);
		Do("wait 2");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Victim"));
		Do("closead");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapeTogglesThePauseMenu() {
		Enter();
		Do("key Escape");
		Assert.NotNull(GameObject.Find("menuCanvas"));
		Assert.Null(GameObject.Find("playerCanvas"));
		Assert.Equal(0, Time.timeScale);
		Do("key Escape");
		Assert.Null(GameObject.Find("menuCanvas"));
		Assert.NotNull(GameObject.Find("playerCanvas"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void VictimsEnemiesAndWeaponsSpawnOnTheirTimers() {
		// The waits below add up to 1, 6, 15, 74.8 and 75 seconds of game time, which places the
		// first enemy between 74.8 and 75 seconds.
		Do("key Return", "closead", "wait 1");
		Vector3 player = Player().transform.position;
		GameObject[] victims = GameObject.FindGameObjectsWithTag("Victim");
		Assert.Equal(5, victims.Length);
		// Each victim of the first wave appears within 2 units of the player in x and z, at the
		// player's height.
		Assert.All(victims, v => Assert.True(Math.Abs(v.transform.position.x - player.x) <= 2 && Math.Abs(v.transform.position.z - player.z) <= 2 && v.transform.position.y == player.y));
		Do("wait 5");
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("Victim").Length);
		Do("wait 9");
		Assert.Equal(1, Count("floatingWeapon"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Do("wait 59.8");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Do("wait 0.2");
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Equal(65, GameObject.FindGameObjectsWithTag("Victim").Length);
		Assert.Equal(2, Count("floatingWeapon"));
	}

	[Fact]
	public void PressedDirectionMovesThePlayerVerticalFirstAndCyclesItsSprites() {
		Enter();
		Transform player = Player().transform;
		SpriteRenderer sprite = player.FindChild("renderer").GetComponent<SpriteRenderer>();
		// With directions 0 and 2 both held, only the vertical one moves the player, about 0.318
		// along z in one second, and the horizontal axis stays 0.
		Do("controls PressMove 0", "controls PressMove 2", "wait 1", "controls UnpressMove 2");
		Assert.Equal(0f, player.position.x);
		Assert.Equal(0.318, player.position.z, 3);
		Assert.Equal(0f, CInput.GetAxis("Horizontal"));
		var seen = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 30; i++, Engine.Frame())
			seen.Add(sprite.sprite.name);
		Assert.Equal(new[] { "Player_front_0", "Player_front_1" }, seen.OrderBy(s => s));
		while (sprite.sprite.name != "Player_front_1")
			Engine.Frame();
		// After release the walking frame is held for between 0.9 and 1.1 seconds before the
		// standing frame returns.
		Do("controls UnpressMove 0", "wait 0.9");
		Assert.Equal("Player_front_1", sprite.sprite.name);
		Do("wait 0.2");
		Assert.Equal("Player_front_0", sprite.sprite.name);
		Vector3 at = player.position;
		// Direction 4 is expected not to move the player at all.
		Do("controls PressMove 4", "wait 1");
		Assert.Equal(at, player.position);
	}

	[Fact]
	public void HeldFireShootsOneRoundWithTheShotClipAndGunLight() {
		CPlayer player = Enter().killer.GetComponent<CPlayer>();
		Thread.Sleep(120);
		// Holding fire for 0.04 s still spends only one round, so the magazine goes from 6/6 to
		// 5/6.
		Do("controls PressShoot", "wait 0.04", "controls UnpressShoot");
		Assert.Equal("5/6", Label("magazine"));
		Assert.Contains("play: shot", Output());
		Assert.True(player.gunLight.enabled);
		Assert.Equal(1, Count("bullet"));
		// With no move pressed yet, the round flies toward negative z.
		Assert.True(player.transform.FindChild("bullet").position.z < 0);
		Do("wait 0.1");
		// The gun light is expected to be off again within 0.1 s.
		Assert.False(player.gunLight.enabled);
	}

	[Fact]
	public void EmptyMagazineReloadsForTheClipLengthThenAnEmptyGunClicks() {
		Enter();
		Buy("item_granade");
		// The grenade launcher holds one round, so a single shot empties it and leaves 1 in
		// reserve.
		Fire();
		Assert.Equal("0/1", Label("magazine"));
		Assert.Equal("1", Label("ammo"));
		Fire();
		Assert.Contains("play: reload", Output());
		// The reload ends between 0.4 and 0.6 s, moving the last reserve round into the magazine;
		// the two shots after it empty the magazine and then click.
		Do("wait 0.4");
		Assert.Equal("0/1", Label("magazine"));
		Do("wait 0.2");
		Assert.Equal("1/1", Label("magazine"));
		Assert.Equal("0", Label("ammo"));
		Fire();
		Fire();
		Assert.EndsWith("play: empty_gun\n", Output().Replace("\r", ""), StringComparison.Ordinal);
	}

	[Fact]
	public void BulletFliesHitsAVictimTurnsRedAndGoesOrGoesAfterTenSeconds() {
		GM gm = Enter();
		Spawn(gm.victimsPrefab[0], 2.5f, 0, 0);
		Do("controls PressMove 2", "controls UnpressMove 2");
		Fire();
		Transform bullet = Player().transform.FindChild("bullet");
		Do("wait 0.3");
		// After 0.3 s the bullet is 0.9 to 1.0 ahead of the player in x, and by 0.7 s it has
		// reached the victim placed at x 2.5.
		Assert.InRange(bullet.position.x - Player().transform.position.x, 0.9, 1.0);
		Do("wait 0.4");
		Assert.Equal(Color.red, bullet.GetComponent<SpriteRenderer>().color);
		Assert.True(bullet.GetComponent<Animator>().GetBool("Explote"));
		Assert.True(bullet.GetComponent<Rigidbody>().isKinematic);
		Assert.False(bullet.GetComponent<CapsuleCollider>().enabled);
		Assert.Equal("1", Label("victims"));
		Do("wait 0.2");
		Assert.True(bullet == null);
		Fire();
		bullet = Player().transform.FindChild("bullet");
		// A bullet that hits nothing explodes between 9.9 and 10.1 seconds after firing and is
		// gone 0.1 s later.
		Do("wait 9.9");
		Assert.False(bullet.GetComponent<Animator>().GetBool("Explote"));
		Do("wait 0.2");
		Assert.True(bullet.GetComponent<Animator>().GetBool("Explote"));
		Do("wait 0.1");
		Assert.True(bullet == null);
	}

	[Fact]
	public void ConePelletsFlyTheWayItWasFiredAndTheConeGoesOnAHit() {
		GM gm = Enter();
		Buy("item_shotgun");
		Do("controls PressMove 2", "controls UnpressMove 2");
		Fire();
		Transform cone = Player().transform.FindChild("cone");
		Vector3 pellet = cone.GetChild(0).position;
		Do("wait 1");
		// Each pellet moves 3 units in x in one second and keeps its z, following the direction
		// that was pressed before firing.
		Assert.Equal(pellet.x + 3, cone.GetChild(0).position.x, 2);
		Assert.Equal(pellet.z, cone.GetChild(0).position.z, 2);
		Spawn(gm.victimsPrefab[0], cone.position.x, 0, cone.position.z);
		Do("wait 0.02");
		Assert.True(cone == null);
	}

	[Fact]
	public void GranadeDamagesWhatItsCastReachesAfterItsFuseAndLeavesAnExplosion() {
		GM gm = Enter();
		Buy("item_granade");
		Do("controls PressMove 2", "controls UnpressMove 2");
		Vector3 from = Player().transform.position;
		Fire();
		// Both victims sit 3.06 ahead in x at height 3.98; only the one at z 0.5 is within the
		// grenade's cast, so one kill is counted, not two.
		Spawn(gm.victimsPrefab[0], from.x + 3.06f, 3.98f, 0.5f);
		Spawn(gm.victimsPrefab[0], from.x + 3.06f, 3.98f, 3);
		Do("wait 1.6");
		Assert.Equal("0", Label("victims"));
		// The fuse runs out between 1.6 and 1.8 seconds, and the grenade does not hurt the player,
		// whose life stays at 3.
		Assert.NotNull(Player().transform.FindChild("granade"));
		Do("wait 0.2");
		Assert.Null(Player().transform.FindChild("granade"));
		Assert.Equal("1", Label("victims"));
		Assert.Equal(3f, Player().Life);
		Do("explosionPrefab Destroy");
		Assert.Null(GameObject.Find("explosionPrefab"));
	}

	[Fact]
	public void BulletHitTakesALifeUnlessInmortalHealingStopsAtTheStartAndNoLifeKills() {
		CPlayer player = Enter().killer.GetComponent<CPlayer>();
		Spawn(player.firstWeapon.bullet, 0, 0, 0);
		// A bullet landing on the player takes one life, 3 to 2, while Inmortal leaves it at 2.
		Do("wait 0.02");
		Assert.Equal(2f, player.Life);
		player.Inmortal = true;
		Spawn(player.firstWeapon.bullet, 0, 0, 0);
		Do("wait 0.02");
		Assert.Equal(2f, player.Life);
		player.SetDamage(1);
		player.AddLife(5);
		// After the damage and the heals the test expects 2 and then 3, never more than the
		// starting 3.
		Assert.Equal(2f, player.Life);
		player.AddLife(1);
		player.AddLife(1);
		Assert.Equal(3f, player.Life);
		// A damage of 3 kills: the dead sprite faces down, and the body is made kinematic and its
		// collider disabled.
		player.SetDamage(3);
		SpriteRenderer sprite = player.transform.FindChild("renderer").GetComponent<SpriteRenderer>();
		Assert.Equal("Player_dead", sprite.sprite.name);
		Assert.Equal(-1, sprite.transform.forward.y, 3);
		Assert.True(player.GetComponent<Rigidbody>().isKinematic);
		Assert.False(player.GetComponent<CapsuleCollider>().enabled);
	}

	[Fact]
	public void VictimsWalkToTheirDestinationFleeTheKillerAndDropACoinOnDeath() {
		GM gm = Enter();
		CVictim walker = Spawn(gm.victimsPrefab[0], 5, 0, 5).GetComponent<CVictim>();
		CVictim fleeing = Spawn(gm.victimsPrefab[0], 1, 0, 0).GetComponent<CVictim>();
		CVictim sideways = Spawn(gm.victimsPrefab[0], -5, 0, 5).GetComponent<CVictim>();
		walker.SetNavDestination(new Vector3(5, 0, 6));
		sideways.SetNavDestination(new Vector3(-4, 0, 5));
		Do("wait 1.2");
		// In 1.2 s the walker covers 0.4 to 0.6 of the one unit to its destination.
		Assert.InRange(walker.transform.position.z, 5.4, 5.6);
		Assert.Equal(5f, walker.transform.position.x);
		Assert.Equal(new Vector2(0, 1), walker.CharacterForward);
		// CharacterForward follows the walking direction: (0, 1) for +z, (1, 0) for +x.
		Assert.Equal(new Vector2(1, 0), sideways.CharacterForward);
		// The victim beside the killer at the origin moves away from it along x.
		Assert.InRange(fleeing.transform.position.x, 1.4, 1.6);
		fleeing.SetDamage(1);
		Assert.Equal("1", Label("victims"));
		Assert.Equal(1, Count("coin"));
	}

	[Fact]
	public void EnemiesChaseFireTheirOwnWeaponWithinReachAndDropTwoCoins() {
		GM gm = Enter();
		CEnemy enemy = Spawn(gm.enemiesPrefab[0], 2, 0, 0).GetComponent<CEnemy>();
		CEnemy below = Spawn(gm.enemiesPrefab[0], 1, 0, -3).GetComponent<CEnemy>();
		Do("wait 0.5");
		// The enemy starting at x 2 moves toward the player, 0.2 to 0.3 in half a second, and
		// faces (-1, 0).
		Assert.InRange(enemy.transform.position.x, 1.7, 1.8);
		Assert.Equal(new Vector2(-1, 0), enemy.CharacterForward);
		Assert.Equal(new Vector2(0, 1), below.CharacterForward);
		Assert.Null(enemy.transform.FindChild("bullet"));
		Do("wait 0.6");
		// The enemy fires its first shot between 0.5 and 1.1 seconds after it appears.
		Assert.NotNull(enemy.transform.FindChild("bullet"));
		enemy.SetDamage(2);
		Assert.Equal("1", Label("enemies"));
		Assert.Equal(2, Count("coin"));
	}

	[Fact]
	public void KillsAreCountedAndAnEnemyKillInACrowdPlaysTheCrazyMusicForItsLength() {
		GM gm = Enter();
		for (int i = 0; i < 6; i++)
			gm.gameObject.SendMessage("SpawnEnemies");
		for (int i = 0; i < 3; i++)
			gm.gameObject.SendMessage("SpawnVictims");
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			enemy.SetActive(false);
		FreshPlayGames();
		gm.EnemyKilled();
		Assert.Equal("1", Label("enemies"));
		Assert.Contains("play: music_crazy", Output());
		Assert.Contains("DISPARA_PRIMERO", Achievements());
		// The crazy track lasts 5 seconds, as getTimeTrack gives for InGameCrazy, so normal music
		// returns between 4.9 and 5.1 seconds.
		Do("wait 4.9");
		Assert.DoesNotContain("music_normal", Output());
		Do("wait 0.2");
		Assert.Contains("play: music_normal", Output());
		gm.VictimKilled();
		Assert.Equal("1", Label("victims"));
	}

	/// <summary>
	/// Performs kills - 1 kills, checks the id is not yet listed, then performs one more kill and
	/// expects it listed.
	/// </summary>
	void AchievedAt(Action kill, int kills, string id) {
		for (int i = 1; i < kills; i++)
			kill();
		Assert.DoesNotContain(id, Achievements());
		kill();
		Assert.Contains(id, Achievements());
	}

	[Fact]
	public void KillAchievementsGoToPlayGamesAtTheirCounts() {
		GM gm = Enter();
		FreshPlayGames();
		// Kills add up across calls, so the thresholds actually checked are 50, 150 and 300
		// victims and 5, 10 and 30 enemies.
		AchievedAt(gm.VictimKilled, 50, "CAZADOR_NOVEL");
		AchievedAt(gm.VictimKilled, 100, "MATA_DESPEDIDAS");
		AchievedAt(gm.VictimKilled, 150, "FRESCO");
		AchievedAt(gm.EnemyKilled, 5, "MAS_BUENO");
		AchievedAt(gm.EnemyKilled, 5, "MALOTE");
		AchievedAt(gm.EnemyKilled, 20, "MALO_MALO");
	}

	[Fact]
	public void NormalMusicReturnsWhenNoVictimIsLeft() {
		GM gm = Enter();
		// One wave makes five victims, so the fifth kill leaves none and normal music returns.
		gm.gameObject.SendMessage("SpawnVictims");
		Output();
		gm.GetComponent<AudioManager>().PlayMusic(AudioManager.Musics.InGameDead);
		for (int i = 0; i < 4; i++)
			gm.VictimKilled();
		Assert.DoesNotContain("music_normal", Output());
		gm.VictimKilled();
		Assert.Contains("play: music_normal", Output());
	}

	[Fact]
	public void PlayerDeathShowsTheDeathScreenStopsSpawningReportsScoresAndKeepsTheMoney() {
		Do("key Return", "closead", "Player AddMoney 40");
		Find<GM>("GM").VictimKilled();
		Player().SetDamage(3);
		Assert.Contains("play: music_dead", Output());
		// The death text reports 1 victim, 0 police and the seconds survived.
		Assert.Matches("^¡Te han MATADO!\nHas matado a 1 ALUMNOS!\n0 POLICIAS han muerto!\n\n>Y además, has durado \\d+ segundos con vida$", Label("Text"));
		Assert.Null(GameObject.Find("playerCanvas"));
		Assert.Equal(40, PlayerPrefs.GetInt("playerPrefs_money"));
		// After two seconds still no victims appear, since spawning has stopped.
		Do("wait 2", "PlayServices ShowLeaderboards");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Victim"));
		string shown = Output();
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID_ALUMNOS_MATADOS: 1", shown);
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID_PASMA_MUERTA: 0", shown);
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID_COLD_HARD_CASH: 40", shown);
		Assert.Matches("leaderboard YOUR_LEADERBOARD_ID_SUPERVIVIENTES: \\d+", shown);
	}

	[Fact]
	public void RepeatGameReloadsTheGameWhenTheAdClosesAndBackToMenuLoadsTheTitle() {
		GM gm = Enter();
		Player().SetDamage(3);
		Do("GM RepeatGame");
		// Time stays at scale 0 until the ad closes; only then is the scene reloaded and the old
		// GM destroyed.
		Assert.Equal(0, Time.timeScale);
		Assert.True(gm);
		Do("closead");
		Assert.True(gm == null);
		Assert.NotNull(GameObject.Find("playerCanvas"));
		Do("closead", "GM BackToMenu");
		Assert.NotNull(GameObject.Find("title"));
	}

	[Fact]
	public void HudShowsAmmoMoneyAndHeartsFromLife() {
		CPlayer player = Enter().killer.GetComponent<CPlayer>();
		Do("Player AddMoney 70");
		Assert.Equal("12", Label("ammo"));
		Assert.Equal("6/6", Label("magazine"));
		Assert.Equal("70", Label("money"));
		Assert.Equal("70", player.moneyTextStoreGUI.text);
		// Each heart is read by the seventh character of its sprite name.
		Image[] hearts = { player.hearth_01, player.hearth_02, player.hearth_03, player.hearth_04, player.hearth_05 };
		// Life counts in halves: every two units turn one heart from 'e' to 'f', and an odd unit
		// leaves an 'm', so life 3 reads fmeee.
		string[] table = { "eeeee", "meeee", "feeee", "fmeee", "ffeee", "ffmee", "fffee", "fffme", "ffffe", "ffffm", "fffff" };
		for (int life = 0; life <= 10; life++) {
			player.Life = life;
			Engine.Frame();
			Assert.Equal(table[life], string.Concat(hearts.Select(h => h.sprite.name[6])));
		}
	}

	[Fact]
	public void WeaponsReloadCycleAndAreAddedOrRefilled() {
		CPlayer player = Enter().killer.GetComponent<CPlayer>();
		Fire();
		// A reload takes a full magazine from the reserve whatever is left in it: the 5 remaining
		// rounds become 6/6, and the reserve drops from 12 to 6.
		Do("controls UnpressReload", "wait 0.6");
		Assert.Equal("6/6", Label("magazine"));
		Assert.Equal("6", Label("ammo"));
		Do("controls UnpressNextWeapon");
		Assert.Equal("item_pistol", player.actualWeaponImage.sprite.name);
		Buy("item_shotgun");
		Assert.Equal("item_shotgun", player.actualWeaponImage.sprite.name);
		// With two weapons the cycle wraps back to the pistol; a newly bought weapon becomes the
		// current one.
		Do("controls UnpressNextWeapon");
		Assert.Equal("item_pistol", player.actualWeaponImage.sprite.name);
		Buy("item_granade");
		Assert.Equal("item_granade", player.actualWeaponImage.sprite.name);
		Do("controls UnpressNextWeapon", "Player AddMoney 5");
		Assert.Equal("item_pistol", player.actualWeaponImage.sprite.name);
		// Buying the shotgun again refills it to 2/2 with 16 in reserve, and 1905 is the three
		// grants of 1000 plus 5, less what the three purchases cost.
		Buy("item_shotgun");
		Assert.Equal("2/2", Label("magazine"));
		Assert.Equal("16", Label("ammo"));
		Assert.Equal("1905", Label("money"));
	}

	[Fact]
	public void WeaponCountsReportTheirAchievements() {
		CPlayer player = Enter().killer.GetComponent<CPlayer>();
		FreshPlayGames();
		for (int count = 2; count <= 10; count++) {
			player.AddWeapon(new CWeapon("arma" + count, 1, 1, 1, 1, null, null, null, null, null));
			string shown = Achievements();
			// The player starts with one weapon, so count is the number held, and the achievements
			// appear at 3, 5 and 10.
			Assert.Equal(count >= 3, shown.Contains("THREE_WEAPONS"));
			Assert.Equal(count >= 5, shown.Contains("FIVE_WEAPONS"));
			Assert.Equal(count >= 10, shown.Contains("TEN_WEAPONS"));
		}
	}

	[Fact]
	public void BillGatesStartsWithAFortune() {
		Input.Release(KeyCode.Return);
		Engine.Frame();
		// The flag is set while the level is still loading, before the ad closes, so the player
		// starts with 999999.
		Player().BillGates = true;
		Do("closead", "closead");
		Assert.Equal("999999", Label("money"));
	}

	[Fact]
	public void SellerPanelShowsWhileThePlayerIsInsideUntilTheSellerDies() {
		Enter();
		Do("controls PressMove 0", "wait 1.2", "controls UnpressMove 0");
		Assert.NotNull(GameObject.Find("sellerButtons"));
		Do("controls PressMove 1", "wait 1.2", "controls UnpressMove 1");
		Assert.Null(GameObject.Find("sellerButtons"));
		// After the seller dies its panel stays hidden, even with the player back inside.
		Do("unicorn_seller Die", "controls PressMove 0", "wait 1.2", "controls UnpressMove 0");
		Assert.Null(GameObject.Find("sellerButtons"));
	}

	[Fact]
	public void StoreShowsItsItemsAndSellsOnlyForEnoughMoney() {
		CPlayer player = Enter().killer.GetComponent<CPlayer>();
		Do("unicorn_seller ShowStore");
		Assert.Null(GameObject.Find("playerCanvas"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Escopeta", ItemLabel("item_shotgun", "info/Title").text);
		Assert.Equal("Dispara en abanico", ItemLabel("item_shotgun", "info/info").text);
		Assert.Equal("300", ItemLabel("item_shotgun", "info/price").text);
		// Only the last clicked item awaits confirmation.
		Do("item_pistol Click", "item_shotgun Click");
		Assert.False(Confirming("item_pistol"));
		Assert.True(Confirming("item_shotgun"));
		// 299 is one short of the shotgun's 300: no_money plays, the money and weapon stay, and
		// the confirmation closes.
		Do("Player AddMoney 299", "item_shotgun ConfirmClick");
		Assert.Contains("play: no_money", Output());
		Assert.Equal(299, player.actualMoney);
		Assert.Equal("item_pistol", player.actualWeaponImage.sprite.name);
		Assert.False(Confirming("item_shotgun"));
		// 350 buys the shotgun and leaves 50.
		Do("Player AddMoney 51", "item_shotgun ConfirmClick");
		Assert.Contains("play: cash_register", Output());
		Assert.Equal(50, player.actualMoney);
		Assert.Equal("item_shotgun", player.actualWeaponImage.sprite.name);
		Do("item_potion ConfirmClick");
		Assert.DoesNotContain("play:", Output());
		Assert.Equal(0, player.actualMoney);
		Assert.Equal("item_shotgun", player.actualWeaponImage.sprite.name);
		Do("item_potion Click", "item_potion CancelClick");
		Assert.False(Confirming("item_potion"));
		Do("unicorn_seller CloseStore");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(GameObject.Find("playerCanvas"));
	}

	[Fact]
	public void HouseLowersItsWallsWhileThePlayerIsInside() {
		Enter();
		Transform wall = GameObject.Find("wall1").transform;
		float up = wall.position.y;
		Do("controls PressMove 3", "wait 1.2", "controls UnpressMove 3", "wait 1");
		// One second after the player enters, the wall is partway down, between 0.1 and 0.9 below
		// its top.
		Assert.InRange(wall.position.y, up - 0.9, up - 0.1);
		Do("wait 1.2");
		// The wall settles 1 below its start and is back up within 2.1 s after the player leaves.
		Assert.Equal(up - 1, wall.position.y, 3);
		Do("controls PressMove 2", "wait 1.2", "controls UnpressMove 2", "wait 2.1");
		Assert.Equal(up, wall.position.y, 3);
	}

	[Fact]
	public void CameraFollowsThePlayerWithItsPaddingAtZMinusThree() {
		Enter();
		Do("controls PressMove 2", "wait 1", "controls UnpressMove 2", "wait 0.5");
		Vector3 player = Player().transform.position;
		Vector3 camera = GameObject.Find("camera").transform.position;
		// The camera matches the player's x, sits 2 above it and stays at z -3.
		Assert.Equal(player.x, camera.x, 3);
		Assert.Equal(player.y + 2, camera.y, 3);
		Assert.Equal(-3f, camera.z);
	}

	[Fact]
	public void MusicPlaysEachTrackOnceGivesItsLengthAndRestoresAfterADelay() {
		AudioManager music = Enter().GetComponent<AudioManager>();
		Output();
		music.PlayMusic(AudioManager.Musics.Menu);
		music.PlayMusic(AudioManager.Musics.Menu);
		music.PlayMusic(AudioManager.Musics.InGameCrazy);
		// Asking for the track already playing prints nothing, so Menu is heard once.
		Assert.Equal("play: music_menu\nplay: music_crazy\n", Output().Replace("\r", ""));
		// getTimeTrack gives each Musics value's length in enum order.
		Assert.Equal(new[] { 0f, 30, 60, 5, 10 }, Enum.GetValues<AudioManager.Musics>().Select(music.getTimeTrack));
		music.SetRestoreMusic(1, AudioManager.Musics.InGameDead);
		// The restore is due after 1 s, so the dead music starts between 0.9 and 1.1 s.
		Do("wait 0.9");
		Assert.DoesNotContain("music_dead", Output());
		Do("wait 0.2");
		Assert.Contains("play: music_dead", Output());
	}

	[Fact]
	public void SafeSpotIsTheOneFarthestFromThePlayerOrItsOwnPlace() {
		GM gm = Enter();
		// With the killer at the origin safe1 is farthest, and at (6, 0, 6) safe3 is; with no safe
		// spots the killer's own position comes back.
		Assert.Equal(GameObject.Find("safe1").transform.position, gm.GetSafeLocationAvoidPlayer());
		gm.killer.position = new Vector3(6, 0, 6);
		Assert.Equal(GameObject.Find("safe3").transform.position, gm.GetSafeLocationAvoidPlayer());
		gm.safeLocs = new Transform[0];
		Assert.Equal(new Vector3(6, 0, 6), gm.GetSafeLocationAvoidPlayer());
	}

	[Fact]
	public void TappingThePlayerPlaysItsLaugh() {
		Enter();
		Output();
		Do("Player OnMouseDown");
		// The laugh clip is expected to play when the player is tapped.
		Assert.Contains("play: laugh", Output());
	}

	[Fact]
	public void WeaponReloadTakesAtMostACapacityFromTheReserveAndEmptyShotsStayAtZero() {
		var weapon = new CWeapon("pistola", 1, 1, 10, 25, null, null, null, null, null);
		for (int i = 0; i < 7; i++)
			weapon.Shoot();
		// The reload takes a full 10 from the reserve even with 3 left in the magazine: the
		// reserve goes 25 to 15, then to 5 and 0 on the next two reloads, and the magazine ends at
		// 5.
		weapon.Reload();
		Assert.Equal(10, weapon.actualContainer);
		Assert.Equal(15, weapon.ammotion);
		weapon.Reload();
		weapon.Reload();
		Assert.Equal(5, weapon.actualContainer);
		Assert.Equal(0, weapon.ammotion);
		for (int i = 0; i < 6; i++)
			weapon.Shoot();
		// Shots from an empty magazine keep it at 0 rather than going negative.
		Assert.Equal(0, weapon.actualContainer);
	}
}
