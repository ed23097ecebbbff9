/*
 * A timed shield. When Hero.DefaultHit finds it active, Burst is called instead of dying: it
 * clears obstacles within 10 units and ends the shield.
 */
using UnityEngine;

public class BubblePowerUp : HeroPowerUp {

	private const float obstacleRemoveRadius = 10;

	public BubblePowerUp(Hero hero) {
		this.hero = hero;
	}

	public override bool Activate() {
		return base.Activate();
	}

	public override void Deactivate() {
		base.Deactivate();
	}

	public void Burst() {
		hero.character.DefaultObstacleRemove();
		hero.RemoveObstacleAtDistance(obstacleRemoveRadius);
		Deactivate();
	}
}
