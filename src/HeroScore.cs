/*
 * Turns new distance into score. Each unit past the furthest distance recorded earns 10 times
 * 2^ScorePow, so each power level doubles the rate.
 */
using UnityEngine;

public class HeroScore {

	private float score;
	private int scorePow;

	private float distance;

	public int Score {
		get {
			return (int)score;
		}
	}

	public int Multiplier {
		get {
			return (int)Mathf.Pow(2, scorePow);
		}
	}

	public int ScorePow {
		get {
			return scorePow;
		}
		set {
			if (value < 0) {
				scorePow = 0;
			}
			else {
				scorePow = value;
			}
		}
	}

	public void Update(CubePosition cubePosition) {
		// Moving back gives a negative amount, which is ignored until the previous maximum is
		// passed.
		float additionDistance = cubePosition.FullDistance - distance;
		if (additionDistance > 0) {
			// For example, 0.5 units at ScorePow 1 adds 0.5 × 2 × 10 = 10.
			score += additionDistance * Multiplier * 10;
			distance += additionDistance;
		}
	}
}
