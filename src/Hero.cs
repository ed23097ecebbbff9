/*
 * Drives one runner on a cube. Init builds the position and the power-ups; Update returns early
 * until Init has run, and the move methods need it first. Each frame, Update lets obstacles and
 * bonuses in the current and connected blocks act. While the hero is alive and not finished, it
 * also ticks power-ups, score, coins, collider and speed. It then always applies gravity, coin
 * flight and animation. Move methods change the position, reset the collider and test the current
 * block. Obstacles call back into the hit methods, where a bubble or stepped wind shoes absorb a
 * default hit before Die. Events report moves, power-ups, deaths and frame updates.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hero : MonoBehaviour {
	public System.Action<Hero, HeroMovemenent> movement;
	public System.Action<Hero, PowerUpType> powerUpActivated;
	public System.Action<Hero> avoidOrangeMonster;
	public System.Action<Hero, float> updated;
	public Character character;
	public HeroCamera heroCamera;
	public SoundManager soundManager;
	public Inventory inventory;

	private HeroScore score = new HeroScore();
	private HeroCoinKeeper coinKeeper = new HeroCoinKeeper();
	private HeroHealth health = new HeroHealth();
	private HeroSpeed speed = new HeroSpeed();
	private HeroGravity gravity = new HeroGravity();
	private HeroCollider collider = new HeroCollider();

	/// <summary>
	/// Stays null until Init, which is what Update's early return tests.
	/// </summary>
	public CubePosition CubePosition { get; private set; }
	public bool IsFinished { get; private set; }
	public HeroScore Score { get { return score; } }
	public HeroCoinKeeper CoinKeeper { get { return coinKeeper; } }
	public int DeathsCount { get; private set; }
	public HeroHealth Health { get { return health; } }
	public HeroSpeed Speed { get { return speed; } }
	public HeroGravity Gravity { get { return gravity; } }

	public HeroCollider Collider { get { return collider; } }

	public PiggyBankPowerUp PiggyBank { get; private set; }
	public CoinDoublerPowerUp CoinDoubler { get; private set; }
	public CrownPowerUp Crown { get; private set; }
	public BubblePowerUp Bubble { get; private set; }
	public WindShoesPowerUp WindShoes { get; private set; }
	/// <summary>
	/// The stepped wind shoes, which DefaultHit, IsPowerUpActive and the WindShoes activation use.
	/// The timed WindShoes is still ticked each frame.
	/// </summary>
	public WindShoes WindShoesNew { get; private set; }

	public void Init(Cube cube, StartPoint startPoint) {
		CubePosition = new CubePosition(cube, startPoint);

		PiggyBank = new PiggyBankPowerUp(this);
		CoinDoubler = new CoinDoublerPowerUp(this);
		Crown = new CrownPowerUp(this);
		Bubble = new BubblePowerUp(this);
		WindShoes = new WindShoesPowerUp(this);
		WindShoesNew = new WindShoes(this);

		heroCamera.Init(this);
	}

	public void Update() {
		if (CubePosition == null)
			return;

		float deltaTime = Time.deltaTime;

		// Rebuilt every frame: the current block first, then the blocks connected from its entry
		// side. RemoveObstacleAtDistance builds the same set.
		List<CubeBlock> linkedBlocs = new List<CubeBlock>();
		linkedBlocs.Add(CubePosition.Block);
		foreach (var cb in CubePosition.Cube.GetConnectedBlocks(CubePosition.Block, CubePosition.BlockEntrySide)) {
			linkedBlocs.Add(cb.block);
		}

		foreach (var block in linkedBlocs) {
			foreach (var obstacle in block.Obstacles) {
				if (obstacle != null) obstacle.UpdateBehaviour(this);
			}
			foreach (var bonus in block.Bonuses) {
				if (bonus != null) bonus.UpdateBehaviour(this);
			}
		}

		// Once dead or finished, power-up timers, score and speed freeze. The else branch drops
		// any roll hitbox.
		if (!Health.IsDied && !IsFinished) {
			Bubble.Update(deltaTime);
			CoinDoubler.Update(deltaTime);
			Crown.Update(deltaTime);
			PiggyBank.Update(deltaTime);
			WindShoes.Update(deltaTime);
			WindShoesNew.Update();

			Score.Update(CubePosition);
			// Claims coins within the keep distance of the hero's root point across all linked
			// blocks.
			CoinKeeper.PickCoins(linkedBlocs, CubePosition.RootPoint.Position);

			collider.Update(deltaTime);
			speed.UpdateSpeed(deltaTime);

			if (updated != null) {
				updated(this, deltaTime);
			}
		}
		else {
			collider.SetDefault();
		}

		// Ground state is read before the vertical move, so LandOnGround fires only on the frame
		// that goes from airborne to grounded.
		bool onGround = CubePosition.IsOnGround;
		CubePosition.Upward(Gravity.GravitySpeed * deltaTime);
		if (!onGround && CubePosition.IsOnGround) {
			character.LandOnGround();
		}
		// Runs after the move, so the speed changed here is used next frame. It is zeroed while
		// grounded.
		Gravity.UpdateGravitySpeed(CubePosition, deltaTime);
		// Also runs when dead or finished, so coins already in flight still reach the hero.
		if (coinKeeper.Update(CubePosition, deltaTime)) {
			character.PickCoin();
		}
		character.UpdateCharacter(this, deltaTime);
		soundManager.UpdatePitchProgress(Speed.Progress);
	}

	/// <summary>
	/// Only a successful lane change resets the collider (ending a roll early) and tests the new
	/// lane for collisions.
	/// </summary>
	public void ShiftLeft() {
		if (Health.IsDied) return;

		if (CubePosition.Left()) {
			collider.SetDefault();
			CheckCollision(ImpactDirection.Left);
			character.ShiftLeft();

			if (movement != null) {
				movement(this, HeroMovemenent.Shift);
			}
		}
	}

	public void ShiftRight() {
		if (Health.IsDied) return;

		if (CubePosition.Right()) {
			collider.SetDefault();
			CheckCollision(ImpactDirection.Right);
			character.ShiftRight();

			if (movement != null) {
				movement(this, HeroMovemenent.Shift);
			}
		}
	}

	public void Jump() {
		// Jumps only start from the ground.
		if (Health.IsDied || !CubePosition.IsOnGround) return;
		collider.SetDefault();
		// A border ahead at a distance strictly between 0 and 10 gives a face jump at speed 10.
		// For example, distance 4 face-jumps, while 0 or 12 give a normal jump at 8.
		if (CubePosition.ForwardDistanceToBorder > 0 && CubePosition.ForwardDistanceToBorder < 10) {
			Gravity.SetFaceJumpGravitySpeed();
			character.FaceJump();
			if (movement != null) {
				movement(this, HeroMovemenent.FaceJump);
			}	
		}
		else {
			Gravity.SetJumpGravitySpeed();
			character.Jump();
			if (movement != null) {
				movement(this, HeroMovemenent.Jump);
			}
		}
	}
	
	public void BigJump() {
		// Unlike Jump, this does not require the hero to be grounded.
		if (Health.IsDied) return;
		collider.SetDefault();
		Gravity.SetBigJumpGravitySpeed();
		character.BigJump();
		if (movement != null) {
			movement(this, HeroMovemenent.BigJump);
		}
	}

	/// <summary>
	/// Called once per frame by the input controller. Collisions are tested after every forward
	/// step.
	/// </summary>
	public void Run(float deltaTime) {
		if (Health.IsDied) return;

		CubePosition.Forward(Speed.ForwardSpeed * deltaTime);
		CheckCollision(ImpactDirection.Forward);
	}

	/// <summary>
	/// Moves backwards without the death check or any collision test.
	/// </summary>
	public void RunBack(float deltaTime) {
		CubePosition.Forward(-Speed.ForwardSpeed * deltaTime);
	}

	public void Roll() {
		// Ignored while already rolling. In the air, the roll forces a steep fall at -40.
		if (Health.IsDied || Collider.IsRoll) return;
		Collider.SetRoll();
		if (!CubePosition.IsOnGround) {
			Gravity.SetRollGravitySpeed();
		}
		character.Roll();

		if (movement != null) {
			movement(this, HeroMovemenent.Roll);
		}
	}

	/// <summary>
	/// Tests only the current block. It stops as soon as an obstacle kills the hero, so no bonus is
	/// taken on a fatal frame.
	/// </summary>
	private void CheckCollision(ImpactDirection direction) {
		foreach (var obstacle in CubePosition.Block.Obstacles) {
			if (obstacle != null) {
				if (obstacle.CheckCollision(CubePosition, Collider)) {
					obstacle.Impact(this, direction);
				}
				if (Health.IsDied) return;
			}
		}
		foreach (var bonus in CubePosition.Block.Bonuses) {
			if (bonus != null) {
				if (bonus.CheckCollision(CubePosition, Collider)) {
					bonus.Impact(this, direction);
				}
			}
		}
	}

	/// <summary>
	/// A bubble absorbs the hit first, then the stepped wind shoes. Only without either does the
	/// hero die.
	/// </summary>
	public void DefaultHit() {
		if (Bubble.IsActive) {
			Bubble.Burst();
			return;
		}

		if (WindShoesNew.IsActive) {
			WindShoesNew.Burst();
			return;
		}

		Die();
		character.DefaultHit();
	}

	/// <summary>
	/// Water and edge falls cannot be absorbed by any power-up.
	/// </summary>
	public void WaterHit() {
		Die();
		character.FallToWater();
	}

	public void EdgeHit() {
		Die();
		character.FallFromEdge();
	}

	/// <summary>
	/// powerUpActivated fires only when activation succeeded. Clover always succeeds: it deposits
	/// one clover and reuses the crown pickup animation.
	/// </summary>
	public void ActivatePowerUp(PowerUpType type) {
		bool activated = false;
		switch (type) {
			case PowerUpType.CoinDoubler:
				activated = CoinDoubler.Activate();
				if (activated) { character.PickCoinDoubler(); }
				break;
			case PowerUpType.PiggyBank:
				activated = PiggyBank.Activate();
				if (activated) { character.PickPiggyBank(); }
				break;
			case PowerUpType.Bubble:
				activated = Bubble.Activate();
				if (activated) { character.PickBubble(); }
				break;
			case PowerUpType.Crown:
				activated = Crown.Activate();
				if (activated) { character.PickCrown(); }
				break;
			case PowerUpType.Clover:
				Money clover = new Money(1, MoneyType.Clover);
				inventory.Wallet.Deposit(clover);
				activated = true;
				character.PickCrown();
				break;
			case PowerUpType.WindShoes:
				// The stepped wind shoes, which the hit and the active query read; a step plays its
				// own pickup.
				activated = WindShoesNew.ForceNextStep();
				break;
		}
		if (activated && powerUpActivated != null) {
			powerUpActivated(this, type);
		}
	}

	public void RemoveObstacleAtDistance(float distance) {
		List<CubeBlock> linkedBlocs = new List<CubeBlock>();
		linkedBlocs.Add(CubePosition.Block);
		foreach (var cb in CubePosition.Cube.GetConnectedBlocks(CubePosition.Block, CubePosition.BlockEntrySide)) {
			linkedBlocs.Add(cb.block);
		}
		foreach (var block in linkedBlocs) {
			block.RemoveObstacles(CubePosition.RootPoint.Position, distance);
		}
	}

	/// <summary>
	/// Sets the long save-me hitbox and clears obstacles within 10 units. It then searches lanes
	/// for one whose obstacles do not collide, moving forward 0.5 and retrying until one is found.
	/// Restore then returns the default hitbox and one health point.
	/// </summary>
	public void ActivateSaveMe() {
		Collider.SetSaveMe();
		RemoveObstacleAtDistance(10);

		float forwardStep = 0.5f;
		int currentLine = CubePosition.Line;
		// The search order is walked from the current lane. Lane 0 tries 0, 1, 2. Lane 1 tries 1,
		// 2, 0. Lane 2 steps down and tries 2, 1, 0.
		int step = currentLine < 2 ? 1 : -1;

		bool cellIsEmpty = false;
		while (!cellIsEmpty) {
			for (int i = 0; i < 3; i++) {
				// Adding 3 keeps the modulo non-negative. For example, lane 2 with step -1 at i =
				// 2 gives (-2 + 2 + 3) % 3 = 0.
				CubePosition.SetLine((i * step + currentLine + 3) % 3);
				cellIsEmpty = true;
				foreach (var obstacle in CubePosition.Block.Obstacles) {
					if (obstacle != null) {
						// The first colliding obstacle marks the lane blocked and breaks out.
						cellIsEmpty = !obstacle.CheckCollision(CubePosition, Collider);
					}
					if (!cellIsEmpty) break;
				}
				if (cellIsEmpty) break;
			}
			if (!cellIsEmpty) {
				CubePosition.Forward(forwardStep);
			}
		}
		Restore();
		character.SaveMe();
	}

	public void AvoidObstacle() {
		if (avoidOrangeMonster != null) {
			avoidOrangeMonster(this);
		}
	}

	/// <summary>
	/// Used by ActivateSaveMe and bound to Space in HeroInputController.
	/// </summary>
	public void Restore() {
		Collider.SetDefault();
		Health.Reanimate();
		character.RestoreRun();
	}

	/// <summary>
	/// Force-resets speed to the start value. IsFinished stops Update's score and power-up work,
	/// while gravity and animation continue.
	/// </summary>
	public void Win() {
		Speed.ResetTargetSpeed(true);
		IsFinished = true;
		character.Victory();
	}

	/// <summary>
	/// Clover has no running state, so it falls through to false like any unlisted type.
	/// </summary>
	public bool IsPowerUpActive(PowerUpType type) {
		switch (type) {
			case PowerUpType.CoinDoubler: return CoinDoubler.IsActive;
			case PowerUpType.PiggyBank: return PiggyBank.IsActive;
			case PowerUpType.Bubble: return Bubble.IsActive;
			case PowerUpType.Crown: return Crown.IsActive;
			case PowerUpType.WindShoes: return WindShoesNew.IsActive;
		}
		return false;
	}

	/// <summary>
	/// Kill drops health to zero whatever points remain, before the count and the event.
	/// </summary>
	private void Die() {
		Health.Kill();
		DeathsCount++;
		if (died != null) {
			died(this);
		}
	}

	public System.Action<Hero> died;
}
