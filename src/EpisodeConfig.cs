/*
 * One episode's serialized setup: its missions, the stars needed to unlock it, its texts and its
 * icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EpisodeConfig
{
	public List<MissionConfig> missions;
	public int starsToUnlock;
	public string Title;
	public string LockedDescription;
	public string AvailableDescription;
	public Sprite icon;
}
