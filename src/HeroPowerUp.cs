using UnityEngine;

/// <summary>
/// Timed power-up, active while the timer is positive. Durations by level are 5, 7.5, 10, 15, 20
/// and 25 s, so Level must map to 0..5.
/// </summary>
public class HeroPowerUp {

	protected Hero hero;

	private float[] levelDurations = { 5, 7.5f, 10, 15, 20, 25};
	public UpgradableLevel Level;

	public float Duration {
		get {
			return levelDurations[(int)Level];
		}
	}

	public bool IsActive { get { return timer > 0; } }
	public float Progress { get { return Mathf.Clamp(timer / Duration, 0, 1); } }

	private float timer;

	protected HeroPowerUp() {

	}

	public HeroPowerUp(Hero hero) {
		this.hero = hero;
	}

	/// <summary>
	/// Activation always restarts the full duration.
	/// </summary>
	public virtual bool Activate() {
		timer = Duration;
		return true;
	}

	public virtual void Deactivate() {
		timer = 0;
	}

	public void Update(float deltaTime) {
		if (timer <= 0) return;
		// Deactivate runs once, on the frame the timer crosses zero, while the power-up still
		// reads active.
		if (timer <= deltaTime) {
			Deactivate();
			return;
		}
		timer -= deltaTime;
	}
}
