/*
 * Tracks vertical speed. Jump setters give an upward start and a roll a steep downward one.
 * UpdateGravitySpeed adds -15 per second while airborne and zeroes the speed on the ground.
 */
using UnityEngine;

public class HeroGravity {

	public const float startJumpSpeed = 8;
	public const float startFaceJumpSpeed = 10;

	public const float startBigJumpSpeed = 10;
	public const float startRollSpeed = -40;

	private const float gravityAcceleration = - 15;

	public float GravitySpeed { 
		get;
		private set;
	}

	/// <summary>
	/// Cancels only upward motion; a fall keeps its speed.
	/// </summary>
	public void DisableJumpSpeed() {
		if (GravitySpeed > 0) {
			GravitySpeed = 0;
		}
	}
	public void SetJumpGravitySpeed() {
		GravitySpeed = startJumpSpeed;
	}

	public void SetFaceJumpGravitySpeed() {
		GravitySpeed = startFaceJumpSpeed;
	}

	public void SetBigJumpGravitySpeed() {
		GravitySpeed = startBigJumpSpeed;
	}

	public void SetRollGravitySpeed() {
		GravitySpeed = startRollSpeed;
	}

	public void UpdateGravitySpeed(CubePosition cubePosition, float deltaTime) {
		if (cubePosition.IsOnGround) {
			GravitySpeed = 0;
		}
		else {
			// For example, a normal jump at 8 peaks after 8 / 15, about 0.53 seconds.
			GravitySpeed = deltaTime * gravityAcceleration + GravitySpeed;
		}
	}
}
