using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashLoadsTheMenuAfterThreeAndAHalfSeconds ()
	{
		Play.Start (0);
		Play.Wait (3.4f);
		Assert.Equal (0, Application.loadedLevel);
		Play.Wait (0.2f);
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotNull (Play.Find ("mainmenu"));
	}
}
