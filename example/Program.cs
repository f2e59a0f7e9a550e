/*
 * Reads commands from standard input, one a line, and turns each into simulated presses, drags,
 * touches, keys or waits, advancing the engine in frames of 1/60 s. Main loads scene 0 and runs
 * one frame before reading, so the menu exists when the first command arrives. Run picks a branch
 * by the first word and the word count. Input commands then get one frame, and tap and key get a
 * second.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The host's part: loads the menu, runs frames of 1/60 s and feeds them one typed command a line.
public static class Program
{
	const float Step = 1 / 60f;
	const string Help = "commands: tap NAME | press NAME | release NAME | drag NAME TARGET | touch FINGER PHASE X Y | key KEY | mouse DX DY | cursor hide|show | wait SECONDS | show [NAME]";

	public static void Main()
	{
		Scenes.Register();
		Engine.Load(0);
		Engine.Frame(Step);
		string line;
		// Engine.quit is tested before reading, so no line is read after a command has quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		if (!Engine.quit)
			Application.Quit();
	}

	// A slot's name stands for its item when it holds one, as the item lies on top of it; a drop
	// lands on the slot itself.
	static GameObject Target(string name, bool top = true)
	{
		GameObject g = GameObject.Find(name);
		if (g == null)
			Console.WriteLine("no active object " + name);
		else if (top && g.GetComponent<InventorySlot>() != null && g.transform.childCount > 0)
			g = g.transform.GetChild(0).gameObject;
		return g;
	}

	/// <summary>
	/// Parsing with InvariantCulture makes "0.5" read the same under any locale.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	public static void Run(string[] c)
	{
		GameObject a = null, b = null;
		// If the lookup fails, no later branch matches. Tap and press are in the word list below,
		// so their frames still run, with no input sent.
		if (c.Length == 2 && (c[0] == "tap" || c[0] == "press") && (a = Target(c[1])) != null)
			UICamera.Press(a);
		else if (c.Length == 2 && c[0] == "release" && Target(c[1]) != null)
			UICamera.Release();
		else if (c.Length == 3 && c[0] == "drag" && (a = Target(c[1])) != null && (b = Target(c[2], false)) != null)
			UICamera.Drag(a, b);
		else if (c.Length == 5 && c[0] == "touch" && Enum.TryParse(c[2], out TouchPhase phase))
			Engine.Touch(int.Parse(c[1]), phase, Number(c[3]), Number(c[4]));
		else if (c.Length == 2 && c[0] == "key")
			Engine.Key(c[1]);
		else if (c.Length == 3 && c[0] == "mouse")
			Engine.Mouse(Number(c[1]), Number(c[2]));
		else if (c.Length == 2 && c[0] == "cursor" && (c[1] == "hide" || c[1] == "show"))
			Screen.showCursor = c[1] == "show";
		else if (c.Length == 2 && c[0] == "wait")
		{
			// The limit is parsed again on each pass: "wait 1" runs about 60 frames, and a zero or
			// negative wait runs none.
			for (float t = 0; t < Number(c[1]) && !Engine.quit; t += Step)
				Engine.Frame(Step);
			return;
		}
		else if (c.Length <= 2 && c.Length > 0 && c[0] == "show")
		{
			foreach (GameObject g in c.Length == 2 ? new[] { GameObject.Find(c[1]) }.Where(g => g != null) : UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject))
				Show(g.transform, "");
			return;
		}
		else if (c.Length == 0 || !new[] { "tap", "press", "release", "drag", "touch", "key", "mouse" }.Contains(c[0]))
		{
			Console.WriteLine(Help);
			return;
		}
		// After this frame, a tap that found its object is released. Every tap and key then gets a
		// second frame.
		Engine.Frame(Step);
		if (c[0] == "tap" && a != null)
			UICamera.Release();
		if (c[0] == "tap" || c[0] == "key")
			Engine.Frame(Step);
	}

	/// <summary>
	/// Recurses only into active children, two spaces deeper a level. Positions are world ones, to
	/// two decimals.
	/// </summary>
	static void Show(Transform t, string indent)
	{
		var label = t.GetComponent<UILabel>();
		var text = t.GetComponent<TextMesh>();
		var item = t.GetComponent<InventoryItem>();
		Vector3 p = t.position;
		Console.WriteLine(indent + t.name + (label != null ? " \"" + label.text + "\"" : "") + (text != null ? " \"" + text.text + "\"" : "")
			+ (item != null ? " [" + item.itemName + " x" + item.stackCount + "]" : "") + string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeInHierarchy)
				Show(t.GetChild(i), indent + "  ");
	}
}
