// Test base: each test gets its own data folder and a fresh engine; the game starts as the host starts it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable {
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Debug.sink = s => { };
	}

	public void Dispose() {
		try {
			Directory.Delete(dataDir, true);
		} catch (IOException) {
		}
	}

	// Launch: scene 0 as the host boots it.
	protected void Boot() { Scenes.Start(dataDir); }

	protected static void Run(float seconds) { Engine.Run(seconds); }

	protected static string TextOf(string objectName) {
		Text t = UnityEngine.Object.FindObjectsOfType<Text>().FirstOrDefault(x => x.name == objectName);
		return t != null ? t.text : null;
	}

	protected static void NoScriptErrors() {
		Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors.Select(e => e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace)));
	}
}
