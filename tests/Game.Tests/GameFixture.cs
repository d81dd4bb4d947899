using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game server stand-in in the test process, on a free loopback port, with the setting pointed at it.
public class GameFixture : IDisposable
{
	public readonly GameServer.Server Server = new GameServer.Server(0);

	public GameFixture()
	{
		Server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
	}

	/// <summary>Starts the game as the Player does, on a device whose preferences live in its own folder.</summary>
	public void Launch(string device)
	{
		Engine.Reset();
		LayerConnection.connectionAllRemove();
		ConnectionData.getInstance().setBaseDomain(string.Empty);
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, device);
		Player.Boot();
		Player.Frames(90);
	}

	public string TopScene()
	{
		GameObject scene = SceneManager.Instance.peek();
		return scene ? scene.name : null;
	}

	public void Dispose()
	{
		Server.Stop();
	}
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
