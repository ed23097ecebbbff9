/*
 * Draws the in-game HUD from the GameController every frame. It queues task state changes so each
 * one is shown for two seconds in turn, with a completed or failed sound. Init subscribes to every
 * task and enables the component. Terminate unsubscribes, stops the queue coroutine, plays the
 * hide clip and disables the component, which stops Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class HUDController : MonoBehaviour
{
	public Text scoreText;
	public Text multiplierText;
	public Text coinsText;
	public Image missionProgressBar;
	
	public TaskView taskView;
	public Animator taskAnimationCtrl;
	
	public Text windShoesContText;
	public Image windShoesProgressBar;
	public Button windShoesBtn;
	
	public BonusView bubbleView;
	public BonusView coinDoublerView;
	public BonusView crownView;
	public BonusView piggyBankView;
	
	public AudioSource audioSource;
	
	public AudioClip taskCompletedSFX;
	public AudioClip taskFailedSFX;
	
	private GameController gameController;
	
	private List<Task> taskQueue = new List<Task>();
	
	public void Init(GameController gameCtrl)
	{
		gameController = gameCtrl;
		
		// A fresh list drops anything left queued when the previous session's coroutine was
		// stopped.
		this.taskQueue = new List<Task>();
		foreach (var task in gameController.Tasks)
		{
			task.stateChanged += AddTaskState;
		}
		this.enabled = true;
	}
	
	public void Terminate()
	{
		foreach (var task in gameController.Tasks)
		{
			task.stateChanged -= AddTaskState;
		}
		StopAllCoroutines();
		
		taskAnimationCtrl.Play("Hide");
		
		this.enabled = false;
	}
	
	private void Update()
	{
		// Skips frames before a game controller or hero exists.
		if (gameController == null || gameController.Hero == null)
		{
			return;
		}
		scoreText.text = gameController.Hero.Score.Score.ToString();
		multiplierText.text = "x" + gameController.Hero.Score.Multiplier.ToString();
		coinsText.text = gameController.Hero.CoinKeeper.Amount.ToString();
		missionProgressBar.fillAmount = gameController.MissionProgress;
		
		int count = gameController.Hero.inventory.Consumables.GetItem(ConsumableType.WindShoes).Count;
		float progress = gameController.Hero.WindShoesNew.FullProgress;
		
		// Usable only with at least one in stock while the current wind shoes progress is below
		// full.
		windShoesBtn.enabled = count > 0 && progress < 1f;
		
		windShoesContText.text = count.ToString();
		
		// Maps progress 0..1 into 0.17..0.83 of the bar, e.g. 0 gives 0.17, 0.5 stays 0.5 and 1
		// gives 0.83.
		float margin = 0.17f;
		windShoesProgressBar.fillAmount = (1 - margin*2)*progress + margin;
		
		bubbleView.UpdateValue(gameController.Hero.Bubble.Progress);
		coinDoublerView.UpdateValue(gameController.Hero.CoinDoubler.Progress);
		crownView.UpdateValue(gameController.Hero.Crown.Progress);
		piggyBankView.UpdateValue(gameController.Hero.PiggyBank.Progress);
	}
	
	private void AddTaskState(Task task)
	{
		taskQueue.Add(task);
		// Only the first queued task starts the coroutine; later ones wait, since the running loop
		// keeps draining the list.
		if (taskQueue.Count == 1)
		{
			StartCoroutine("ShowTaskState");
		}
	}
	
	/// <summary>
	/// Shows the head of the queue, waits two seconds, then removes it and repeats. The loop ends
	/// when the list is empty, so the next AddTaskState sees a count of 1 again.
	/// </summary>
	private IEnumerator ShowTaskState()
	{
		while(true)
		{
			if (taskQueue.Count > 0)
			{
				taskView.SetTask(taskQueue[0]);
				taskAnimationCtrl.Play("Show");
				audioSource.PlayOneShot(taskQueue[0].State == TaskState.Completed ? taskCompletedSFX : taskFailedSFX);
			}
			else
			{
				break;
			}
			yield return new WaitForSeconds(2);
			taskQueue.RemoveAt(0);
		}
	}
	
	public void OnWindShoesBtn()
	{
		// Pushes the wind shoes to their next step, and the button's enabled rule in Update gates
		// this.
		gameController.Hero.WindShoesNew.ForceNextStep();
	}
}
