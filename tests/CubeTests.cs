/*
 * These tests walk a CubePosition over a fresh cube from block 0, entry side 0, lane 1. The
 * changes field counts onBlockChanged calls. The tests check block ids going forward and back, the
 * turn onto the next face, the distance to a border, lane limits and the height floor.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class CubeTests : EngineTest
{
	readonly CubePosition pos;
	int changes;

	public CubeTests()
	{
		pos = new CubePosition(NewCube(), Start());
		pos.onBlockChanged += p => changes++;
	}

	[Fact]
	public void ForwardCrossesBlockBordersAndReportsEach()
	{
		pos.Forward(9.9f);
		Assert.Equal(0, pos.Block.id);
		Assert.Equal(0, changes);
		// Blocks here are 10 long: 9.9 stays in block 0, and 10.1 enters block 3. Going forward,
		// ids rise by 3 per block.
		pos.Forward(0.2f);
		Assert.Equal(3, pos.Block.id);
		Assert.Equal(1, changes);
		pos.Forward(10);
		Assert.Equal(6, pos.Block.id);
		Assert.Equal(0, pos.BlockEntrySide);
		Assert.Equal(2, changes);
	}

	[Fact]
	public void OverTheEdgeTheRunTurnsDownOntoTheNextFaceKeepingLaneAndHeight()
	{
		pos.Right();
		pos.Upward(1);
		// 31 units cross three borders, at 10, 20 and 30. The third border is the face edge, so
		// the block's normal now points along Vector3.forward and its entry side faces down.
		pos.Forward(31);
		Assert.Equal(3, changes);
		Assert.True(Vector3.Dot(pos.Block.Normal, Vector3.forward) > 0.99f);
		Assert.True(Vector3.Dot(pos.Block.Direction(pos.BlockEntrySide), -Vector3.up) > 0.99f);
		Assert.Equal(2, pos.Line);
		Assert.Equal(1, pos.Height);
	}

	[Fact]
	public void RunningBackReturnsToThePreviousBlockAndFace()
	{
		pos.Forward(12);
		pos.Forward(-3);
		Assert.Equal(0, pos.Block.id);
		// The forward step to 12 and the step back to 9 each fire one change. FullDistance counts
		// back down as well.
		Assert.Equal(2, changes);
		Assert.Equal(9, pos.FullDistance, 3);
		pos.Forward(22);
		pos.Forward(-2);
		Assert.Equal(6, pos.Block.id);
		Assert.Equal(0, pos.BlockEntrySide);
		Assert.Equal(29, pos.FullDistance, 3);
		pos.Forward(0.5f);
		Assert.Equal(6, pos.Block.id);
	}

	[Fact]
	public void DistanceToBorderIsPositiveAheadAndNegativeJustPast()
	{
		pos.Forward(25);
		Assert.Equal(5, pos.ForwardDistanceToBorder, 3);
		pos.Forward(6);
		// At 25 the border at 30 is 5 ahead. At 31 it is 1 behind.
		Assert.Equal(-1, pos.ForwardDistanceToBorder, 3);
	}

	[Fact]
	public void LanesStopAtTheOuterOnes()
	{
		Assert.True(pos.Right());
		Assert.False(pos.Right());
		Assert.Equal(2, pos.Line);
		Assert.True(pos.Left());
		Assert.True(pos.Left());
		Assert.False(pos.Left());
		Assert.Equal(0, pos.Line);
	}

	[Fact]
	public void HeightNeverGoesBelowTheGround()
	{
		pos.Upward(2);
		Assert.False(pos.IsOnGround);
		pos.Upward(-5);
		Assert.Equal(0, pos.Height);
		Assert.True(pos.IsOnGround);
	}
}
