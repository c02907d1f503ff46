using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the example, as a player does, in a folder of its own, so its
// PlayerPrefs stay apart from the user's and from the other tests'.
public class Play
{
	static readonly string Example = Path.Combine(AppContext.BaseDirectory, "Example.dll");
	public readonly string folder = Directory.CreateTempSubdirectory("truck-pull-").FullName;

	// Runs one start of the game; each step's output comes back on its own.
	public string[] Run(params string[] steps)
	{
		return RunWithProxy("http://127.0.0.1:9", steps);
	}

	// The analytics request goes through the proxy; port 9 on this machine refuses it.
	public string[] RunWithProxy(string proxy, params string[] steps)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Example + "\"") { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
		start.Environment["http_proxy"] = proxy;
		using (Process game = Process.Start(start))
		{
			game.StandardInput.Write(string.Join("\nstep\n", steps) + "\n");
			game.StandardInput.Close();
			string output = game.StandardOutput.ReadToEnd();
			game.WaitForExit();
			Assert.DoesNotContain("Exception", output);
			return output.Split("Error: unknown command 'step'\n");
		}
	}

	// Sets a saved value before the next start, as an earlier run would have saved it.
	public void Save(string key, string kind, object value)
	{
		File.AppendAllText(Path.Combine(folder, "playerprefs.txt"), key + "\t" + kind + "\t" + value + "\n");
	}

	public string Saved(string key)
	{
		return File.ReadAllLines(Path.Combine(folder, "playerprefs.txt")).Select(line => line.Split('\t')).Last(parts => parts[0] == key)[2];
	}

	// What "show" printed last for that object: a label's text or a sprite's name.
	public static string Shown(string output, string name)
	{
		string line = output.Split('\n').LastOrDefault(l => l.StartsWith(name + ": ") || l.StartsWith(name + " ["));
		return line == null ? null : line.StartsWith(name + ": ") ? line.Substring(name.Length + 2) : line.Substring(name.Length + 2).TrimEnd(']');
	}

	public const string BuyFirstTruck = "click Shop Button\nclick Trucks\nwait 0.5\nclick Shop Action\nclick Back Button\nwait 0.5\nclick Back Button\n";
	public const string EnterQuickPull = BuyFirstTruck + "click Pull Button\nclick Pull Action\nwait 5\n";
}
