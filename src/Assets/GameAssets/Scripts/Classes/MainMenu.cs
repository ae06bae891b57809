/*
 * Runs the title menu. Each button plays a click sound and then loads a difficulty scene or quits
 * the game. The voice clip starts one second after the menu opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public AudioSource voiceAudioSource;
	public AudioClip clickSound;

	private void Start() {
		StartCoroutine(PlayVoice());
	}

	public void LoadEasy() {
		PlayClickSound();
		Application.LoadLevel("easy");
	}

	public void LoadMed() {
		PlayClickSound();
		Application.LoadLevel("med");
	}

	public void LoadHard() {
		PlayClickSound();
		Application.LoadLevel("hard");
	}

	public void LoadEvil() {
		PlayClickSound();
		Application.LoadLevel("veryhard");
	}

	public void ExitGame() {
		PlayClickSound();
		Application.Quit();
	}

	/// Plays the very nice voice file
	private IEnumerator PlayVoice() {
		yield return new WaitForSeconds(1.0f);
		voiceAudioSource.Play();
	}

	private void PlayClickSound() {
		// PlayOneShot layers the click over the voice clip on the same source without stopping it.
		voiceAudioSource.PlayOneShot(clickSound);
	}
}
