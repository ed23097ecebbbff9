/*
 * While active, widens the coin pickup distance from 1.2 to 5. Re-activating has no guard, so it
 * simply restarts the timer.
 */
using UnityEngine;

public class PiggyBankPowerUp : HeroPowerUp {

	public PiggyBankPowerUp(Hero hero) {
		this.hero = hero;
	}

	public override bool Activate() {
		hero.CoinKeeper.SetPiggyBankKeepDistance();
		return base.Activate();
	}

	public override void Deactivate() {
		hero.CoinKeeper.SetDefaultKeepDistance();
		base.Deactivate();
	}
}
