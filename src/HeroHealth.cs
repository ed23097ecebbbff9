/*
 * Counts health points from one. The hero is dead at exactly zero; Kill drops there at once and
 * Reanimate returns to one.
 */
using UnityEngine;

public class HeroHealth {

	private int healthPoints = 1;

	public bool IsDied { 
		get { return healthPoints == 0; }
	}

	public void AddHealthPoint() {
		healthPoints++;
	}

	public void Reanimate() {
		healthPoints = 1;
	}

	public void Damage() {
		if (!IsDied) {
			healthPoints--;
		}
	}

	public void Kill() {
		healthPoints = 0;
	}
}
