// The start (Unity's part): creates main.Main, runs its create step once, then one update a
// frame, fed by commands typed on standard input, one a line (see README.md):
//   tap X Y, drag X1 Y1 X2 Y2, key NAME, text STRING, dialog yes|no (answers the next system
//   yes/no dialog), wait N, screen, pause, resume, quit.
// The game's clock (JSystem.CurrentTimeMillis) moves one frame at the target fps each frame.
using System;
using System.Collections.Generic;
using System.IO;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;

public static class Program
{
	private static readonly Dictionary<string, int> KEYS = new Dictionary<string, int>
	{
		{ "left", 1 << 16 }, { "up", 1 << 17 }, { "right", 1 << 18 }, { "down", 1 << 19 },
		{ "select", 1 << 20 }, { "soft1", 1 << 21 }, { "soft2", 1 << 22 },
		{ "pound", 1 << 11 }, // '#': the support screen from an error screen, the debug form in a park
	};

	private static main.Main app_;
	private static long clock_;
	private static readonly Queue<string> texts_ = new Queue<string>();
	private static readonly Queue<int> answers_ = new Queue<int>();
	private static StringWriter output_;

	public static int Main(string[] args)
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(Command(line));
			if (line.Trim().ToLowerInvariant() == "quit" || app_.IsTerminated())
			{
				return 0;
			}
		}
		app_.Quit();
		return 0;
	}

	// creates the game and runs its create step and first frame
	public static void Start()
	{
		clock_ = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		java.lang.JSystem.Clock = () => clock_;
		texts_.Clear();
		answers_.Clear();
		InputPanel.Answer = (title, text) => texts_.Count > 0 ? texts_.Dequeue() : null;
		// a system dialog has no window here: its text is printed, and its first button chosen
		// unless a typed dialog command answers it
		Dialog.Answer = d =>
		{
			(output_ ?? Console.Out).WriteLine("== dialog [" + d.Title + "] " + d.Text.Replace("\n", "\\n"));
			return (d.Type == 3 || d.Type == 4) ? (answers_.Count > 0 ? answers_.Dequeue() : 4) : 1;
		};
		app_ = new main.Main();
		app_.Start();
		Frame();
	}

	// runs one typed command; returns what it prints
	public static string Command(string line)
	{
		StringWriter output = new StringWriter();
		output_ = output;
		string[] w = line.Trim().Split(' ', 2);
		string arg = w.Length > 1 ? w[1] : string.Empty;
		int[] n = Numbers(arg);
		switch (w[0].ToLowerInvariant())
		{
			case "tap":
				Touch(true, n[0], n[1]);
				Touch(false, n[0], n[1]);
				break;
			case "drag":
				for (int i = 0; i <= 4; ++i)
				{
					Touch(true, n[0] + (n[2] - n[0]) * i / 4, n[1] + (n[3] - n[1]) * i / 4);
				}
				Touch(false, n[2], n[3]);
				break;
			case "key":
				int mask;
				if (KEYS.TryGetValue(arg.Trim().ToLowerInvariant(), out mask))
				{
					Canvas.GetInstance().PressKey(mask);
					Frame();
				}
				else
				{
					output.WriteLine("unknown key: " + arg);
				}
				break;
			case "text":
				texts_.Enqueue(arg);
				break;
			case "dialog":
				answers_.Enqueue(arg.Trim() == "no" ? 8 : 4);
				break;
			case "wait":
				for (int i = 0; i < n[0]; ++i)
				{
					Frame();
				}
				break;
			case "screen":
				Screen(output);
				break;
			case "pause":
				app_.Pause(true);
				break;
			case "resume":
				app_.Pause(false);
				break;
			case "quit":
				app_.Quit();
				break;
			case "":
				break;
			default:
				output.WriteLine("unknown command: " + line);
				break;
		}
		if (app_.IsTerminated())
		{
			output.WriteLine("the game has ended");
		}
		output_ = null;
		return output.ToString();
	}

	private static int[] Numbers(string arg)
	{
		List<int> ret = new List<int>();
		foreach (string s in arg.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			int v;
			ret.Add(int.TryParse(s, out v) ? v : 0);
		}
		while (ret.Count < 4)
		{
			ret.Add(0);
		}
		return ret.ToArray();
	}

	private static void Touch(bool down, int x, int y)
	{
		Canvas cvs = Canvas.GetInstance();
		cvs.TouchDown = down;
		cvs.TouchX = x;
		cvs.TouchY = y;
		Frame();
	}

	// one frame; the threads the game started (loading, connecting) end before the next
	private static void Frame()
	{
		if (app_.IsTerminated())
		{
			return;
		}
		app_.Update();
		java.lang.JThread.JoinAll(10000);
		FormManagerBase fm = app_.GetFormManager();
		int fps = fm != null && fm.GetTargetFps() > 0 ? fm.GetTargetFps() : 20;
		clock_ += 1000 / fps;
	}

	private static void Screen(TextWriter output)
	{
		FormManagerBase fm = app_.GetFormManager();
		output.WriteLine("== forms");
		for (int i = 0; fm != null && i < fm.GetFormsNum(); ++i)
		{
			FormBase f = fm.GetForm(i);
			form.SubForm sub = f as form.SubForm;
			output.WriteLine(f.GetType().Name + " id " + f.GetId() + (sub != null ? " type " + sub.type_ : string.Empty));
		}
		Canvas cvs = Canvas.GetInstance();
		output.WriteLine("== soft keys: [" + cvs.GetSoftLabelL() + "] [" + cvs.GetSoftLabelR() + "]");
		output.WriteLine("== strings");
		foreach (Graphics.DrawnString s in Graphics.Strings)
		{
			output.WriteLine(s.X + "," + s.Y + " " + s.Text.Replace("\n", "\\n"));
		}
		output.WriteLine("== touch areas");
		foreach (TouchComponent c in surface.GameView.GetInstance().GetTouches())
		{
			output.WriteLine("id " + c.id + " (" + c.x + "," + c.y + " " + c.w + "x" + c.h + ") value " + c.value);
		}
	}
}
