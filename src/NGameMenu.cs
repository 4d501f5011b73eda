using UnityEngine;

/// <summary>
/// The state of the race: played from the start, paused, or lost.
/// </summary>
public class NGameMenu : MonoBehaviour {

	public enum NGameMenuState { Play, Pause, Lost }

	public static NGameMenu Instance;
	public NGameMenuState State;
	public GameObject panelResults;

	void Awake(){
		Instance = this;
		State = NGameMenuState.Play;
	}

	/// <summary>
	/// Ends play and brings up the results.
	/// </summary>
	public void OnLost(){
		State = NGameMenuState.Lost;
		panelResults.SetActive(true);
	}
}
