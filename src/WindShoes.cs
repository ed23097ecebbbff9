/*
 * Stepped speed bonus, up to three steps. Each step adds 2 to target speed and one score power. A
 * step is bought with a consumable or earned every 100 units after the last step. Burst, called on
 * a default hit, clears nearby obstacles, resets target speed, gives back all step score powers
 * and starts over from zero.
 */
using UnityEngine;

public class WindShoes {

	private const float obstacleRemoveRadius = 10;
	
	private const float stepDistance = 100;
	private const int stepCount = 3;
	private const float additionalSpeed = 2;

	private Hero hero;
	private float lastStepDistance;
	private int currentStep;

	public WindShoes(Hero hero) {
		this.hero = hero;
	}

	public bool IsActive {
		get {
			return currentStep > 0;
		}
	}

	public float StepProgress {
		get {
			// Reports 0 when all steps are taken, so FullProgress is exactly 1.
			if (currentStep == stepCount) return 0;
			// For example, last step at 250 and now 300 gives 0.5.
			return Mathf.Clamp01((hero.CubePosition.FullDistance - lastStepDistance) / stepDistance);
		}
	}

	public float FullProgress {
		get {
			// For example, one step with half progress gives (0.5 + 1) / 3 = 0.5.
			return (StepProgress + currentStep) / stepCount;
		}
	}

	/// <summary>
	/// A bought step costs one consumable and resets the distance count. Returns whether it was
	/// bought.
	/// </summary>
	public bool ForceNextStep() {
		ConsumableItem item = hero.inventory.Consumables.GetItem(ConsumableType.WindShoes);
		if (currentStep < stepCount && item.Count > 0) {
			item.Spend(1);
			NextStep();
			return true;
		}
		return false;
	}

	public void NextStep() {
		if (currentStep < stepCount) {
			lastStepDistance = hero.CubePosition.FullDistance;

			currentStep++;
			hero.Speed.SpeedUp(additionalSpeed);

			hero.Score.ScorePow++;
			hero.character.PickWindShoes();
		}
	}

	public void Burst() {
		hero.character.DefaultObstacleRemove();
		hero.RemoveObstacleAtDistance(obstacleRemoveRadius);
		// Without force, the current speed eases back down rather than dropping at once.
		hero.Speed.ResetTargetSpeed();
		hero.Score.ScorePow -= currentStep;
		currentStep = 0;
		lastStepDistance = hero.CubePosition.FullDistance;
	}

	public void Update() {
		if (currentStep == stepCount) return;

		// This also applies at step zero, so 100 units after the start or a burst, the first step
		// comes without buying.
		if (StepProgress >= 1) {
			NextStep();
		}
	}

}
