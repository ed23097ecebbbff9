/*
 * Self-contained movement model for a cube position. Run, Stop and Boost control a forward speed
 * that accumulates into Distance. Jump and roll speeds integrate Height, which is clamped at zero.
 * Lane shifts go straight to CubePosition, while Height and Distance are numbers that Update
 * advances without moving the position.
 */
using UnityEngine;

public class HeroMove {

	public const float startSpeed = 10;
	public const float maxSpeed = 13;
	public const float boostSpeed = 30;
	public const float acceleration = 0.5f;

	public const float startJumpSpeed = 10;
	public const float startBigJumpSpeed = 20;

	public const float startRollSpeed = -20;

	private const float gravityAcceleration = -9.8f;

	public CubePosition CubePosition { get; private set; }
	public Vector3 Position { get { return CubePosition.RootPoint.Position; } }
	public Quaternion Rotation { get { return CubePosition.RootPoint.Rotation; } }

	private bool IsRun;
	private bool IsBoost;

	private float currentSpeed;
	private float currentJumpSpeed;
	private float currentRollSpeed;

	public float Distance;

	public float Height;

	/// <summary>
	/// Kept private so that every instance gets a CubePosition.
	/// </summary>
	private HeroMove() {

	}

	public HeroMove(CubePosition cubePosition) {
		CubePosition = cubePosition;
	}

	public void ShiftLeft() {
		CubePosition.Left();
	}

	public void ShiftRight() {
		CubePosition.Right();
	}

	public void Jump() {
		// Jumps only from height 0; BigJump follows the same rule.
		if (Height == 0) {
			currentJumpSpeed = startJumpSpeed;
		}
	}
	
	public void BigJump() {
		if (Height == 0) {
			currentJumpSpeed = startBigJumpSpeed;
		}
	}

	public void Roll() {
		// A roll cancels any upward speed and pushes down at -20.
		currentJumpSpeed = 0;
		currentRollSpeed = startRollSpeed;
	}

	public void Boost() {
		IsBoost = true;
	}

	public void Run() {
		// A speed kept from a previous run is reused; only zero restarts at 10. Calling Run also
		// ends a boost.
		if (currentSpeed == 0) {
			currentSpeed = startSpeed;
		}
		IsRun = true;
		IsBoost = false;
	}

	public void Stop() {
		IsRun = false;
	}

	public void Update(float deltaTime) {
		if (IsRun) {
			// Speed grows 0.5 per second, clamped to plus or minus 13. For example, it goes from
			// 10 to 13 in 6 seconds.
			currentSpeed = Mathf.Clamp(deltaTime * acceleration + currentSpeed, -maxSpeed, maxSpeed);
		}
		// Stopped gives 0, boosted gives 30, otherwise the current speed.
		float speed = IsRun ? IsBoost ? boostSpeed : currentSpeed : 0;
		Distance += deltaTime * speed;

		// Jump speed is clamped to zero or above and roll speed to zero or below, so gravity
		// drains the first and deepens the second.
		currentJumpSpeed = Mathf.Clamp(deltaTime * gravityAcceleration + currentJumpSpeed, 0, float.MaxValue);
		currentRollSpeed = Mathf.Clamp(deltaTime * gravityAcceleration + currentRollSpeed, float.MinValue, 0);
		Height = Mathf.Clamp((currentJumpSpeed + currentRollSpeed) * deltaTime + Height, 0, float.MaxValue);

		// Landing clears both speeds, so the next jump starts fresh.
		if (Height == 0) {
			currentRollSpeed = 0;
			currentJumpSpeed = 0;
		}
	}
}
