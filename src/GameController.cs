/*
 * Runs one mission in the scene. LoadMission instantiates the cube and the selected hero, creates
 * the tasks, applies the upgrade levels and subscribes to block changes and death. NextBlock then
 * either wins on reaching the finish tile or shows the mission scheme on the connected blocks.
 * Both WinGame and GiveUp end in FinishMission, which unsubscribes, stores the result, logs to
 * Flurry, spends a life on failure, deposits coins and disables input. A death leads either to the
 * tutorial rewind coroutines or to the save-me flow. UnloadMission must follow LoadMission,
 * because it iterates Tasks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{        
    public SoundManager soundManager;
    public HeroInputController heroController;
    public HeroCamera cameraController;
    public Cube cubePrefab;
    public Hero[] heroPrefabs;

    public System.Action<GameController> missionStarted;
    public System.Action<int, System.Action<bool>> saveMeRequared;
    public System.Action<MissionResult> missionFinished;

    public float MissionProgress
    {
        get
        {
            // Looks up the mission scheme for the hero's current block and entry side, and returns
            // its missionProgress.
            return CurrentMission.Config.GetScheme(Hero.CubePosition.Block.id, Hero.CubePosition.BlockEntrySide).missionProgress;
        }
    }

    public Cube Cube
    {
        get;
        private set;
    }

    public Hero Hero
    {
        get;
        private set;
    }

    public Mission CurrentMission
    {
        get;
        private set;
    }

    public List<Task> Tasks
    {
        get;
        private set;
    }

    public MissionResult MissionResult
    {
        get;
        private set;
    }
    
    public void LoadMission(Mission mission)
    {
        this.Cube = (Cube)Instantiate(cubePrefab);

        // The selected character's ItemType is cast to int and used as an index, so the order of
        // heroPrefabs must follow that enum.
        this.Hero = (Hero)Instantiate(heroPrefabs[(int)Player.Inventory.Characters.Selected.ItemType]);

        CurrentMission = mission;

        Tasks = new List<Task>();
        foreach (var taskConf in CurrentMission.Tasks)
        {
            var task = taskConf.GetTask();
            task.Init(this.Hero);
            Tasks.Add(task);
        }

        Hero.Init(this.Cube, CurrentMission.Config.startPoint);

        Hero.inventory = Player.Inventory;
        Hero.soundManager = soundManager;

        Hero.Bubble.Level       = Player.Inventory.Upgrades.GetItem(UpgradableType.Bubble).Level;
        Hero.CoinDoubler.Level  = Player.Inventory.Upgrades.GetItem(UpgradableType.Coins2X).Level;
        Hero.Crown.Level        = Player.Inventory.Upgrades.GetItem(UpgradableType.Crown).Level;
        Hero.PiggyBank.Level    = Player.Inventory.Upgrades.GetItem(UpgradableType.PiggyBank).Level;

        Hero.CubePosition.onBlockChanged += NextBlock;
        Hero.died += HeroDiedHandle;

        heroController.SetHero(this.Hero);

        // Called directly once, because no block-change event has fired yet. This shows the blocks
        // connected to the start block, or wins at once if the start block is the finish tile.
        NextBlock(Hero.CubePosition);

        heroController.enabled = true;

        if (missionStarted != null)
        {
            missionStarted(this);
        }
    }

    public void UnloadMission()
    {
        foreach (var task in Tasks)
        {
            task.Terminate();
        }

        if(Hero != null)
        {
            // The hero camera is destroyed as a separate object from the hero.
            Destroy(Hero.heroCamera.gameObject);
            Destroy(Hero.gameObject);
        }

        if (Cube != null)
        {
            Destroy(Cube.gameObject);
        }
    }

    public void StartMission()
    {

    }

    private void WinGame()
    {
        Hero.Win();
        int taskBonus = 0;
        int completedTasksCount = 0;
        // The count starts at 1, adds 1 for each completed task and 1 more when all tasks are
        // done. Example: with 3 tasks, 2 completed gives 3 and all 3 gives 5; with no tasks, 0 ==
        // 0 gives 2.
        int taskStarCount = 1;

        foreach (var task in Tasks)
        {
            if (task.State == TaskState.Completed)
            {
                taskBonus += (int)task.Award.amount;
                completedTasksCount++;
                taskStarCount++;
            }
        }
        if (completedTasksCount == Tasks.Count)
        {
            taskStarCount++;
        }

        // The rated score is the raw score multiplied by taskStarCount; the coin total adds the
        // award amounts of the completed tasks.
        MissionResult result = new MissionResult(CurrentMission, true, Hero.Score.Score, Hero.CoinKeeper.Amount, (Hero.Score.Score * taskStarCount), Hero.CoinKeeper.Amount + taskBonus);

        FinishMission(result);
    }

    public void GiveUp()
    {
        // Giving up applies no multiplier and no task bonus.
        MissionResult result = new MissionResult(CurrentMission, false, Hero.Score.Score, Hero.CoinKeeper.Amount, Hero.Score.Score, Hero.CoinKeeper.Amount);

        FinishMission(result);
    }

    void FinishMission(MissionResult result)
    {
        // Stops any tutorial rewind that is still running.
        StopAllCoroutines();

        MissionResult = result;
        Hero.CubePosition.onBlockChanged -= NextBlock;
        Hero.died -= HeroDiedHandle;

        // Data.Wins is read after SetResult, so the first-completion event depends on the count as
        // it stands after this result is recorded.
        CurrentMission.SetResult(MissionResult.Completed, MissionResult.Score, MissionResult.Rating);

        if(result.Completed)
        {
            Prime31.FlurryAnalytics.logEvent(CurrentMission.Config.missionName + "_Completed", false);

            if(CurrentMission.Data.Wins == 1)
            {
                Prime31.FlurryAnalytics.logEvent(CurrentMission.Config.missionName + "_FirstTimeCompleted", false);
            }
        }
        else
        {
            Prime31.FlurryAnalytics.logEvent(CurrentMission.Config.missionName + "_Failed", false);
        }

        if (!MissionResult.Completed)
        {
            Player.Inventory.Lives.SpendLife();
        }

        // Coins are deposited whether the mission was won or lost.
        Player.Inventory.Wallet.Deposit(new Money(MissionResult.Coins, MoneyType.Coins, string.Empty));

        heroController.enabled = false;

        if (missionFinished != null)
        {
            missionFinished(MissionResult);
        }
    }

    public void PauseGame(bool pause)
    {
        // With a time scale of 0, the WaitForSeconds in TutorialBack also stops counting.
        Time.timeScale = pause ? 0 : 1;
    }

    void NextBlock(CubePosition CubePosition)
    {
        if (CubePosition.Block.id == CurrentMission.Config.finishTileId)
        {
            WinGame();
        }
        else
        {
            var connectedBlocks = Cube.GetConnectedBlocks(CubePosition.Block, CubePosition.BlockEntrySide);
            foreach (var item in connectedBlocks)
            {
                item.block.ShowWithMissionScheme(CurrentMission.Config.GetScheme(item.block.id, item.entryPoint));
            }
        }
    }

    void HeroDiedHandle(Hero hero)
    {
        if (CurrentMission.IsTutorial)
        {
            StopAllCoroutines();
            this.heroController.enabled = false;
            // Input stays off while the hero is restored and moved back; the coroutine is started
            // by name, and StopAllCoroutines can stop it.
            StartCoroutine("TutorialBack");
        }
        else
        {
            SaveMe(hero);
        }
    }

    IEnumerator TutorialBack()
    {
        while (true)
        {
            // The loop body runs only once: it waits 0.7 seconds, restores the hero, then hands
            // over to MoveBack.
            yield return new WaitForSeconds(0.7f);

            this.Hero.Restore();
            StartCoroutine("MoveBack");

            break;
        }
    }

    IEnumerator MoveBack()
    {
        var distance = 7.5f;//Distance from Checkpoint block to completely visible dead hero
               
        while (true)
        {
            float currentDistance = Hero.CubePosition.FullDistance;
            Hero.RunBack(Time.deltaTime);
            // Subtracts the drop in FullDistance for this step from the remaining budget. Input
            // comes back only once more than 7.5 units have been covered, and the check runs after
            // the frame yield.
            distance -= currentDistance - Hero.CubePosition.FullDistance;
            yield return new WaitForEndOfFrame();

            if (distance < 0)
            {
                heroController.enabled = true;
                break;
            }
        }
    }

    void SaveMe(Hero hero)
    {
        // The required count is 2^(deaths − 1), clamped to [1, 8]. Example: deaths 1, 2, 3 and 4
        // give 1, 2, 4 and 8, while 5 gives 16, clamped to 8. For 0 deaths, Pow gives 0.5, which
        // truncates to 0 and is clamped to 1.
        var requaredSaveMeCount = Mathf.Clamp((int)Mathf.Pow(2, hero.DeathsCount - 1), 1, 8);
        var saveMeItem = hero.inventory.Consumables.GetItem(ConsumableType.SaveMe);
        if(saveMeItem.Count >= requaredSaveMeCount)
        {
            saveMeItem.Spend(requaredSaveMeCount);
            hero.ActivateSaveMe();
        }
        else
        {
            // Without enough items, the player is asked through saveMeRequared, which must have a
            // subscriber here. On success, the callback spends the same captured count; on
            // refusal, it gives up.
            saveMeRequared(requaredSaveMeCount, (bool success) =>
            {
                if(success)
                {
                    saveMeItem.Spend(requaredSaveMeCount);
                    hero.ActivateSaveMe();
                }
                else
                {
                    GiveUp();
                }
            });
        }
    }
}
