/*
 * Keeps a Play Games helper alive across scene loads. It opens the leaderboard or achievement UI
 * only for an authenticated user.
 */
using UnityEngine;

public class CPlayServices : MonoBehaviour {

	void Awake(){
		DontDestroyOnLoad(this);
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
		GooglePlayGames.PlayGamesPlatform.Activate();
	}

	void Start() {
		Initialize();
	}

	public void ShowLeaderboards(){
		if(Initialize()){
			Social.ShowLeaderboardUI();
		}
	}
	public void ShowAchievements(){
		if(Initialize()){
			Social.ShowAchievementsUI();
		}
	}

	private bool Initialize(){
		// authenticate user:
		if(!Social.localUser.authenticated){

			((GooglePlayGames.PlayGamesPlatform) Social.Active).Authenticate((bool success) =>{
			}, false);
			// When the user is not signed in, authentication is started and false is returned, so
			// the UI opens only on a later request.
			return false;
		}

		return true;
	}

}
