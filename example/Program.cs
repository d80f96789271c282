// The engine's part of starting the game: builds the flat's opening scene from the game's own
// classes, as the scene would, and runs frames with scripted input (walk forward, look at the
// coin, press E). Runs from this folder, which holds Images/ and Music/.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static void Main()
	{
		new GameObject("Settings").AddComponent<Settings>();
		new GameObject("Bank").AddComponent<Bank>();
		new GameObject("LogicManager").AddComponent<LogicManager>();
		new GameObject("PCSpeaker").AddComponent<AudioSource>().gameObject.AddComponent<PCAudioSource>();

		var player = new GameObject("Player");
		player.SetActive(false);
		player.AddComponent<Rigidbody>();
		player.AddComponent<Animator>();
		var camera = new GameObject("PlayerCamera");
		camera.AddComponent<Camera>();
		camera.transform.SetParent(player.transform);
		camera.transform.localPosition = new Vector3(0, 1.6f, 0);
		var feet = new GameObject("GroundPosition");
		feet.transform.SetParent(player.transform);
		var crosshair = new GameObject("Crosshair");
		crosshair.AddComponent<Image>();
		var controller = player.AddComponent<Controller>();
		controller._cam = camera.transform;
		controller.GroundPosition = feet.transform;
		controller.GroundCheckRadius = 0.2f;
		controller.Crosshair = crosshair;
		controller.actionLayer = 1 << 8;
		player.AddComponent<AnimationController>().controller = controller;
		player.SetActive(true);

		var coin = new GameObject("Coin") { tag = "mAction", layer = 8 };
		coin.transform.position = new Vector3(1f, 1.6f, 2.5f);
		coin.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		coin.AddComponent<GetMoney>();

		Host.SetAxis("Vertical", 1);
		Host.Run(0.75f);
		Host.SetAxis("Vertical", 0);
		Host.Frame();
		Console.WriteLine("Walked forward to " + player.transform.position);

		Host.SetAxis("Mouse X", 0.75f);
		Host.Run(0.5f);
		Host.SetAxis("Mouse X", 0);
		Console.WriteLine("Turned to " + player.transform.eulerAngles.y.ToString("0") + " degrees, looking at the coin");

		Host.Press("E");
		Host.Frame();
		Host.Release("E");
		Host.Frame();
		Console.WriteLine("Pressed E: the coin is " + (coin.activeSelf ? "still there" : "picked up") + ", Bank holds " + Bank.Instance.GetCurrentMoney());
	}
}
