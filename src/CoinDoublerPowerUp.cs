/*
 * While active, raises the hero's coin multiplier by one. The IsActive checks keep a repeat
 * Activate from stacking the bonus and a repeat Deactivate from taking it off twice.
 */
using UnityEngine;

public class CoinDoublerPowerUp : HeroPowerUp {

	public CoinDoublerPowerUp(Hero hero) {
		this.hero = hero;
	}

	public override bool Activate() {
		if (!IsActive) {
			hero.CoinKeeper.Multiplier++;
		}
		return base.Activate();
	}

	public override void Deactivate() {
		if (IsActive) {
			hero.CoinKeeper.Multiplier--;
		}
		base.Deactivate();
	}
}
