/*
 * Task that completes when the hero's score multiplier reaches the configured target, checked on
 * every hero update. Init must come before Terminate, which needs the Hero that Init sets.
 */
using UnityEngine;

public class ScoreMultiplierTask : Task
{
	public ScoreMultiplierTask(ScoreMultiplierTaskConfig config)
	{
		Config = config;
	}
	
	public ScoreMultiplierTaskConfig Config
	{
		get;
		private set;
	}
	
	#region implemented abstract members of Task
	public override string Description 
	{
		get { return Config.Description; }
	}

	public override string FullDescription 
	{
		get { return Description; }
	}
	
	public override Money Award
	{
		get { return Config.award; }
	}
	
	public override void Init (Hero hero)
	{
		Hero = hero;
		Hero.updated += UpdateTask;
	}
	
	public override void Terminate ()
	{
		Hero.updated -= UpdateTask;
	}
	#endregion
	
	private void UpdateTask(Hero hero, float deltaTime)
	{
		// Reaching exactly the target counts, e.g. target 3 completes at x3, and the task then
		// unsubscribes so it completes only once.
		if (hero.Score.Multiplier >= Config.targetMultiplier)
		{
			State = TaskState.Completed;
			Terminate();
		}
	}
}
