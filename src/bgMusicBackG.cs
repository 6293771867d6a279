using UnityEngine;

/// <summary>
/// Sits on the music button "btntogglebgmusic" and plays or stops the background music by
/// GampPlayLoader.isbgmscPlay.
/// </summary>
public class bgMusicBackG : MonoBehaviour {

	public AudioSource bgMusic;

	public void setbgMusicTogglr()
	{
		if (GampPlayLoader.isbgmscPlay) {
			if (!bgMusic.isPlaying)
				bgMusic.Play();
		} else
			bgMusic.Stop();
	}

	public void OnClickToggleBgMusic()
	{
		GampPlayLoader.isbgmscPlay = !GampPlayLoader.isbgmscPlay;
		setbgMusicTogglr();
	}
}
