using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Plays the built host as its own process, a fresh game each time: the commands go to its standard
/// input, and what it prints comes back.
/// </summary>
static class Host
{
	/// <summary>
	/// From the start screen to the first mission won: jump the wall, roll under the bar, face-jump the
	/// edge and the water behind it.
	/// </summary>
	public static readonly string[] WinFirstMission =
	{
		"click StartScreen/playBtn", "click LevelSelect/Episode1/openedView/unlockBtn", "click LevelSelect/Episode1/unlockedView/mission1",
		"click LevelDescription/playBtn", "wait 1.5", "key UpArrow", "wait 1.2", "key DownArrow", "wait 0.8", "key UpArrow", "wait 1.5"
	};

	/// <summary>
	/// From the first mission's tally to the second mission won, on the ground for its bonuses.
	/// </summary>
	public static readonly string[] WinSecondMission =
	{
		"wait 12", "click LevelCompleted/nextBtn", "wait 1.5", "click LevelSelect/Episode1/unlockedView/mission2", "click LevelDescription/playBtn",
		"wait 1.5", "key UpArrow", "wait 1.45", "key UpArrow", "wait 1.36", "key DownArrow", "wait 0.6", "key UpArrow", "wait 1.36",
		"key UpArrow", "wait 1.54", "key DownArrow", "wait 1.5"
	};

	public static string Play(params string[] commands)
	{
		var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false
		};
		using (var process = Process.Start(start))
		{
			foreach (var command in commands)
			{
				process.StandardInput.WriteLine(command);
			}
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			// A job that throws is broken, though the host goes on.
			Assert.DoesNotMatch("(?m)^(error: |Exception)", output);
			return output;
		}
	}

	/// <summary>
	/// What each `screen` command printed, in order.
	/// </summary>
	public static List<string> Screens(string output)
	{
		return output.Split("> screen\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToList();
	}

	public static string[] Then(this IEnumerable<string> first, params string[] more)
	{
		return first.Concat(more).ToArray();
	}
}
