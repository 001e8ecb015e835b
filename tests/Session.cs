using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as its host starts it: in this process, with the statics of the last scene cleared, or
// as a child process. Each session has its own data folder.
public sealed class Session : IDisposable {

	public readonly string DataFolder;

	public Session(string dataFolder = null) {
		DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "bounce-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		Engine.Reset();
		LocalDataManager.Instance = null;
		GameManager.Instance = null;
		MusicManager.Instance = null;
		AdManager.Instance = null;
		UIManager.Instance = null;
		Localizatron.Instance.SetLanguage("en");
		Output = Program.Start();
	}

	public string Output { get; private set; }

	public string Run(params string[] commands) {
		foreach (string command in commands) {
			Output = Program.Run(command);
			Assert.DoesNotContain("Exception", Output);
		}
		return Output;
	}

	// Runs the frames until the screen shows one of the texts.
	public string WaitFor(params string[] texts) {
		for (int frames = 0; Array.TrueForAll(texts, text => !Output.Contains(text)); frames += 5) {
			Assert.True(frames < 1500, "Never showed " + string.Join(" or ", texts) + ":\n" + Output);
			Run("wait 0.1");
		}
		return Output;
	}

	// Starts a game with the command, taps away the guide where it shows, and plays until a hit
	// ends it.
	public string PlayToResult(string command = "click BtnStartGame") {
		Run(command, "wait 1");
		if (Output.Contains("TextGuideTips: The character")) {
			Run("tap", "tap", "tap");
		}
		return WaitFor("[NewRecordUI]", "[GameOverUI]");
	}

	public Session Restart() {
		Program.Quit();
		return new Session(DataFolder);
	}

	public void Dispose() {
		Program.Quit();
		Directory.Delete(DataFolder, true);
	}

	// Runs the built program with its own data folder and language, feeding it the commands.
	public static string RunProgram(string dataFolder, string language, params string[] commands) {
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll")) {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		start.Environment["XDG_DATA_HOME"] = dataFolder;
		start.Environment["LANG"] = language;
		using (Process process = Process.Start(start)) {
			process.StandardInput.Write(string.Join("\n", commands) + "\n");
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.Equal(0, process.ExitCode);
			return output;
		}
	}
}
