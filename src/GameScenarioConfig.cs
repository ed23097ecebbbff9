using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GameScenario asset in Resources: the episodes in their order.
/// </summary>
public class GameScenarioConfig : ScriptableObject
{
	public List<EpisodeConfig> episodes;
}
