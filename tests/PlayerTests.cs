/*
 * Drives the first-person controller with simulated axes and the E use button through the shared
 * test host. The first test checks walking, sprinting, turning and looking, and that a paused
 * controller ignores all of them. The other two check that money is collected only when a tagged
 * object on the right layer lies within reach of the use raycast.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
	[Fact]
	public void WalksSprintsTurnsAndLooksButNotWhilePaused()
	{
		var c = Player();
		Host.SetAxis("Vertical", 1);
		Host.Run(1);
		float walked = c.transform.position.z;
		// At a walking speed near 2 units per second, one second covers about 2 units along z.
		Assert.InRange(walked, 1.9f, 2.1f);
		Host.SetAxis("Sprint", 1);
		Host.Run(1);
		Assert.True(c.transform.position.z - walked > 4f, "sprint builds up to 6 units a second");
		Host.SetAxis("Mouse X", 1);
		Host.SetAxis("Mouse Y", 1);
		Host.Frame();
		// One frame of mouse input at 1 turns the body 2 degrees in yaw and tilts the camera up by
		// 2 degrees, shown as 358.
		Assert.Equal(2f, c.transform.eulerAngles.y, 2);
		Assert.Equal(358f, c._cam.localEulerAngles.x, 2);
		c.isPaused = true;
		Host.Frame();
		Vector3 at = c.transform.position;
		Host.Run(0.5f);
		Assert.Equal(at, c.transform.position);
		Assert.Equal(2f, c.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void PicksUpMoneyThroughTheUseRaycast()
	{
		Add<Bank>();
		Player();
		var coin = Usable(1.5f, "coin");
		coin.AddComponent<GetMoney>();
		// This second coin sits off the centre line and further away, so the next press of E
		// collects nothing.
		var far = Usable(1.9f, "far");
		far.transform.position = new Vector3(0.5f, 1.6f, 1.9f);
		far.AddComponent<GetMoney>();
		Click("E");
		Assert.False(coin.activeSelf);
		Assert.Equal(100, Bank.Instance.GetCurrentMoney());
		Click("E");
		Assert.Equal(100, Bank.Instance.GetCurrentMoney());
	}

	[Theory]
	[InlineData(2.0f, 8, "mAction")]
	[InlineData(1.0f, 0, "mAction")]
	[InlineData(1.0f, 8, "Untagged")]
	public void MoneyOutOfReachOffTheLayerOrUntaggedStays(float distance, int layer, string tag)
	{
		Add<Bank>();
		Player();
		var coin = Usable(distance, "coin");
		coin.layer = layer;
		coin.tag = tag;
		coin.AddComponent<GetMoney>();
		Click("E");
		Assert.True(coin.activeSelf);
		Assert.Equal(0, Bank.Instance.GetCurrentMoney());
	}
}
