/*
 * Timed boost that costs one wind-shoes consumable. It sets the fixed boost speed and one score
 * power until the timer runs out or Burst clears nearby obstacles and ends it.
 */
using UnityEngine;

public class WindShoesPowerUp : HeroPowerUp {

	private const float obstacleRemoveRadius = 10;

	public WindShoesPowerUp(Hero hero) {
		this.hero = hero;
	}

	public override bool Activate() {
		ConsumableItem item = hero.inventory.Consumables.GetItem(ConsumableType.WindShoes);
		// Refused while already active or with no consumable left; nothing is spent then.
		if (!IsActive && item.Count > 0) {
			item.Spend(1);
			hero.Speed.IsBoost = true;
			hero.Score.ScorePow++;
			return base.Activate();
		}
		return false;
	}

	public override void Deactivate() {
		// The boost flag clears even when inactive, but the score power is given back only if it
		// was active.
		hero.Speed.IsBoost = false;
		if (IsActive) {
			hero.Score.ScorePow--;
		}
		base.Deactivate();
	}

	public void Burst() {
		hero.character.DefaultObstacleRemove();
		hero.RemoveObstacleAtDistance(obstacleRemoveRadius);
		Deactivate();
	}
}
