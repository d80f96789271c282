using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts afresh in the engine stand-in and builds its scene as the scene would.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest() { Host.Reset(); }

	public void Dispose() { Host.Reset(); }

	/// <summary>An object with components; inactive when their Awake/OnEnable need fields set first.</summary>
	protected static GameObject Make(string name = "obj", bool active = true, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.SetActive(active);
		return go;
	}

	protected static T Add<T>(bool active = true) where T : Component
	{
		return Make(typeof(T).Name, active).AddComponent<T>();
	}

	/// <summary>Runs in a fresh folder holding Images/ and Music/, as the game expects.</summary>
	protected static string Folder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "flat-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "Images"));
		Directory.CreateDirectory(Path.Combine(dir, "Music"));
		Directory.SetCurrentDirectory(dir);
		return dir;
	}

	protected static AudioClip Clip(float seconds, string name = "clip")
	{
		return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
	}

	protected static void Click(string button)
	{
		Host.Press(button);
		Host.Frame();
		Host.Release(button);
		Host.Frame();
	}

	/// <summary>The player as the flat's scene holds it: body, camera at head height, crosshair.</summary>
	protected static Controller Player()
	{
		Add<Settings>();
		var player = Make("Player", false, "Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>().size = new Vector3(0.5f, 2, 0.5f);
		var cam = Make("PlayerCamera");
		cam.AddComponent<Camera>();
		cam.transform.SetParent(player.transform);
		cam.transform.localPosition = new Vector3(0, 1.6f, 0);
		var c = player.AddComponent<Controller>();
		c._cam = cam.transform;
		c.GroundPosition = player.transform;
		c.Crosshair = Make("Crosshair");
		c.Crosshair.AddComponent<Image>();
		c.Crosshair_1 = Sprite.Create(null, new Rect(), new Vector2());
		c.Crosshair_2 = Sprite.Create(null, new Rect(), new Vector2());
		c.actionLayer = 1 << 8;
		player.SetActive(true);
		return c;
	}

	/// <summary>A usable object on the action layer, tagged mAction, straight ahead of the player.</summary>
	protected static GameObject Usable(float distance = 1f, string name = "item")
	{
		var go = Make(name, true, "mAction");
		go.layer = 8;
		go.transform.position = new Vector3(0, 1.6f, distance);
		go.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		return go;
	}
}
