using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a block shows in a mission when entered from a side, and how far the mission has come there.
/// Obstacles, bonuses and coins are placed by lane and distance from that side; a coin is its lane (x)
/// and distance (y).
/// </summary>
[Serializable]
public class MissionScheme
{
	public int blockId;
	public int entrySide;
	public float missionProgress;
	public List<Obstacle> obstacles = new List<Obstacle>();
	public List<Bonus> bonuses = new List<Bonus>();
	public List<Vector2> coins = new List<Vector2>();
}
