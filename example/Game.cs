// The host's part, which Unity and the player do in the real game: it registers and loads the two
// scenes, runs the frames, and turns typed commands into the player's clicks and steering.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Game
{
	public const float FrameTime = 1f / 30;
	/// <summary>The current scene's buttons by command: the button's object and its OnClick.</summary>
	static readonly Dictionary<string, (GameObject button, Action click)> clicks = new Dictionary<string, (GameObject, Action)>();

	/// <summary>Loads scene 0, runs one frame, then loads scene 1 and runs its first frame.</summary>
	public static void Start()
	{
		SceneManager.builders[0] = MenuScene;
		SceneManager.builders[1] = RoundScene;
		SceneManager.LoadScene(0);
		Engine.Frame(FrameTime);
		SceneManager.LoadScene(1);
		Engine.Frame(FrameTime);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
			Engine.Frame(FrameTime);
	}

	/// <summary>Carries out one typed command and returns the screen, or what it showed.</summary>
	public static string Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "wait":
				Wait(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "aim":
				GameObject target = GameObject.Find(arg), player = GameObject.Find("Player");
				if (target == null || player == null)
					return "nothing to aim at named " + arg;
				player.transform.LookAt(target.transform);
				Engine.Frame(FrameTime);
				break;
			case "show":
				return Show(Engine.FindAny(arg));
			default:
				if (!clicks.TryGetValue(words[0], out var button))
					return "commands: wait S, aim NAME, show NAME, " + string.Join(", ", clicks.Keys);
				if (!button.button.activeInHierarchy || !button.button.GetComponent<Button>().interactable)
					return words[0] + ": the button is not there to click\n" + Screen();
				try { button.click(); }
				catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + words[0] + " button)"); }
				Engine.Frame(FrameTime);
				break;
		}
		return Screen();
	}

	public static string Screen()
	{
		string buttons = "buttons: " + string.Join(", ", clicks.Where(c => c.Value.button.activeInHierarchy)
			.Select(c => c.Key + (c.Value.button.GetComponent<Button>().interactable ? "" : " (disabled)")));
		if (clicks.ContainsKey("play"))
			return "[main menu] " + buttons;
		string panels = string.Join(", ", new[] { inputPanel, gameOverPanel, videoPanel }.Where(p => p.activeInHierarchy).Select(p => p.name));
		string end = GameOver.isLevelFinish ? "level finished" : GameOver.isGameOver ? "game over: " + GameOver.strReason4GameOver : "playing";
		return $"[level {levelText.text.Trim()}] score {scoreText.text} | bullets {bulletText.text} | health {healthBar.value:0}/{healthBar.maxValue:0}"
			+ $" | time {timeBar.value:0}/{timeBar.maxValue:0} | {end}\n  panels: {panels}; {buttons}\n  drawn: "
			+ string.Join(", ", GUI.drawn.Select(d => d.texture.name + " " + d.rect));
	}

	static string Show(GameObject g)
	{
		if (g == null)
			return "no such object";
		string text = $"{g.name}: active {g.activeSelf} (in hierarchy {g.activeInHierarchy}), position {g.transform.position}, layer {g.layer}, tag {g.tag}\n  components: "
			+ string.Join(", ", g.GetComponents<Component>().Select(c => c.GetType().Name + (c is Behaviour b && !b.enabled ? " (off)" : "")))
			+ "\n  children:";
		for (int i = 0; i < g.transform.childCount; i++)
			text += " " + g.transform.GetChild(i).gameObject.name;
		return text;
	}
}
