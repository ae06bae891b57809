using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {

	public Candle[] candles;
	private int[] startingCandles;
	public int candlesToPutOut = 5;

	public ParticleSystem fireRing;
	public ParticleSystem catParticles;
	public bool wonGame;

	new private Camera camera;
	public Transform cameraEndPosition;

	public GameObject pentagrandma;
	public Transform[] gameEndText;

	public int moves;
	public GameAudio audio;
	public GameObject brightLight;

	private void Start() {
		candles = FindObjectsOfType<Candle>();
		camera = FindObjectOfType<Camera>();
		audio = FindObjectOfType<GameAudio>();

		// One slot per candle switched at start, holding its index.
		startingCandles = new int[candlesToPutOut];
		System.Array.Fill(startingCandles, -1);	//	None chosen yet: 0 is a candle too.
		DoStartingCandles();

		//	If all candles ended up lit or all unlit, do another round of starting candles.
		if (CheckIfAllCandlesLit() || CheckIfAllCandlesUnlit()) {
			Debug.Log("Resetting");
			// Only one retry is made; startingCandles still holds the first round's picks, and
			// each one blocks reuse until its slot is overwritten.
			DoStartingCandles();
		}
	}

	private void Update() {
		if (Input.GetKeyDown(KeyCode.B)) {
			Instantiate(brightLight, Vector3.zero, Quaternion.identity);
		}
	}

	//	Gets a random amount of candles, switches its statuses, and makes note of which ones we changed.
	private void DoStartingCandles() {

		// If no unused index turns up in 100 tries, the last random pick is switched anyway and
		// its slot keeps its old value.
		for (int e = 0; e < candlesToPutOut; e++) {
			int candleNumber = 0;

			//	Gets a number which corresponds to a candle , and checks to see if we have already used that number.
			for (int i = 0; i < 100; i++) {
				// The integer Range excludes the maximum, so this gives 0 to candles.Length - 1.
				candleNumber = Random.Range(0, candles.Length);

				bool CandleHasAlreadyBeenChosen = false;
				for (int x = 0; x < startingCandles.Length; x++) {
					if (candleNumber == startingCandles[x])	{
						CandleHasAlreadyBeenChosen = true;
					}
				}

				if (!CandleHasAlreadyBeenChosen) {
					startingCandles[e] = candleNumber;
					break;
				}
			}

			//	With a valid and random candle number now, switch its status, as well as all the ones connected to it.
			candles[candleNumber].SwitchStatus();
			// Switching toggles, so a candle hit an even number of times ends where it started.
			for (int i = 0; i < candles[candleNumber].connectedCandles.Length; i++) {
				candles[candleNumber].connectedCandles[i].SwitchStatus();
			}
		}

		//	Show me.
		for (int i = 0; i < startingCandles.Length; i++) {
			Debug.Log(startingCandles[i]);
		}

		// Lines refresh only after every switch, so they reflect the final state.
		SwitchAllLines();
	}

	///	Show line renderers
	public void SwitchAllLines() {
		for (int i = 0; i < candles.Length; i++) {
			candles[i].SwitchLines();
		}
	}

	/// Returns true if all the candles are lit (we have won)
	private bool CheckIfAllCandlesLit() {
		int numberOfCandlesLitWhenLooped = 0;

		for (int i = 0; i < candles.Length; i++) {
			if (candles[i].isLit()) {
				numberOfCandlesLitWhenLooped++;
			}
		}

		//	If the number of lit candles is the total amount of candles in the game, return true.
		if (numberOfCandlesLitWhenLooped == candles.Length) {
			return true; 
		}

		return false;
	}

	/// Returns true if all the candles are unlit (foolish)
	private bool CheckIfAllCandlesUnlit() {
		int numberOfCandlesUnlitWhenLooped = 0;

		for (int i = 0; i < candles.Length; i++) {
			if (!candles[i].isLit()) {
				numberOfCandlesUnlitWhenLooped++;
			}
		}

		//	If the number of unlit candles is the total amount of candles in the game, return true.
		if (numberOfCandlesUnlitWhenLooped == candles.Length) {
			return true; 
		}

		return false;
	}

	/// Checks if we've won!
	public void CheckIfWonGame() {
		if (CheckIfAllCandlesLit()) {
			wonGame = true;
			Debug.Log("YOU WIN IN " + moves + " MOVES.");

			audio.PlayCompleteSound();
			// wonGame is set first, so ClickChecker stops counting moves while the sequence runs.
			StartCoroutine(EndGameSequence());
		}
	}

	/// Makes the end game stuff happen
	public IEnumerator EndGameSequence() {

		yield return new WaitForSeconds(0.5f);
		// Each candle toggles once more, staggered by 0.025 s; for example, 20 candles take 0.5 s.
		for (int i = 0; i < candles.Length; i++) {
			candles[i].SwitchStatus();
			audio.PlayFlameOut();
			yield return new WaitForSeconds(0.025f);
		}

		audio.fireCrackleSource.Stop();
		audio.PlayFireBurst();

		yield return new WaitForSeconds(0.5f);
		audio.PlayCatsOuttaHell();
		audio.fireCrackleSource.clip = audio.fireRoaring;
		audio.fireCrackleSource.Play();

		StartCoroutine(DoCameraEndMove());
		StartCoroutine(DoPentagrandmaMove());
		StartCoroutine(DoGameEndText());
	
		fireRing.Play();
		catParticles.Play();

		audio.PlayEndMusic();

		//	How evil we are.
		yield return new WaitForSeconds(2.0f);
		audio.PlayGrandmaCackle();
		yield return 0;
	}

	/// Move camera to end position.
	private IEnumerator DoCameraEndMove() {

		while (true) {
			// Each frame covers a fraction of the remaining distance (about 1.25% at 60 fps), so
			// the camera eases in without quite arriving; the loop never ends.
			camera.transform.position = Vector3.Lerp(camera.transform.position, cameraEndPosition.position, Time.deltaTime * 0.75f);
			camera.transform.rotation = Quaternion.Lerp(camera.transform.rotation, cameraEndPosition.rotation, Time.deltaTime * 0.5f);

			yield return 0;
		}
	}

	///	Move the pentagrandma evilly to end position.
	private IEnumerator DoPentagrandmaMove() {

		Vector3 endPosition = pentagrandma.transform.position;
		// The placed position is the target; it starts 1 unit down along its own axes and rises.
		pentagrandma.transform.Translate(Vector3.down * 1.0f);
		pentagrandma.SetActive(true);

		Transform pLight = pentagrandma.transform.GetChild(0);

		while (true) {
			// Uses this controller's forward, not the pentagrandma's, and keeps drifting for as
			// long as the loop runs.
			pLight.Translate(-transform.forward * Time.deltaTime * 2.0f);
			pentagrandma.transform.position = Vector3.Lerp(pentagrandma.transform.position, endPosition, Time.deltaTime * 2.0f);

			yield return 0;
		}
	}

	///	Move the in-game end text evilly to its end position.
	private IEnumerator DoGameEndText() {

		Vector3[] endPositions = new Vector3[gameEndText.Length];

		for (int i = 0; i < gameEndText.Length; i++) {
			endPositions[i] = gameEndText[i].position;
			// Each text is pushed 1000 units along its own forward, then eased back.
			gameEndText[i].Translate(Vector3.forward * 1000.0f);

			gameEndText[i].gameObject.SetActive(true);
		}

		while (true) {
			for (int i = 0; i < gameEndText.Length; i++) {
				gameEndText[i].position = Vector3.Lerp(gameEndText[i].position, endPositions[i], Time.deltaTime * 1.5f);
			}

			yield return 0;
		}
	}

	///	Return to titlescreen with a click.
	public void ReturnToMenu() {
		audio.PlayClickSound();
		Application.LoadLevel("titlescreen");
	}
}
