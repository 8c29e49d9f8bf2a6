using UnityEngine;
using Xunit;

public class LaunchTests : Host {

	[Fact]
	public void MainSceneLoaderOpensTheMenu() {
		new GameObject("loader").AddComponent<mainSceneLoader>();
		Engine.Frame(0.02f);
		Assert.Equal("menu", Application.loadedLevelName);
	}
}
