/*
 * Plays each sound effect as a one-shot on the shared audioSource, so effects can overlap, while
 * the end music uses its own source through Play; fireCrackleSource has no method here and is left
 * for other code to start.
 */
using UnityEngine;

public class GameAudio : MonoBehaviour {

	public AudioSource audioSource;
	public AudioSource fireCrackleSource;
	public AudioSource endMusicSource;

	public AudioClip flameOut;
	public AudioClip completeSound;
	public AudioClip fireBurst;
	public AudioClip catsOuttaHell;
	public AudioClip grandmaCackle;
	public AudioClip clickSound;
	public AudioClip fireRoaring;

	public void PlayFlameOut() {
		audioSource.PlayOneShot(flameOut);
	}

	public void PlayCompleteSound() {
		audioSource.PlayOneShot(completeSound);
	}

	public void PlayFireBurst() {
		audioSource.PlayOneShot(fireBurst);
	}

	public void PlayCatsOuttaHell() {
		audioSource.PlayOneShot(catsOuttaHell);
	}

	public void PlayGrandmaCackle() {
		audioSource.PlayOneShot(grandmaCackle);
	}

	public void PlayClickSound() {
		audioSource.PlayOneShot(clickSound);
	}

	public void PlayEndMusic() {
		endMusicSource.Play();
	}
}
