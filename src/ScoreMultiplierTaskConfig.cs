/*
 * Configures a task to reach a score multiplier. GetTask makes a new ScoreMultiplierTask from this
 * config on each call.
 */
using System;

[Serializable]
public class ScoreMultiplierTaskConfig : TaskConfig
{
	public int targetMultiplier;

	public override string Description
	{
		get { return "Reach the x" + targetMultiplier + " multiplier"; }
	}

	public override Task GetTask()
	{
		return new ScoreMultiplierTask(this);
	}
}
