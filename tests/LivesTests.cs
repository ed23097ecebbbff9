/*
 * These tests check the lives from a fresh Inventory, which start full at 5. Engine.RunFrame
 * advances time, showing one life returning per 300 s from the first spend, the mm:ss countdown,
 * and the cap of 5.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class LivesTests
{
	readonly Lives lives = new Inventory().Lives;

	[Fact]
	public void SpendingFromFullStartsTheCountdown()
	{
		Assert.True(lives.IsFull);
		Assert.Equal("00:00", lives.TimeToNextLifeString);
		lives.SpendLife();
		Assert.Equal(4, lives.AvailableLivesCount);
		Engine.RunFrame(75.5f);
		// 300 − 75.5 leaves 224.5 s, which shows as 03:45, so a part second rounds up.
		Assert.Equal("03:45", lives.TimeToNextLifeString);
		Engine.RunFrame(224);
		Assert.Equal(4, lives.AvailableLivesCount);
		// 75.5 + 224 is 299.5 s, still short of 300. The next second completes the interval.
		Engine.RunFrame(1);
		Assert.True(lives.IsFull);
		Assert.Equal("00:00", lives.TimeToNextLifeString);
	}

	[Fact]
	public void OneLifeComesBackPerIntervalCountedFromTheFirstSpend()
	{
		var inv = new Inventory();
		int updates = 0;
		inv.onUpdated += i => updates++;
		inv.Lives.SpendLife();
		Engine.RunFrame(200);
		inv.Lives.SpendLife();
		inv.Lives.SpendLife();
		Assert.Equal(2, inv.Lives.AvailableLivesCount);
		// At 300.5 s, counted from the first spend and not from the two later ones, one life
		// returns.
		Engine.RunFrame(100.5f);
		Assert.Equal(3, inv.Lives.AvailableLivesCount);
		// Four updates: three spends plus the one life that came back.
		Assert.Equal(4, updates);
		Engine.RunFrame(300);
		Assert.Equal(4, inv.Lives.AvailableLivesCount);
	}

	[Fact]
	public void LivesNeverExceedTheMaximum()
	{
		lives.SpendLife();
		lives.SpendLife();
		Engine.RunFrame(5000);
		Assert.Equal(5, lives.AvailableLivesCount);
		// AddLife at the maximum leaves the count at 5.
		lives.AddLife();
		Assert.Equal(5, lives.AvailableLivesCount);
		lives.SpendLife();
		Assert.Equal(4, lives.AvailableLivesCount);
	}
}
