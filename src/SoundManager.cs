using UnityEngine;

/// <summary>
/// Keeps the game's audio in line with Player.Settings: Music mutes only the music, Sound turns the
/// listener (every other sound) on or off.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private const float maxPitchRise = 0.1f;

	public AudioSource music;

	void Start()
	{
		// Applied before playing, so muted music stays silent from the first frame.
		ApplySettings();
		music.Play();
	}

	void Update()
	{
		ApplySettings();
	}

	/// <summary>
	/// Progress 0 is the base speed (pitch 1), 1 the top speed (pitch 1.1); values outside are clamped.
	/// </summary>
	public void UpdatePitchProgress(float progress)
	{
		music.pitch = 1 + maxPitchRise * Mathf.Clamp01(progress);
	}

	private void ApplySettings()
	{
		Settings settings = Player.Settings;
		music.ignoreListenerVolume = true;
		music.mute = !settings.Music;
		AudioListener.volume = settings.Sound ? 1 : 0;
	}
}
