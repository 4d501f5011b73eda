using UnityEngine;

/// <summary>
/// A car's indicators: the right or left one blinks while migR or migL is set.
/// </summary>
public class PovorotControl : MonoBehaviour {

	public bool migR;
	public bool migL;
	public GameObject povorotR;
	public GameObject povorotL;
	public float period = 0.5f;

	private float timer;

	void Update () {
		timer += Time.deltaTime;
		bool gorit = timer % period < period / 2;
		povorotR.SetActive(migR && gorit);
		povorotL.SetActive(migL && gorit);
	}
}
