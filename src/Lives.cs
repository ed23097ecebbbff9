using System;
using UnityEngine;

/// <summary>
/// Up to five lives. While not full, one life comes back every 300 seconds of Time.unscaledTime,
/// counted from the moment a life was spent from full. The lives that came back are added when any
/// member is read.
/// </summary>
public class Lives
{
	private const int maxLives = 5;
	private const float restoreInterval = 300f;

	private readonly Action changed;
	private int count = maxLives;
	/// <summary>
	/// When the next life comes back; used only while not full.
	/// </summary>
	private float nextLifeTime;

	public Lives(Action changed)
	{
		this.changed = changed;
	}

	public int AvailableLivesCount
	{
		get
		{
			Restore();
			return count;
		}
	}

	public bool IsFull
	{
		get { return AvailableLivesCount >= maxLives; }
	}

	/// <summary>
	/// "mm:ss" until the next life; "00:00" when full.
	/// </summary>
	public string TimeToNextLifeString
	{
		get
		{
			int seconds = IsFull ? 0 : Math.Max(0, Mathf.CeilToInt(nextLifeTime - Time.unscaledTime));
			return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
		}
	}

	public void AddLife()
	{
		Restore();
		if (count >= maxLives)
		{
			return;
		}
		count++;
		changed();
	}

	public void SpendLife()
	{
		Restore();
		if (count == maxLives)
		{
			nextLifeTime = Time.unscaledTime + restoreInterval;
		}
		count--;
		changed();
	}

	public void Fill()
	{
		Restore();
		count = maxLives;
		changed();
	}

	private void Restore()
	{
		float now = Time.unscaledTime;
		if (count >= maxLives || now < nextLifeTime)
		{
			return;
		}
		int restored = Math.Min(1 + (int)((now - nextLifeTime) / restoreInterval), maxLives - count);
		count += restored;
		nextLifeTime += restored * restoreInterval;
		changed();
	}
}
