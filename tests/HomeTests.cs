using UnityEngine;
using Xunit;

public class HomeTests : Fixture
{
	[Fact]
	public void OpenSparkLoadsTheEffectMenu()
	{
		Start("0");
		Assert.Equal(new[] { "btn_nelphy_games", "btn_open_spark" }, Drawn());
		Device.Tap(0.5f, 0.4f);
		Assert.True(ZaltevikUIManager.instance.isSceneLoading);
		Device.Frame();
		Assert.Equal("Menu", EngineHost.loadedLevelName);
	}
}
