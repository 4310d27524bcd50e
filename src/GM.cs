/*
 * Runs one play session. It spawns victims, enemies and weapon pickups on timers around the killer
 * transform and keeps kill counters and on-screen totals. It also changes music through
 * AudioManager, reports achievements and scores through Social, shows an interstitial ad and runs
 * a pause menu driven by Time.timeScale. VictimKilled, EnemyKilled and PlayerKilled share the live
 * counts with the spawn methods, which use them as caps. PlayerKilled stops the spawns and fills
 * the death screen.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Common;
using GoogleMobileAds.Api;

public class GM : MonoBehaviour {

	public GameObject DeathCanvas;
	public GameObject playerCanvas;
	public GameObject menuCanvas;

	public GameObject[] victimsPrefab;
	public GameObject[] enemiesPrefab;
	public GameObject[] weaponsFloatingPrefab;

	public Transform killer;
	public Transform[] safeLocs;
	public Text victimsKilledText;
	public Text enemyKilledText;
	public Transform[] spawnWeaponsPositions;

	/// <summary>
	/// Running totals for the session, shown in the two Text fields and reported as scores.
	/// </summary>
	private int victimsKilled = 0;
	private int enemiesKilled = 0;

	/// <summary>
	/// Live counts, raised by each spawn and lowered by each kill callback.
	/// </summary>
	private int victimsCount = 0;
	private int enemiesCount = 0;

	/// <summary>
	/// The caps are tested with &gt;, so one more round still spawns at the cap. With five per
	/// batch, victims can reach 65 and enemies 6.
	/// </summary>
	private static int MAX_VICTIMS = 60; 
	private static int MAX_ENEMIES = 5;
	public float RadiusSpawnVictims = 2f;
	/// <summary>
	/// This is compared against an int loop counter, so fractions round up: 2.5 spawns three
	/// victims per batch.
	/// </summary>
	public float spawnNumberOfVictims = 5f;

	public Transform VICTIM_TEST;

	/// <summary>
	/// Wall-clock start time, so durations computed from it include time spent paused in the menu
	/// or an ad.
	/// </summary>
	private System.DateTime timeStartPlay;
	private bool menuShowed = false;

	private void Awake() {
		timeStartPlay = System.DateTime.Now;
	}

	// Use this for initialization
	private void Start () {
		menuCanvas.SetActive(false);
		GetComponent<AudioManager>().PlayMusic(AudioManager.Musics.InGameNormal);
		// InvokeRepeating takes method names as strings, and StopSpawns cancels by the same
		// names, so a rename must change both. Victims start at 1 s then every 5 s, enemies at 75
		// s then every 45 s, weapons at 15 s then every 45 s.
		InvokeRepeating("SpawnVictims", 1f, 5f);
		InvokeRepeating("SpawnEnemies", 75f, 45f);
		InvokeRepeating("SpawnWeapon", 15f, 45f);

		victimsKilledText.text = "0";
		enemyKilledText.text = "0";

		EasyGoogleMobileAds.GetInterstitialManager ().SetTestDevices (true, "YOUR_TEST_DEVICE_ID");
		EasyGoogleMobileAds.GetInterstitialManager ().PrepareInterstitial ("YOUR_AD_UNIT_ID");
		// The ad pauses the game while it is open and resumes it on close.
		EasyGoogleMobileAds.GetInterstitialManager ().GetInterstitial ().OnAdOpened = () => {Time.timeScale = 0;};
		EasyGoogleMobileAds.GetInterstitialManager ().GetInterstitial ().OnAdClosed = () => {Time.timeScale = 1;};

		EasyGoogleMobileAds.GetInterstitialManager ().ShowInterstitial ();
	}
	
	public void ShowMenu(bool show) {
		menuShowed = show;
		menuCanvas.SetActive(show);
		playerCanvas.SetActive(!show);
		Time.timeScale = show ? 0 : 1;
	}

	private void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) 
		{
			ShowMenu(!menuShowed);
		}

	}

	public Vector3 GetKillerPos() {
		return killer.position;
	}

	/// <summary>
	/// Starts from the killer's own position (distance 0) and keeps any spot strictly farther away.
	/// It returns the farthest spot, the first one on ties, or the killer's position if safeLocs is
	/// empty.
	/// </summary>
	public Vector3 GetSafeLocationAvoidPlayer() {
		Vector3 result = GetKillerPos();

		foreach (Transform spot in safeLocs) {
			if (Vector3.Distance(spot.position, GetKillerPos()) > Vector3.Distance(result, GetKillerPos())) {
				result = spot.position;
			}
		}
		return result;
	}

	void SpawnVictims() {
		if (victimsCount > MAX_VICTIMS) {return;}

		for(var i = 0; i < spawnNumberOfVictims; i++)
		{
			Vector3 safeLocation = safeLocs[Random.Range(0, safeLocs.Length)].position;
			Vector3 positionWillSpawn;
			// Each victim lands at a random x and z within RadiusSpawnVictims of the killer, at
			// the killer's height.
			positionWillSpawn = new Vector3(killer.position.x + Random.Range(-RadiusSpawnVictims, RadiusSpawnVictims), killer.position.y, killer.position.z + Random.Range(-RadiusSpawnVictims, RadiusSpawnVictims));


			// The prefab arrays must be non-empty, because Random.Range(0, 0) returns 0 and the
			// indexing then fails.
			Instantiate(victimsPrefab[Random.Range(0, victimsPrefab.Length)], positionWillSpawn, Quaternion.identity);

			victimsCount++;
		}


	}

	public void StopSpawns() {
		CancelInvoke("SpawnVictims");
		CancelInvoke("SpawnEnemies");
		CancelInvoke("SpawnWeapon");
	}

	void SpawnEnemies() {
		if (enemiesCount > MAX_ENEMIES) {return;}
		Vector3 safeLocation = safeLocs[Random.Range(0, safeLocs.Length)].position;
		safeLocation = new Vector3(safeLocation.x, killer.position.y, safeLocation.z);
		Vector3 positionWillSpawn;
		positionWillSpawn = new Vector3(killer.position.x + Random.Range(-RadiusSpawnVictims, RadiusSpawnVictims), killer.position.y, killer.position.z + Random.Range(-RadiusSpawnVictims, RadiusSpawnVictims));

		Instantiate(enemiesPrefab[Random.Range(0, enemiesPrefab.Length)], positionWillSpawn, Quaternion.identity);

		enemiesCount++;

	}

	void SpawnWeapon() {
		Instantiate(weaponsFloatingPrefab[Random.Range(0, weaponsFloatingPrefab.Length)], spawnWeaponsPositions[Random.Range(0, spawnWeaponsPositions.Length)].position, Quaternion.identity);
	}

	public void VictimKilled() {
		victimsKilledText.text = ""+ ++victimsKilled;
		victimsCount--;

		// When no live victims are left, the music goes back to the normal track.
		if (victimsCount < 1) {
			GetComponent<AudioManager>().PlayMusic(AudioManager.Musics.InGameNormal);
		}

		// Each kill reports only the highest tier reached. Lower tiers were sent on earlier kills
		// as the total climbed, and the current tier is sent again on every later kill.
		if (victimsKilled >= 300) {
			Social.ReportProgress (GameCode.GPGSIds.achievement_fresco, 100f, (bool success) => {});
		} else if (victimsKilled >= 150) {
			Social.ReportProgress (GameCode.GPGSIds.achievement_mata_despedidas, 100f, (bool success) => {});
		} else if (victimsKilled >= 50) {
			Social.ReportProgress (GameCode.GPGSIds.achievement_cazador_novel, 100f, (bool success) => {});
		}
	}

	public void EnemyKilled() {
		enemyKilledText.text = ""+ ++enemiesKilled;
		enemiesCount--;

		// This is tested after the decrement. For example, 6 live enemies drop to 5, and with 11
		// or more live victims the crazy track starts and SetRestoreMusic is given the normal one.
		if (enemiesCount > 4 && victimsCount > 10) {
			GetComponent<AudioManager>().PlayMusic(AudioManager.Musics.InGameCrazy);
			GetComponent<AudioManager>().SetRestoreMusic(GetComponent<AudioManager>().getTimeTrack (AudioManager.Musics.InGameCrazy), AudioManager.Musics.InGameNormal);
			Social.ReportProgress (GameCode.GPGSIds.achievement_dispara_primero, 100f, (bool success) => {});
		}

		if (enemiesKilled >= 30) {
			Social.ReportProgress (GameCode.GPGSIds.achievement_malo_malo, 100f, (bool success) => {});
		} else if (enemiesKilled >= 10) {
			Social.ReportProgress (GameCode.GPGSIds.achievement_malote, 100f, (bool success) => {});
		} else if (enemiesKilled >= 5) {
			Social.ReportProgress (GameCode.GPGSIds.achievement_mas_bueno_que_chuck, 100f, (bool success) => {});
		}
	}

	public void PlayerKilled() {
		GetComponent<AudioManager> ().PlayMusic (AudioManager.Musics.InGameDead);
		StopSpawns ();

		System.TimeSpan timePlay = System.DateTime.Now - timeStartPlay;

		int timeInGP = 0;
		string unit = string.Empty;
		// A minute or more is shown in whole minutes, anything less in whole seconds. So 2 min 45
		// s shows 2 and 45.9 s shows 45.
		if (timePlay.TotalMinutes >= 1) {
			timeInGP = Mathf.FloorToInt ((float)timePlay.TotalMinutes);
			unit = "minutos";
		} else {
			timeInGP = Mathf.FloorToInt ((float)timePlay.TotalSeconds);
			unit = "segundos";
		}

		var deathText = string.Format ("¡Te han MATADO!\nHas matado a {0} ALUMNOS!\n{1} POLICIAS han muerto!\n\n>Y además, has durado {2} {3} con vida", victimsKilled, enemiesKilled, timeInGP, unit);

		// DeathCanvas needs a direct child named Text.
		DeathCanvas.GetComponent<Transform> ().FindChild ("Text").GetComponent<Text> ().text = deathText;
		DeathCanvas.SetActive (true);
		playerCanvas.SetActive (false);

		Social.ReportScore (victimsKilled, GameCode.GPGSIds.leaderboard_alumnos_matados, (bool success) => {});
		Social.ReportScore (enemiesKilled, GameCode.GPGSIds.leaderboard_pasma_muerta, (bool success) => {});
		Social.ReportScore (killer.GetComponent<CPlayer> ().GetMoney(), GameCode.GPGSIds.leaderboard_cold_hard_cash, (bool success) => {});
		Social.ReportScore ((long)(System.DateTime.Now - timeStartPlay).TotalMilliseconds, GameCode.GPGSIds.leaderboard_supervivientes_del_apocalipsis, (bool success) => {});

	}

	public void RepeatGame() {
		EasyGoogleMobileAds.GetInterstitialManager ().ShowInterstitial ();
		// The level reload runs only when the ad's close event fires. This handler replaces the
		// one set in Start.
		EasyGoogleMobileAds.GetInterstitialManager ().GetInterstitial ().OnAdClosed = () => { Application.LoadLevel(1); };
	}

	public void BackToMenu() {
		Application.LoadLevel(0);
	}
}
