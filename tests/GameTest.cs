using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine: no objects, no scenes, no saved data.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		Host.Output = null;
	}

	/// <summary>A new object in the scene being built, with the given components.</summary>
	protected static GameObject Make(string name, float x = 0, float y = 0, string tag = null)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>A tappable object: a BoxCollider2D of the given size.</summary>
	protected static GameObject Button(string name, float x, float y, float size = 80, string tag = "Button")
	{
		GameObject go = Make(name, x, y, tag);
		go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>The object tagged SaveData and the main camera, as every scene of the game has them.</summary>
	protected static SaveData SaveAndCamera()
	{
		SaveData save = Make("SaveData", tag: "SaveData").AddComponent<SaveData>();
		GameObject cam = Make("Main Camera", tag: "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraController>();
		return save;
	}
}
