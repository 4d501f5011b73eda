/// <summary>
/// The player's settings: sound is on unless turned off.
/// </summary>
public static class UserSettings {

	public static bool SoundEnabled = true;
}
