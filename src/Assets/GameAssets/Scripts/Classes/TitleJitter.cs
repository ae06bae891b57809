/*
 * Wobbles this object's rotation and, if doScale is set, its uniform scale, using one Perlin noise
 * sample each frame.
 */
using UnityEngine;

public class TitleJitter : MonoBehaviour {

	private float startValue;
	public float minScale = 1.0f;
	public float maxScale = 1.25f;
	public bool doScale = true;

    void Start() {
        startValue = Random.Range(0f, 256f);
    }

    void Update() {

        float noise = Mathf.PerlinNoise(startValue, Time.time * 2);
        // A noise value of 0.5 gives 0 degrees, and the extremes tilt the object by up to 2
        // degrees either way.
        transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(-2.0f, 2.0f, noise));

		if (doScale) { 
			 transform.localScale = new Vector3(Mathf.Lerp(minScale, maxScale, noise), Mathf.Lerp(minScale, maxScale, noise), Mathf.Lerp(minScale, maxScale, noise));
		}
    }
}
