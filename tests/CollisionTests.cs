/*
 * These tests check obstacle hits and coin and obstacle removal on one cube block. Each test makes
 * a fresh cube and takes its block 0, with a CubePosition at the default start: block 0, entry
 * side 0, lane 1. Show lays out obstacles and coins on that block, then the position is moved and
 * checked against them. xUnit builds a new instance for each test, so block, pos and collider
 * never carry over between tests. The "engine" collection keeps these tests from running in
 * parallel with the other engine tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class CollisionTests : EngineTest
{
	readonly CubeBlock block;
	readonly CubePosition pos;
	readonly HeroCollider collider = new HeroCollider();

	public CollisionTests()
	{
		Cube cube = NewCube();
		block = cube.GetBlock(0);
		pos = new CubePosition(cube, Start());
	}

	void Show(List<Vector2> coins, params Obstacle[] obstacles)
	{
		// A null coin list becomes an empty one, so obstacle-only tests can pass null.
		block.ShowWithMissionScheme(new MissionScheme { obstacles = new List<Obstacle>(obstacles), coins = coins ?? new List<Vector2>() });
	}

	static Obstacle Box(Obstacle.Kind kind, float distance, float length, float bottom, float top)
	{
		// Every Box sits in lane 1, the lane the start point uses.
		return new Obstacle { kind = kind, line = 1, distance = distance, length = length, bottom = bottom, top = top };
	}

	[Fact]
	public void LowWallMeetsAGroundedHeroInItsLaneOnly()
	{
		Show(null, Box(Obstacle.Kind.Wall, 5, 1, 0, 1));
		Obstacle wall = block.Obstacles[0];
		Assert.False(wall.CheckCollision(pos, collider));
		pos.Forward(5);
		Assert.True(wall.CheckCollision(pos, collider));
		pos.Upward(1.5f);
		Assert.False(wall.CheckCollision(pos, collider));
		// Upward(-2) from height 1.5 ends on the ground, because height stops at 0. Left then
		// moves to lane 0, out of the wall's lane 1.
		pos.Upward(-2);
		pos.Left();
		Assert.False(wall.CheckCollision(pos, collider));
	}

	[Fact]
	public void BarIsMissedOnlyWhileRolling()
	{
		Show(null, Box(Obstacle.Kind.Bar, 5, 0.5f, 0.5f, 2.5f));
		Obstacle bar = block.Obstacles[0];
		pos.Forward(5);
		Assert.True(bar.CheckCollision(pos, collider));
		collider.SetRoll();
		Assert.False(bar.CheckCollision(pos, collider));
		// After 0.6 s of collider time the roll is over, so the bar from 0.5 to 2.5 is hit again.
		collider.Update(0.6f);
		Assert.True(bar.CheckCollision(pos, collider));
	}

	[Fact]
	public void WaterIsMissedOnlyInTheAir()
	{
		Show(null, Box(Obstacle.Kind.Water, 3, 3, -1, 0.1f));
		Obstacle water = block.Obstacles[0];
		pos.Forward(4);
		collider.SetRoll();
		Assert.True(water.CheckCollision(pos, collider));
		// At height 0.5 the hero is above the water's top of 0.1, even though it is still rolling.
		pos.Upward(0.5f);
		Assert.False(water.CheckCollision(pos, collider));
	}

	[Fact]
	public void CoinsAreTakenWithinTheDistanceAndOnlyOnce()
	{
		Show(new List<Vector2> { new Vector2(1, 1), new Vector2(1, 6) });
		pos.Forward(1);
		Vector3 at = pos.RootPoint.Position;
		Assert.Single(block.RemoveCoins(at, 1.2f));
		// The coin taken first is gone, so the same call finds nothing the second time. A radius
		// of 10 then reaches the coin at the far point.
		Assert.Empty(block.RemoveCoins(at, 1.2f));
		Assert.Single(block.RemoveCoins(at, 10));
	}

	[Fact]
	public void ObstaclesWithinTheDistanceAreDestroyed()
	{
		Show(null, Box(Obstacle.Kind.Wall, 1, 1, 0, 1), Box(Obstacle.Kind.Wall, 8, 1, 0, 1));
		List<Obstacle> shown = new List<Obstacle>(block.Obstacles);
		pos.Forward(1);
		block.RemoveObstacles(pos.RootPoint.Position, 3);
		// Only the wall at distance 1 lies within 3 of the hero. A destroyed Unity object compares
		// equal to null, while the wall at 8 survives. Index 1 still holds it, so removal leaves
		// the list two slots long.
		Assert.True(shown[0] == null);
		Assert.True(shown[1] != null);
		Assert.True(block.Obstacles[1] != null);
	}
}
