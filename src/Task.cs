/*
 * Abstract task bound to a Hero. Subclasses supply text and award, set up in Init and tear down in
 * Terminate, and set State, which raises stateChanged only when the value changes.
 */
using UnityEngine;
using System;
using I2.Loc;

public abstract class Task
{
	public const string leftTermID = "left";
	/// <summary>
	/// The non-breaking space keeps the label and count on one line.
	/// </summary>
	public const string countText = " ({0}:\u00A0{1})";

	public System.Action<Task> stateChanged;
	
	public abstract string Description { get; }
	public abstract string FullDescription { get; }
	public abstract Money Award { get; }

	protected TaskState state;
	
	public string LeftText
	{
		get
		{
			string text = String.Empty;
			if (LocalizationManager.TryGetTermTranslation(leftTermID, out text))
			{
				return text;
			}
			
			// Without a translation the term key itself is shown.
			return leftTermID;
		}
	}
	
	public TaskState State
	{
		get
		{
			return state;
		}
		protected set
		{
			// Assigning the same state again raises no event.
			if (state != value)
			{
				state = value;
				if (stateChanged != null)
				{
					stateChanged(this);
				}
			}
		}
	}
	
	public Hero Hero
	{
		get;
		protected set;
	}
	
	public abstract void Init(Hero hero);
	public abstract void Terminate();
}
