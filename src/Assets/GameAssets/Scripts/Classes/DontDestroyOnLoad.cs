/*
 * Keeps this object alive when later scenes are loaded.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

	private void Start() {
		DontDestroyOnLoad(this.gameObject);
	}

}
