using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world, no saved progress and the example's scene builders.</summary>
public abstract class EngineTest {
	/// <summary>What the test's code wrote to the console.</summary>
	protected readonly StringWriter console = new StringWriter();

	protected EngineTest() {
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		Console.SetOut(console);
	}

	/// <summary>The operating room on the given level, loaded as the menu loads it, after its first frame.</summary>
	protected static GameManager Room(int level = 1) {
		PlayerPrefs.SetInt("levelCurrent", level);
		Application.LoadLevel(1);
		Host.Frame();
		Host.Frame();
		return Scenes.game;
	}

	protected static gMission Mission(int level = 1) => Scenes.missions.mission[level - 1].GetComponent<gMission>();
}
