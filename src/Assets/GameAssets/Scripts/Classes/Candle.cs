/*
 * Makes a clickable candle whose light flickers with Perlin noise and which, when clicked, toggles
 * itself and each candle in connectedCandles. Whether it counts as lit is the light's enabled
 * flag. At wake it builds one line object per linked candle, and SwitchLines shows a line only
 * while both candles are lit.
 */
using UnityEngine;

public class Candle : MonoBehaviour {

	private Light candleLight;
	private ParticleSystem flames;

	public Candle[] connectedCandles;
	private LineRenderer[] lines;
	public Material lineMaterial;

	private float startValue;

	void Awake() {
		candleLight = GetComponentInChildren<Light>();
		flames = GetComponentInChildren<ParticleSystem>();

		// lines[i] always joins this candle to connectedCandles[i]. The endpoints are set only
		// once here, so the lines do not follow candles that move later.
		lines = new LineRenderer[connectedCandles.Length];

		for (int i = 0; i < connectedCandles.Length; i++) {
			GameObject _line =  new GameObject();
			_line.transform.parent = transform;

			lines[i] = _line.AddComponent<LineRenderer>();
			lines[i].SetPosition(0, transform.position);
			lines[i].SetPosition(1, connectedCandles[i].transform.position);
			lines[i].SetWidth(0.2f, 0.2f);
			lines[i].material = lineMaterial;
		}
	}

	void Start () {

		// A random noise row per candle keeps the candles from flickering in step.
		startValue = Random.Range(0f, 256f);
	}
	
	void Update () {

		float noiseLevel = Mathf.PerlinNoise(startValue, Time.time * 2);
		// Noise is mapped to an intensity of 1 to 2, so a sample of 0.5 gives 1.5.
		candleLight.intensity = Mathf.Lerp(1.0f, 2f, noiseLevel);

	}

	public void OnClick() {
		SwitchStatus();
		SwitchConnectedStatuses();
	}

	public void SwitchStatus() {
		candleLight.enabled = !candleLight.enabled;
		flames.enableEmission = !flames.enableEmission;
	}

	private void SwitchConnectedStatuses() {
		for (int i = 0; i < connectedCandles.Length; i++) {
			// Only direct neighbours toggle, and a link is one-way unless the other candle also
			// lists this one.
			connectedCandles[i].SwitchStatus();
		}
	}

	/// Show or hide line renderers
	public void SwitchLines() {
		for (int i = 0; i < connectedCandles.Length; i++) {
			if (isLit() && connectedCandles[i].isLit()) {
				lines[i].enabled = true;
			}
			else {
				lines[i].enabled = false;
			}
		}
	}

	/// Returns true if this candle is lit
	public bool isLit() {
		return candleLight.enabled;
	}
}
