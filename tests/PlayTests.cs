using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void PlaySceneStarts()
	{
		PlayScene p = PlayScene.Start(s => s.ItemStatus[3] = 1, (no, room) => PlayScene.RoomItem<Action>(room, 10, "Box", 0, 0));
		Assert.Empty(Host.Errors);
		Assert.Equal(new[] { "Room0" }, Host.ScenesRequested);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Room"));
		Assert.Equal(12, GameObject.FindGameObjectsWithTag("QuestBox").Length);
		Assert.Single(GameObject.FindGameObjectsWithTag("ItemBox"));
		Assert.True(p.BigMemo.activeSelf);
	}
}
