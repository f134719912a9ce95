using System.Collections;
using System.Linq;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;

// One short test for each job of shared/jobs.md, through the game's own scripts.
public class JobTests : GameTest
{
	[Fact]
	public void Job01_SplashScreenLoadsTheMainMenuAfterJustOverOneSecond()
	{
		Level.make("Splash").AddComponent<SplashScreen>();
		Engine.Run(0.95f);
		Assert.Empty(loads);
		Engine.Run(0.1f);
		Assert.Equal(new[] { "MainMenu" }, loads);
	}
}
