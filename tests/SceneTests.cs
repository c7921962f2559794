/*
 * Builds a scene holding the ad and boot objects, loads it and runs one frame, then expects only
 * TitleScene requested and Boot gone.
 */
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	[Fact]
	public void BootHandsOverToTheTitle()
	{
		Host.Scene("Boot", () =>
		{
			Make("iMobileAD").AddComponent<iMobileAD>();
			Make("Boot").AddComponent<LoadScene>();
		});
		Host.Load("Boot");
		Host.Frame();
		Assert.Equal(new[] { "TitleScene" }, Host.ScenesRequested);
		Assert.Null(GameObject.Find("Boot"));
	}
}
