/*
 * This base gives engine tests a cube and a start point at block 0, entry side 0. Go records every
 * GameObject it makes, so Dispose can destroy them after each test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class EngineTest : IDisposable
{
	readonly List<GameObject> made = new List<GameObject>();

	protected GameObject Go(string name)
	{
		var go = new GameObject(name);
		made.Add(go);
		return go;
	}

	protected Cube NewCube()
	{
		return Go("cube").AddComponent<Cube>();
	}

	protected static StartPoint Start(int line = 1)
	{
		return new StartPoint { blockId = 0, entrySide = 0, line = line };
	}

	public void Dispose()
	{
		foreach (var go in made) GameObject.Destroy(go);
	}
}
