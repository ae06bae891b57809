/*
 * On each left click, casts a ray from the camera, and if the ray hits a candle it toggles that
 * candle, plays a sound, counts the move, refreshes every line and checks for a win. After a win,
 * any click loads the title screen.
 */
using UnityEngine;

public class ClickChecker : MonoBehaviour {

	new private Camera camera;
	private GameController gameController;

	void Start() {
		camera = FindObjectOfType<Camera>();
		gameController = FindObjectOfType<GameController>();
	}
	
	void Update () {

		if (Input.GetMouseButtonDown(0)) {

			if (!gameController.wonGame) {
				Ray ray = camera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();

				if (Physics.Raycast(ray, out hit)) {

					//	Check if we hit a candle
					if (hit.collider.GetComponentInParent<Candle>()) {
						hit.collider.GetComponentInParent<Candle>().OnClick();
						gameController.audio.PlayFlameOut();

						gameController.moves++;
						gameController.SwitchAllLines();
						gameController.CheckIfWonGame();
					}

				}
			}
			else {
				Application.LoadLevel("titlescreen");
			}

		}

	}
}
