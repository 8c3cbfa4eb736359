using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void LoadMenuLoadsTheMainMenuAfterFourSeconds()
	{
		string loaded = null;
		Engine.LevelLoaded += name => loaded = name;
		Time.timeScale = 0;
		new LoadingScene().Start();

		Engine.Run(3.9f);
		Assert.Null(loaded);
		Engine.Run(0.2f);
		Assert.Equal("MainMenu", loaded);
	}
}
