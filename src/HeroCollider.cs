/*
 * Holds the hero's hitbox size. The default is 1 high and 0.5 long. A roll is 0.1 high and reverts
 * after half a second through Update. Save-me keeps full height but is 5 long.
 */
using UnityEngine;

public class HeroCollider {


	private const float defaultColliderHeight = 1;
	private const float defaultColliderLenght = 0.5f;

	private const float saveMeColliderLenght = 5;

	private const float rollColliderHeight = 0.1f;
	private const float rollTime = 0.5f;

	private float rollTimer = 0;

	public float Height { get; private set; }
	public float Lenght { get; private set; }

	/// <summary>
	/// Rolling is recognised by an exact match with the roll height.
	/// </summary>
	public bool IsRoll {
		get {
			return Height == rollColliderHeight;
		}
	}

	public HeroCollider() {
		SetDefault();
	}

	public void SetDefault() {
		Height = defaultColliderHeight;
		Lenght = defaultColliderLenght;
	}

	/// <summary>
	/// Changes only the height, so the current length is kept.
	/// </summary>
	public void SetRoll() {
		Height = rollColliderHeight;
		rollTimer = rollTime;
	}

	public void SetSaveMe() {
		Height = defaultColliderHeight;
		Lenght = saveMeColliderLenght;
	}

	public void Update(float deltaTime) {
		if (rollTimer > 0) {
			rollTimer -= deltaTime;
			// Reverts only once the timer drops below zero.
			if (rollTimer < 0) {
				SetDefault();
			}
		}
	}

}
