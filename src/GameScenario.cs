/*
 * Holds the whole campaign as a lazily created singleton, built from a config asset loaded from
 * Resources. The constructor creates one Episode for each episode config, and each Episode creates
 * its Missions. Update is then run once so the first availability and opening are in place.
 * Episodes and missions report back through the internal Notify methods, which forward to the
 * public events.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameScenario
{
    public const string configAssetName = "GameScenario";

    public System.Action<GameScenario, Episode> episodeStateUpdated;
    public System.Action<GameScenario, Episode, Mission> missionUnlocked;
    public System.Action<GameScenario, Episode, Mission> missionCompleted;

    private GameScenario(GameScenarioConfig config)
    {
        this.config = config;

        Episodes = new List<Episode>();
        foreach(var eConf in this.config.episodes)
        {
            var e = new Episode(eConf, this);
            Episodes.Add(e);
        }

        Update();
    }

    internal void NotifyEpisodeChanged(Episode episode)
    {
        if (episodeStateUpdated != null)
        {
            episodeStateUpdated(this, episode);
        }
    }

    internal void NotifyMissionUnlocked(Mission m)
    {
        if (missionUnlocked != null)
        {
            missionUnlocked(this, m.Owner, m);
        }
    }

    internal void NotifyMissionCompleted(Mission m)
    {
        Debug.Log("mission completed");
        if (missionCompleted != null)
        {
            missionCompleted(this, m.Owner, m);
        }
    }

    #region Properties

    public static GameScenario Instance
    {
        get
        {
            if(instance == null)
            {
                // The instance is created on first access, from the asset named configAssetName.
                instance = new GameScenario(Resources.Load<GameScenarioConfig>(configAssetName));
            }

            return instance;
        }
    }

    public List<Episode> Episodes
    {
        get;
        private set;
    }

    /// <summary>
    /// Flattens all missions in episode order on first access and caches the list, so it is not
    /// rebuilt afterward.
    /// </summary>
    public List<Mission> Missions
    {
        get
        {
            if(missions == null)
            {
                missions = new List<Mission>();
                foreach(var e in Episodes)
                {
                    missions.AddRange(e.Missions);
                }
            }

            return missions;
        }
    }

    public Mission GetMissionById(string id)
    {
        // Returns null when no mission has this ID.
        return Missions.Find( m => m.ID == id);
    }

    public int GetMissionNum(Mission mission)
    {
        // Returns −1 for a mission not in the flattened list; the numbering is global across all
        // episodes.
        return Missions.IndexOf(mission);
    }

    public int GetEpisodeNum(Episode episode)
    {
        return Episodes.IndexOf(episode);
    }

    public Episode GetEpisode(Mission mission)
    {
        foreach (var item in Episodes)
        {
            if(item.Missions.Contains(mission))
            {
                return item;
            }
        }

        return null;
    }

    public bool IsLastMission(Mission mission)
    {
        // Throws if there are no missions at all.
        return Missions[Missions.Count - 1] == mission;
    }

    #endregion

    #region Stats

    public int StarsCount
    {
        get
        {
            int stars = 0;
            foreach (var m in Missions)
            {
                // Only completed missions count, each contributing its stored rating.
                if (m.IsCompleted)
                    stars += m.Data.Raiting;
            }

            return stars;
        }
    }

    public int TotalStarsCount
    {
        get
        {
            // Assumes a maximum of three stars for each mission.
            return Missions.Count * 3;
        }
    }

    public int CompletedMissionsCount
    {
        get
        {
            int count = 0;
            foreach (var m in Missions)
            {
                if (m.IsCompleted)
                    count++;
            }

            return count;
        }
    }
    #endregion

    #region Update methods

    public void Update()
    {
        // The first episode is always made available and then tries to open with the current star
        // total.
        Episodes[0].SetAvailable();
        Episodes[0].TryOpen(this.StarsCount);
        Episodes[0].Update();

        // Runs in episode order, so completing episode i − 1 makes episode i available, and it
        // tries to open within the same call. StarsCount is recomputed on each read.
        for (int i = 1; i < Episodes.Count; i++)
        {
            if (Episodes[i - 1].IsCompleted)
            {
                Episodes[i].SetAvailable();
            }
            if (Episodes[i].IsAvailable)
            {
                Episodes[i].TryOpen(this.StarsCount);
            }
            Episodes[i].Update();
        }
    }

    #endregion

    static GameScenario instance;

    private List<Mission> missions;
    readonly GameScenarioConfig config;
}
