/*
 * These tests build a Hero on a fresh cube with a Character, check each power-up against hits, the
 * score and coin multipliers and speed. Every public Character field whose type Make can build is
 * filled by reflection. Run moves the CubePosition directly and then calls WindShoesNew.Update, so
 * distance-based steps register without a whole frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class PowerUpTests : EngineTest
{
	readonly Hero hero;

	public PowerUpTests()
	{
		var character = Go("character").AddComponent<Character>();
		foreach (var f in typeof(Character).GetFields())
		{
			object v = Make(f.FieldType);
			if (v != null) f.SetValue(character, v);
		}
		hero = Go("hero").AddComponent<Hero>();
		hero.character = character;
		hero.heroCamera = Go("camera").AddComponent<HeroCamera>();
		hero.inventory = new Inventory();
		hero.Init(NewCube(), Start());
	}

	/// <summary>
	/// Make builds a field value recursively. Arrays get two elements each, and GameObjects,
	/// Transforms and components come from GameObjects that Go tracks, so Dispose destroys them.
	/// Any other UnityEngine.Object type is built with a parameterless constructor. Every other
	/// type gives null, which leaves the field untouched.
	/// </summary>
	object Make(Type t)
	{
		if (t.IsArray)
		{
			Array a = Array.CreateInstance(t.GetElementType(), 2);
			for (int i = 0; i < 2; i++) a.SetValue(Make(t.GetElementType()), i);
			return a;
		}
		if (t == typeof(GameObject)) return Go("part");
		if (t == typeof(Transform)) return Go("part").transform;
		if (typeof(Component).IsAssignableFrom(t)) return Go("part").AddComponent(t);
		return typeof(UnityEngine.Object).IsAssignableFrom(t) ? Activator.CreateInstance(t) : null;
	}

	void Run(float distance)
	{
		hero.CubePosition.Forward(distance);
		hero.WindShoesNew.Update();
	}

	[Fact]
	public void BubbleTakesAHitClearsTheWallAndBursts()
	{
		var wall = new Obstacle { kind = Obstacle.Kind.Wall, line = 1, distance = 3, length = 1, top = 1 };
		hero.CubePosition.Block.ShowWithMissionScheme(new MissionScheme { obstacles = new List<Obstacle> { wall } });
		Obstacle shown = hero.CubePosition.Block.Obstacles[0];
		hero.ActivatePowerUp(PowerUpType.Bubble);
		// The run lasts as long as it takes to cover 3 units at forward speed, which reaches the
		// wall at distance 3.
		hero.Run(3 / hero.Speed.ForwardSpeed);
		Assert.False(hero.Health.IsDied);
		Assert.False(hero.Bubble.IsActive);
		Assert.True(shown == null);
		// With the bubble spent, the next hit kills.
		hero.DefaultHit();
		Assert.True(hero.Health.IsDied);
		Assert.Equal(1, hero.DeathsCount);
	}

	[Fact]
	public void WaterAndEdgeKillEvenWithABubble()
	{
		hero.ActivatePowerUp(PowerUpType.Bubble);
		hero.WaterHit();
		Assert.True(hero.Health.IsDied);
		hero.Restore();
		hero.EdgeHit();
		Assert.True(hero.Health.IsDied);
		Assert.Equal(2, hero.DeathsCount);
	}

	[Fact]
	public void WindShoesStepEvery100UnitsDoublingTheMultiplierUpToThree()
	{
		Run(99);
		Assert.False(hero.WindShoesNew.IsActive);
		Assert.Equal(1, hero.Score.Multiplier);
		// At 100 units the shoes activate and double the multiplier to 2. At 300 it reaches 8, and
		// 400 adds nothing more. Target speed goes from 8 with no steps to 14 at three steps.
		Run(1);
		Assert.True(hero.WindShoesNew.IsActive);
		Assert.Equal(2, hero.Score.Multiplier);
		Run(100);
		Run(100);
		Assert.Equal(8, hero.Score.Multiplier);
		Run(100);
		Assert.Equal(8, hero.Score.Multiplier);
		Assert.Equal(14, hero.Speed.TargetSpeed);
	}

	[Fact]
	public void SteppedWindShoesTakeAHitAndLoseTheirSteps()
	{
		Run(100);
		Run(100);
		Assert.Equal(4, hero.Score.Multiplier);
		hero.DefaultHit();
		Assert.False(hero.Health.IsDied);
		Assert.False(hero.WindShoesNew.IsActive);
		Assert.Equal(1, hero.Score.Multiplier);
		Assert.Equal(8, hero.Speed.TargetSpeed);
		// After the hit, 50 more units do not bring the shoes back, so the next hit kills.
		Run(50);
		Assert.False(hero.WindShoesNew.IsActive);
		hero.DefaultHit();
		Assert.True(hero.Health.IsDied);
	}

	[Fact]
	public void ActivatedWindShoesBuyAStepWithAConsumableThatTakesAHit()
	{
		ConsumableItem shoes = hero.inventory.Consumables.GetItem(ConsumableType.WindShoes);
		hero.ActivatePowerUp(PowerUpType.WindShoes);
		// With no WindShoes consumable, activation does nothing. With one, it takes the item,
		// giving count 0.
		Assert.False(hero.IsPowerUpActive(PowerUpType.WindShoes));
		shoes.Add(1);
		hero.ActivatePowerUp(PowerUpType.WindShoes);
		Assert.True(hero.IsPowerUpActive(PowerUpType.WindShoes));
		Assert.Equal(2, hero.Score.Multiplier);
		Assert.Equal(0, shoes.Count);
		hero.DefaultHit();
		Assert.False(hero.Health.IsDied);
	}

	[Fact]
	public void HigherLevelLengthensAPowerUp()
	{
		hero.Bubble.Level = UpgradableLevel.Level2;
		hero.ActivatePowerUp(PowerUpType.Bubble);
		hero.Bubble.Update(6);
		Assert.True(hero.Bubble.IsActive);
		// At level 2 the bubble still lasts at 6 s but is over by 10.5 s.
		hero.Bubble.Update(4.5f);
		Assert.False(hero.Bubble.IsActive);
	}

	[Fact]
	public void CrownEffectEndsWithItsTimerAndOnlyOnce()
	{
		Run(100);
		hero.ActivatePowerUp(PowerUpType.Crown);
		// A second activation does not double again: 2 from the shoes times 2 from the crown stays
		// 4.
		hero.ActivatePowerUp(PowerUpType.Crown);
		Assert.Equal(4, hero.Score.Multiplier);
		hero.Crown.Update(4.9f);
		Assert.Equal(4, hero.Score.Multiplier);
		hero.Crown.Update(0.2f);
		Assert.False(hero.Crown.IsActive);
		// The crown ends between 4.9 and 5.1 s and removes its doubling once. The later Deactivate
		// changes nothing.
		Assert.Equal(2, hero.Score.Multiplier);
		hero.Crown.Deactivate();
		Assert.Equal(2, hero.Score.Multiplier);
	}

	[Fact]
	public void CoinDoublerEffectEndsWithItsTimer()
	{
		hero.ActivatePowerUp(PowerUpType.CoinDoubler);
		hero.ActivatePowerUp(PowerUpType.CoinDoubler);
		// Two activations still give a coin multiplier of 2, not 4.
		Assert.Equal(2, hero.CoinKeeper.Multiplier);
		hero.CoinDoubler.Update(5.1f);
		Assert.False(hero.CoinDoubler.IsActive);
		Assert.Equal(1, hero.CoinKeeper.Multiplier);
	}
}
