using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh world and a temporary data folder, and feeds input the way the Player does.
/// A script exception anywhere fails the test.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly string data = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
	protected readonly Session session;

	protected GameTest() {
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		session = new Session(data);
	}

	protected void Do(params string[] _commands) {
		foreach (string c in _commands) {
			session.Run(c);
		}
	}

	protected static bool Logged(string _text) {
		return Host.log.Exists(l => l.Contains(_text));
	}

	/// <summary>
	/// The game scene after a granted launch, with a new game started from the first slot and its tutorial done.
	/// </summary>
	protected void StartNewGame(bool _finishTutorial = true) {
		session.Load(1);
		Do("tap PlayButton", "tap Slot1");
		while (_finishTutorial && Game.GetTutorial().IsActive()) {
			Do("tap ContinueButton");
		}
	}

	public void Dispose() {
		int exceptions = Host.exceptions;
		if (Directory.Exists(data)) {
			Directory.Delete(data, true);
		}
		Assert.Equal(0, exceptions);
	}
}
