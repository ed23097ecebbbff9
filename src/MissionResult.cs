/// <summary>
/// The outcome of one run: the raw and the boosted score and coins, and the stars the boosted score
/// earns on a completed run.
/// </summary>
public class MissionResult
{
	public MissionResult(Mission mission, bool completed, int baseScore, int baseCoins, int score, int coins)
	{
		Completed = completed;
		BaseScore = baseScore;
		BaseCoins = baseCoins;
		Score = score;
		Coins = coins;

		if (completed)
		{
			foreach (var starScore in mission.Config.starScores)
			{
				if (score >= starScore)
				{
					Rating++;
				}
			}
		}
	}

	public bool Completed { get; private set; }
	public int BaseScore { get; private set; }
	public int BaseCoins { get; private set; }
	public int Score { get; private set; }
	public int Coins { get; private set; }
	public int Rating { get; private set; }
}
