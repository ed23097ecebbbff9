/*
 * Tracks one episode's progress. The constructor builds one Mission for each mission config and
 * keeps the owning GameScenario. The availability and opening flags are set only through
 * SetAvailable and TryOpen, while the unlocked and completed states are derived from the missions.
 * Each change is reported to the owner, which raises the scenario events.
 */
using System.Collections.Generic;

public class Episode
{
    Episode() { }

    public Episode(EpisodeConfig config, GameScenario scenario)
    {
        Owner = scenario;
        Config = config;
        Missions = new List<Mission>();
        foreach(var mConf in Config.missions)
        {
            var mission = new Mission(mConf, this);
            Missions.Add(mission);
        }
    }

    public GameScenario Owner
    {
        get;
        private set;
    }

    public EpisodeConfig Config
    {
        get;
        private set;
    }

    public List<Mission> Missions
    {
        get;
        private set;
    }

    /// <summary>
    /// The checks run in precedence order, so a completed episode reports Completed even though it
    /// is also unlocked and opened.
    /// </summary>
    public EpisodeState State
    {
        get
        {
            if (IsCompleted)
                return EpisodeState.Completed;

            if (IsUnlocked)
                return EpisodeState.Unlocked;

            if (IsOpened)
                return EpisodeState.Opened;

            if (IsAvailable)
                return EpisodeState.Available;

            return EpisodeState.Locked;
        }
    }

    public bool IsAvailable
    {
        get;
        private set;
    }

    public bool IsOpened
    {
        get;
        private set;
    }

    public bool IsUnlocked
    {
        get
        {
            foreach(var m in Missions)
            {
                if (m.IsUnlocked)
                    return true;
            }

            return false;
        }
    }

    public bool IsCompleted
    {
        // An episode with no missions counts as completed, because the loop finds nothing to
        // reject.
        get
        {
            foreach (var m in Missions)
            {
                if (!m.IsCompleted)
                    return false;
            }
            return true;
        }
    }

    internal void NotifyMissionCompleted(Mission m)
    {
        // The episode change is reported only when this mission finishes the episode on the
        // mission's first win, so later replays do not announce it again.
        if (IsCompleted && m.Data.Wins == 1)
        {
            Owner.NotifyEpisodeChanged(this);
        }
        Owner.NotifyMissionCompleted(m);
    }

    internal void NotifyMissionUnlocked(Mission m)
    {
        Owner.NotifyMissionUnlocked(m);
    }

    #region Update Methods

    // call from scenario root
    public void Update()
    {
        if(IsUnlocked)
        {
            bool showNextLevel = false;
            // Walks from the last mission down to index 1. Once any earlier mission is found
            // completed, showNextLevel stays true, so every mission from that point down is
            // unlocked. Example: with four missions and only index 2 completed, indexes 3, 2 and 1
            // are unlocked. Index 0 is unlocked only through Unlock().
            for(int i = Missions.Count - 1; i > 0; i--)
            {
                showNextLevel = showNextLevel || Missions[i-1].IsCompleted;
                if(showNextLevel)
                {
                    Missions[i].Unlock();
                }
            }
        }
    }

    public bool TryOpen(int starsCount)
    {
        // Opens only once, when the episode is available and has enough stars; the return value is
        // the current opened flag either way.
        if(IsAvailable && !IsOpened && starsCount >= Config.starsToUnlock)
        {
            IsOpened = true;
            Owner.NotifyEpisodeChanged(this);
        }

        return IsOpened;
    }

    public void Unlock()
    {
        if(IsOpened)
        {
            // Notifies only on the first unlock, and before the first mission is unlocked, so
            // listeners see the state before the change. The episode needs at least one mission.
            if (!IsUnlocked)
            {
                Owner.NotifyEpisodeChanged(this);
            }
            Missions[0].Unlock();
        }
    }

    public void SetAvailable()
    {
        if (!IsAvailable)
        {
            IsAvailable = true;
            Owner.NotifyEpisodeChanged(this);
        }
    }

    #endregion
}
