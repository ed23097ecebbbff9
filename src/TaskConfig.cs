using System;

/// <summary>
/// A mission's task as the scenario describes it; GetTask makes the task that follows one run.
/// </summary>
[Serializable]
public abstract class TaskConfig
{
	public Money award;

	public abstract string Description { get; }

	public abstract Task GetTask();
}
