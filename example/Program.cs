/*
 * A console driver for the game: it builds the scene, runs one frame, then reads commands from
 * standard input one line at a time. Each command acts on a UI control, a key or a drag, and then
 * one more frame runs. A control is found by a name made from its screen and the shortest unique
 * end of its path. It can be used only if it is active, enabled, not under an animator in the
 * "Hide" state, and on the top visible screen. The shared running flag ends both the read loop and
 * any wait.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host: builds the scene, runs the engine's frame loop at a fixed step and reads the player's
/// commands, one a line. Game time passes one frame after each action and during `wait`.
/// </summary>
static class Program
{
	/// <summary>
	/// Seconds per frame; `wait` turns seconds into frames with it, so `wait 1` runs 1 / 0.02 = 50
	/// frames.
	/// </summary>
	const float frameStep = 0.02f;
	/// <summary>
	/// Obstacles and bonuses appear in the run summary only while they are less than this far
	/// ahead.
	/// </summary>
	const float viewDistance = 20;

	/// <summary>
	/// Indexed by the integer "state" parameter of a marker's animator.
	/// </summary>
	static readonly string[] markerStates = { "locked", "unlocked", "just unlocked" };

	/// <summary>
	/// Cleared by the quit command or by Application.quitting. The read loop and the wait loop both
	/// check it.
	/// </summary>
	static bool running = true;

	static void Main()
	{
		// Invariant culture for new threads and the current one, so numbers parse and print with a
		// '.' decimal mark on any machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// When the application raises quitting, the loop stops after the current command, and a
		// wait stops at its next frame.
		Application.quitting += () => running = false;
		Scene.Build();
		// One frame before the first command, so the first `screen` shows the scene after an
		// update.
		Engine.RunFrame(frameStep);
		Console.WriteLine("Commands: screen, click NAME, toggle NAME, scroll NAME VALUE, key KEYCODE, swipe DX DY, wait SECONDS, focus on|off, quit");

		string line;
		// Stops at end of input or once running is cleared.
		while (running && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with '#' are skipped without an echo.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// The command is echoed so the output reads as a transcript.
			Console.WriteLine("> " + line);
			try
			{
				// The trimmed line is not empty, so words[0] always exists.
				Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				// A bad number, an unknown key name or a missing argument throws; the message is
				// printed and the loop goes on.
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	static void Execute(string[] words)
	{
		// Null when there is no argument. Usable then matches no name, and Enum.Parse throws,
		// which Main reports.
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
			// Printing does not advance time.
			case "screen":
				PrintScreen();
				return;
			case "click":
				Button button = Usable<Button>(arg);
				if (button != null) button.onClick.Invoke();
				break;
			case "toggle":
				Toggle toggle = Usable<Toggle>(arg);
				if (toggle != null) toggle.isOn = !toggle.isOn;
				break;
			case "scroll":
				ScrollRect scroll = Usable<ScrollRect>(arg);
				// A missing value makes words[2] throw, which Main reports.
				if (scroll != null) scroll.horizontalNormalizedPosition = float.Parse(words[2], CultureInfo.InvariantCulture);
				break;
			case "key":
				Input.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				break;
			case "swipe":
				// Only OnBeginDrag is sent, with delta (DX, DY), to each active handler the engine
				// finds.
				var drag = new PointerEventData { delta = new Vector2(float.Parse(arg, CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)) };
				foreach (var handler in Engine.FindActive<IBeginDragHandler>()) handler.OnBeginDrag(drag);
				break;
			case "wait":
				// Seconds become whole frames by rounding, for example 0.5 / 0.02 = 25 frames. A
				// negative value gives no frames.
				int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / frameStep);
				for (int i = 0; i < frames && running; i++) Engine.RunFrame(frameStep);
				// Returns so the extra frame at the end is not added to the wait.
				return;
			case "focus":
				// Any argument other than "on" sends false.
				Engine.SendToAll("OnApplicationFocus", arg == "on");
				break;
			case "quit":
				running = false;
				return;
			default:
				// Unknown commands return without running a frame.
				Console.WriteLine("unknown command: " + words[0]);
				return;
		}
		// Runs after click, toggle, scroll, key, swipe and focus, even when Usable refused the
		// control.
		Engine.RunFrame(frameStep);
	}

	/// <summary>
	/// The visible screens, top first. Only the top one takes input; a dialog covers the screens under it.
	/// </summary>
	static List<UIViewController> VisibleScreens()
	{
		// A screen can appear in the history more than once, so Distinct keeps one entry each.
		return Scene.Navigation.history.Where(s => s.IsVisible).Distinct().ToList();
	}

	/// <summary>
	/// A control by its unique name, if the player can use it now; else says why not.
	/// </summary>
	static T Usable<T>(string name) where T : Behaviour
	{
		// All screens in the history are searched, hidden ones too, so a control on a hidden
		// screen gets "is hidden" rather than "no ... named".
		foreach (var screen in Scene.Navigation.history.Distinct())
		{
			foreach (var pair in Named<T>(screen))
			{
				if (pair.Key != name) continue;
				// Checks run in order: hidden, then disabled, then covered. A disabled button on a
				// covered screen therefore reports "is disabled".
				string refusal = !pair.Value.gameObject.activeInHierarchy || HiddenByAnimator(pair.Value.transform) ? "is hidden"
					: !pair.Value.enabled ? "is disabled"
					: VisibleScreens().First() != screen ? "is covered by " + VisibleScreens().First().name : null;
				if (refusal == null) return pair.Value;
				Console.WriteLine(name + " " + refusal);
				return null;
			}
		}
		// For example "no button named StartScreen/x on a screen".
		Console.WriteLine("no " + typeof(T).Name.ToLower() + " named " + name + " on a screen");
		return null;
	}

	/// <summary>
	/// Each control of a screen by a unique name: the screen, then the shortest end of its path that no
	/// other control of that kind on the screen shares.
	/// </summary>
	static List<KeyValuePair<string, T>> Named<T>(UIViewController screen) where T : Component
	{
		// Inactive children are included, so names stay the same when parts are shown or hidden.
		var all = screen.gameObject.GetComponentsInChildren<T>(true);
		var paths = all.Select(c =>
		{
			var path = new List<string>();
			// The path runs from just below the screen down to the control. A control on the
			// screen object itself gets an empty path.
			for (Transform t = c.transform; t != screen.transform; t = t.parent) path.Insert(0, t.gameObject.name);
			return path;
		}).ToList();
		var named = new List<KeyValuePair<string, T>>();
		for (int i = 0; i < all.Count; i++)
		{
			int length = 1;
			while (length < paths[i].Count && paths.Count(p => Suffix(p, length) == Suffix(paths[i], length)) > 1) length++;
			// For example "StartScreen/playBtn".
			named.Add(new KeyValuePair<string, T>(screen.name + "/" + Suffix(paths[i], length), all[i]));
		}
		return named;
	}

	static string Suffix(List<string> path, int length)
	{
		// The last `length` parts; a longer length gives the whole path. For example [a, b, c]
		// with 2 gives "b/c".
		return string.Join("/", path.Skip(Math.Max(0, path.Count - length)));
	}

	static void PrintScreen()
	{
		var screens = VisibleScreens();
		// Printed as the enum name; a value outside the enum prints as its number.
		Console.WriteLine("background: " + (Background)Scene.BackgroundView.animationController.GetInteger("background"));
		foreach (var screen in screens)
		{
			Console.WriteLine("[" + screen.name + "]");
			foreach (var text in Named<Text>(screen))
			{
				if (Shown(text.Value) && !string.IsNullOrEmpty(text.Value.text)) Console.WriteLine("  text   " + text.Key + ": " + text.Value.text);
			}
			// Only active markers are listed, and those under a hidden animator are skipped.
			foreach (var marker in screen.gameObject.GetComponentsInChildren<MissionMarkerView>(false))
			{
				if (HiddenByAnimator(marker.transform)) continue;
				string state = markerStates[marker.animationCtrl.GetInteger("state")];
				// The marker index is shown 1-based. "player here" uses the photo's own active
				// flag, not its hierarchy's.
				Console.WriteLine("  marker " + (marker.markerIndex + 1) + ": " + state + ", " + marker.markerModel.renderer.material.name + (marker.playerPhoto.gameObject.activeSelf ? ", player here" : ""));
			}
			foreach (var image in Named<Image>(screen))
			{
				if (!Shown(image.Value)) continue;
				string sprite = image.Value.sprite ? " [" + image.Value.sprite.name + "]" : "";
				// A percentage appears only when the fill is below 1. For example 0.456 prints as
				// 46%.
				string fill = image.Value.fillAmount < 1 ? " " + Mathf.RoundToInt(image.Value.fillAmount * 100) + "%" : "";
				Console.WriteLine("  image  " + image.Key + sprite + fill);
			}
			// Texts, markers and images are listed for every visible screen; buttons, toggles and
			// scrolls only for the top one, which takes input.
			if (screen != screens[0]) continue;
			foreach (var button in Named<Button>(screen))
			{
				if (Shown(button.Value)) Console.WriteLine("  button " + button.Key);
			}
			foreach (var toggle in Named<Toggle>(screen))
			{
				// Disabled toggles are still listed and marked "(not usable)", such as the page
				// dots and upgrade level toggles the scene disables.
				if (toggle.Value.gameObject.activeInHierarchy && !HiddenByAnimator(toggle.Value.transform)) Console.WriteLine("  toggle " + toggle.Key + (toggle.Value.isOn ? " on" : " off") + (toggle.Value.enabled ? "" : " (not usable)"));
			}
			foreach (var scroll in Named<ScrollRect>(screen))
			{
				// "0.##" prints 0.5 as "0.5" and 1 as "1".
				if (Shown(scroll.Value)) Console.WriteLine("  scroll " + scroll.Key + " " + scroll.Value.horizontalNormalizedPosition.ToString("0.##"));
			}
		}
		PrintRun();
	}

	/// <summary>
	/// What the camera shows of a run: the hero's lane and height, and what lies ahead of it.
	/// </summary>
	static void PrintRun()
	{
		Hero hero = Scene.Game.Hero;
		// Outside a run there is no hero or no position, so only the screens are printed.
		if (hero == null || hero.CubePosition == null) return;
		CubePosition position = hero.CubePosition;
		PointTransform root = position.RootPoint;
		Vector3 forward = root.Rotation * Vector3.forward;
		Console.WriteLine("run: lane " + position.Line + ", height " + position.Height.ToString("0.0") + (hero.Health.IsDied ? ", down" : "") + (hero.IsFinished ? ", finished" : ""));
		// Distances along the run: into the current block, then on into the next one.
		float into = Vector3.Dot(root.RootPosition - position.Block.GetPoint(position.BlockEntrySide, 1, 0, 0), forward);
		// The current block first, then the blocks connected to it from its entry side.
		var blocks = new List<CubeBlock> { position.Block };
		blocks.AddRange(position.Cube.GetConnectedBlocks(position.Block, position.BlockEntrySide).Select(c => c.block));
		var seen = new List<string>();
		for (int i = 0; i < blocks.Count; i++)
		{
			// Block i starts i block sizes past the current block's start, less the distance
			// already run. With a block size of 10 and 3 run, the next block's offset is 7, and an
			// obstacle at distance 5 in it is 12 ahead.
			float offset = i * position.Cube.blockSize - into;
			foreach (var obstacle in blocks[i].Obstacles.Where(o => o != null))
			{
				float ahead = obstacle.distance + offset;
				// An obstacle stays listed until its whole length is behind; one of length 2 at
				// -1.5 is still shown.
				if (ahead > -obstacle.length && ahead < viewDistance) seen.Add(obstacle.kind + " lane " + obstacle.line + " in " + ahead.ToString("0.0"));
			}
			foreach (var bonus in blocks[i].Bonuses.Where(b => b != null))
			{
				float ahead = bonus.distance + offset;
				// Bonuses are kept until they are 1 behind.
				if (ahead > -1 && ahead < viewDistance) seen.Add(bonus.type + " lane " + bonus.line + " in " + ahead.ToString("0.0"));
			}
		}
		Console.WriteLine("ahead: " + (seen.Count == 0 ? "clear" : string.Join("; ", seen)) + "; edge in " + position.ForwardDistanceToBorder.ToString("0.0"));
	}

	/// <summary>
	/// Active and enabled, and not in a part whose animator was last told to hide it.
	/// </summary>
	static bool Shown(Behaviour behaviour)
	{
		// Same test as for usable controls, except that being covered by another screen does not
		// count.
		return behaviour.enabled && behaviour.gameObject.activeInHierarchy && !HiddenByAnimator(behaviour.transform);
	}

	static bool HiddenByAnimator(Transform t)
	{
		// Walks from the part up to the root; an animator in "Hide" on any ancestor hides the
		// part. Scene.Hidden starts animators in that state.
		for (; t != null; t = t.parent)
		{
			Animator animator = t.gameObject.GetComponent<Animator>();
			if (animator != null && animator.state == "Hide") return true;
		}
		return false;
	}
}
