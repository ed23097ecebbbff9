/*
 * Collects coins in two phases. PickCoins credits and claims coins within the keep distance.
 * Update then pulls each claimed coin toward a point half a unit above the hero, disabling it on
 * arrival.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroCoinKeeper {

	private const float attractionSpeed = 17;
	private const float defaultKeepDistance = 1.2f;
	private const float piggyBankKeepDistance = 5;

	private float keepDistance;
	/// <summary>
	/// Stays at 1.2, unlike keepDistance, which the piggy bank widens.
	/// </summary>
	private float attractionDistance = defaultKeepDistance;
	private Vector3 attractionPoint = new Vector3(0, 0.5f);

	private List<Coin> pickedCoins = new List<Coin>();

	private int multiplier = 1;

	/// <summary>
	/// Clamped at 1, so an extra CoinDoubler decrement cannot drop below single value.
	/// </summary>
	public int Multiplier { 
		get { return multiplier; }
		set {
			if (value < 1) {
				multiplier = 1;
			}
			else {
				multiplier = value;
			}
		}
	}
	public int Amount { get; private set; }

	public HeroCoinKeeper() {
		SetDefaultKeepDistance();
	}

	public void SetDefaultKeepDistance() {
		keepDistance = defaultKeepDistance;
	}

	public void SetPiggyBankKeepDistance() {
		keepDistance = piggyBankKeepDistance;
	}

	public void PickCoins(List<CubeBlock> blocks, Vector3 position) {
		foreach (var block in blocks) {
			foreach (var coin in block.RemoveCoins(position, keepDistance)) {
				// Credited at pickup, before the coin flies. With a doubler, each coin adds 2.
				Amount += Multiplier;
				pickedCoins.Add(coin);
			}
		}
	}

	public bool Update(CubePosition cubePosition, float deltaTime) {
		List<Coin> flyingCoins = new List<Coin>();
		int diapeared = 0;
		foreach (var coin in pickedCoins) {
			if (coin != null) {
				// The offset is rotated by the root rotation, so the target follows the hero's
				// orientation on the cube.
				Vector3 actPoint = cubePosition.RootPoint.Rotation * attractionPoint + cubePosition.RootPoint.Position;
				// Compared squared: within 1.2 means a squared distance of 1.44 or less.
				if (Vector3.SqrMagnitude(actPoint - coin.GoTransform.position) <= attractionDistance * attractionDistance) {
					coin.Disable();
					diapeared++;
				}
				else {
					coin.GoTransform.position = Vector3.MoveTowards(coin.GoTransform.position, actPoint, attractionSpeed * deltaTime);
					flyingCoins.Add(coin);
				}
			}
		}
		// Arrived and null coins are dropped. The result is true if any coin arrived this frame.
		pickedCoins = flyingCoins;
		return diapeared > 0;
	}
}
