/*
 * Moves the current forward speed toward a target at 4 per second without overshooting. Boost
 * overrides it with a fixed 15. Progress maps 8 to 14 onto 0 to 1 and can exceed 1 when boosted:
 * 15 gives about 1.17.
 */
using UnityEngine;

public class HeroSpeed {

	public const float startSpeed = 8;
	public const float maxSpeed = 14;
	public const float boostSpeed = 15;
	public const float acceleration = 4f;

	public float ForwardSpeed { get { return IsBoost ? boostSpeed : currentSpeed; } }
	public float Progress { get { return (ForwardSpeed - startSpeed) / (maxSpeed - startSpeed); } }

	public bool IsBoost;
	public float TargetSpeed { get; set; }

	public HeroSpeed() {
		ResetTargetSpeed(true);
	}

	/// <summary>
	/// Without force, only the target drops, so the speed eases down through UpdateSpeed.
	/// </summary>
	public void ResetTargetSpeed(bool force = false) {
		TargetSpeed = startSpeed;
		if (force) {
			currentSpeed = TargetSpeed;
		}
	}

	public void SpeedUp(float additionalSpeed) {
		TargetSpeed += additionalSpeed;
	}

	private float currentSpeed;

	public void UpdateSpeed(float deltaTime) {
		int step = currentSpeed < TargetSpeed ? 1 : -1;
		float min = step > 0 ? currentSpeed : TargetSpeed;
		float max = step > 0 ? TargetSpeed : currentSpeed;
		// The clamp stops at the target. For example, current 8, target 10 and a delta of 0.1 give
		// 8.4.
		currentSpeed = Mathf.Clamp(step * deltaTime * acceleration + currentSpeed, min, max);
	}

}
