/*
 * Switches one AudioSource between four music clips picked by the Musics enum. It remembers the
 * current track so that asking for the same one again does not restart it. It can also schedule a
 * later switch through a coroutine that waits and then calls PlayMusic.
 */
using UnityEngine;
using System.Collections;

[RequireComponentAttribute(typeof(AudioSource))]
public class AudioManager : MonoBehaviour {

	public AudioClip musicMenu, musicInGameNormal, musicInGameCrazy, musicDead;

	private Musics actualTrack=Musics.None;
	public enum Musics{
		None, Menu, InGameNormal, InGameCrazy, InGameDead
	}

	void Awake(){

	}
	public void PlayMusic(Musics track){

		// Returning here keeps a track that is already current from starting over when it is
		// requested again.
		if(actualTrack==track)
			return;

		AudioSource audio=GetComponent<AudioSource>();
		if(track==Musics.Menu){
			audio.clip=musicMenu;
		}else
			if(track==Musics.InGameNormal)
				audio.clip=musicInGameNormal;
			else
				if(track==Musics.InGameCrazy)
					audio.clip=musicInGameCrazy;
				else
					if(track==Musics.InGameDead)
						audio.clip=musicDead;

		actualTrack=track;
		audio.Play();
	}

	/// <summary>
	/// After time seconds, restore calls PlayMusic(music), which still skips the switch if that
	/// track is current by then.
	/// </summary>
	public void SetRestoreMusic(float time, Musics music){
		StartCoroutine(restore(time, music));
	}

	public float getTimeTrack(Musics track){
		if(track==Musics.Menu)
			return musicMenu.length;
		else if(track==Musics.InGameNormal)
			return musicInGameNormal.length;
		else if(track==Musics.InGameCrazy)
			return musicInGameCrazy.length;
		else if(track==Musics.InGameDead)
			return musicDead.length;		
		
		// None has no clip, so its length is reported as zero.
		return 0;
	}
	IEnumerator restore(float time, Musics music){
		yield return new WaitForSeconds(time);
		PlayMusic(music);
	}
}
