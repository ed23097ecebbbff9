/*
 * While active, adds one score power, which doubles the distance score rate. The IsActive guards
 * stop re-activation from stacking it.
 */
using UnityEngine;

public class CrownPowerUp : HeroPowerUp {

	public CrownPowerUp(Hero hero) {
		this.hero = hero;
	}

	public override bool Activate() {
		if (!IsActive) {
			hero.Score.ScorePow++;
		}
		return base.Activate();
	}

	public override void Deactivate() {
		if (IsActive) {
			hero.Score.ScorePow--;
		}
		base.Deactivate();
	}
}
