/*
 * Drives the flat's interactive scripts one scenario per test. Each test builds its objects with
 * the GameTest helpers, usually inactive so that public fields are wired before the component
 * wakes. It then sends "Action" or other messages, advances time with Host.Frame or Host.Run, and
 * checks transforms, PlayerPrefs keys, animator triggers, audio one-shots and log lines. Several
 * tests build a second copy with the same save key to show that saved state is read back on start.
 * The dice tests pick a random seed by searching for one whose rolls match a wanted sequence.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlatTests : GameTest
{
	/// <summary>
	/// Returns n new active objects named o0, o1 and so on; an n of zero gives an empty array.
	/// </summary>
	static GameObject[] Objects(int n) { return Enumerable.Range(0, n).Select(i => Make("o" + i)).ToArray(); }

	[Fact]
	public void CrosshairChangesOnUsableAndUseSendsAction()
	{
		var c = Player();
		var image = c.Crosshair.GetComponent<Image>();
		// The note sits 1.2 units ahead at camera height on the action layer, so one frame of
		// aiming is expected to switch the crosshair to the second sprite.
		var note = Usable(1.2f, "note");
		var d = note.AddComponent<DialoguesTrigger>();
		d._gameObject = Make("text", false);
		d._collider = note.GetComponent<BoxCollider>();
		d._saveKey = "note";
		Host.Frame();
		Assert.Same(c.Crosshair_2, image.sprite);
		// Clicking Fire1 shows the dialogue text, and on the next frame the crosshair is back to
		// the first sprite.
		Click("Fire1");
		Assert.True(d._gameObject.activeSelf);
		Host.Frame();
		Assert.Same(c.Crosshair_1, image.sprite);
		// This object has no component that handles Action, so pressing E must leave the
		// SendMessage no-receiver error in the log.
		var plain = Usable(1f, "plain");
		Click("E");
		Assert.Contains("Error: SendMessage Action has no receiver!", Host.Log);
	}

	[Fact]
	public void SavesAndRestoresPositionAndZLWipes()
	{
		var c = Player();
		c.transform.position = new Vector3(3, 0, -2);
		// The position is saved, then the player is destroyed so that a fresh one has to load it
		// on its first frame.
		c.Save();
		Object.Destroy(c.gameObject);
		var again = Player();
		Host.Frame();
		Assert.Equal(new Vector3(3, 0, -2), again.transform.position);
		// Z and L pressed together wipe the saved position; only the X key is checked.
		Host.PressKey(KeyCode.Z);
		Host.PressKey(KeyCode.L);
		Host.Frame();
		Assert.False(PlayerPrefs.HasKey("ControllerPosX"));
	}

	[Fact]
	public void BodyAnimationFollowsMovementAndEasesWhilePaused()
	{
		var c = Player();
		var animator = c.gameObject.AddComponent<Animator>();
		// Deactivated so that the AnimationController gets its controller before it wakes.
		c.gameObject.SetActive(false);
		c.gameObject.AddComponent<AnimationController>().controller = c;
		c.gameObject.SetActive(true);
		Host.SetAxis("Vertical", 1);
		Host.SetAxis("Horizontal", -1);
		// After 0.1 s of full input, moveY and moveX are expected to match the axes exactly (1 and
		// -1).
		Host.Run(0.1f);
		Assert.Equal(1f, animator.GetFloat("moveY"));
		Assert.Equal(-1f, animator.GetFloat("moveX"));
		// While paused the values ease toward zero: one frame leaves moveY between 0.8 and 0.9,
		// and one second leaves it under 0.01.
		c.isPaused = true;
		Host.Frame();
		Assert.InRange(animator.GetFloat("moveY"), 0.8f, 0.9f);
		Host.Run(1);
		Assert.InRange(animator.GetFloat("moveY"), 0f, 0.01f);
	}

	[Fact]
	public void CameraFollowsTheHead()
	{
		var head = Make("head");
		// Created inactive so that HeadPosition is set before the script wakes.
		var cam = Add<CameraScript>(false);
		cam.HeadPosition = head.transform;
		cam.gameObject.SetActive(true);
		head.transform.position = new Vector3(0, 2, 0);
		// One 1/130 s frame moves the camera about halfway across the 2-unit gap (y near 1), and
		// the next default frame must reach the head exactly.
		Host.Frame(1f / 130);
		Assert.InRange(cam.transform.position.y, 0.9f, 1.1f);
		Host.Frame();
		Assert.Equal(head.transform.position, cam.transform.position);
	}

	[Fact]
	public void ListenerFollowsTheActiveCameraAndGlidesToThePc()
	{
		var listener = Add<AudioController>();
		listener.mainCamera = Make("cam").transform;
		listener.mainCamera.position = new Vector3(0, 2, 0);
		listener.pcCamera = Make("pc").transform;
		listener.pcCamera.position = new Vector3(10, 0, 0);
		// While the main camera is active, the listener sits exactly on it.
		Host.Frame();
		Assert.Equal(new Vector3(0, 2, 0), listener.transform.position);
		// With the main camera off, the listener glides toward the PC camera at x 10: 0.05 s
		// covers 3 units, which is 30 percent of the gap.
		listener.mainCamera.gameObject.SetActive(false);
		Host.Frame(0.05f);
		Assert.Equal(3f, listener.transform.position.x, 3);
	}

	[Fact]
	public void SpinningCameraAndClockHand()
	{
		var spin = Add<CamScript>();
		// Without input the spin is 1 degree after one second; after Space, half a second adds 45
		// degrees, for 46 in all.
		Host.Frame(1);
		Assert.Equal(1f, spin.transform.eulerAngles.y, 2);
		Host.PressKey(KeyCode.Space);
		Host.Frame(0.5f);
		Assert.Equal(46f, spin.transform.eulerAngles.y, 2);
		var clock = Add<ClockTime>();
		// A speed of 30 over half a second gives 15 degrees about x.
		clock.speed = 30;
		Host.Frame(0.5f);
		Assert.Equal(15f, clock.transform.eulerAngles.x, 2);
	}

	[Fact]
	public void RainSoundFollowsHeight()
	{
		var rain = Add<RainSoundFollow>();
		rain.target = Make("player").transform;
		rain.target.position = new Vector3(0, 2, 0);
		rain.transform.position = new Vector3(5, 0, 5);
		// Only height is copied: the rain stays at x 5, z 5 and takes the target's y of 2.
		Host.Frame(0.02f);
		Assert.Equal(new Vector3(5, 2, 5), rain.transform.position);
	}

	[Fact]
	public void ShakesAfterTheDelayThenRestores()
	{
		var shaker = Add<CamShaker>(false);
		// With a 0.5 s delay the position is untouched at 0.45 s, shaking within 0.05 of the rest
		// point at 0.55 s, and back exactly at (1,1,1) by 0.85 s.
		shaker._delay = 0.5f;
		shaker.transform.localPosition = new Vector3(1, 1, 1);
		shaker.gameObject.SetActive(true);
		Host.Run(0.45f);
		Assert.Equal(new Vector3(1, 1, 1), shaker.transform.localPosition);
		Host.Run(0.1f);
		Assert.True((shaker.transform.localPosition - new Vector3(1, 1, 1)).magnitude <= 0.05f);
		Host.Run(0.3f);
		Assert.Equal(new Vector3(1, 1, 1), shaker.transform.localPosition);

		var shake = Add<cameraShake>();
		shake.transform.localPosition = new Vector3(0, 0, 2);
		// StartCoroutine runs the coroutine up to its first yield at once, so an x/y offset shows
		// before any frame while z stays at 2; after 0.3 s the start position is back.
		shake.StartCoroutine(shake.Shake(0.2f, 0.1f));
		Assert.Equal(2f, shake.transform.localPosition.z);
		Assert.NotEqual(Vector3.zero, new Vector3(shake.transform.localPosition.x, shake.transform.localPosition.y, 0));
		Host.Run(0.3f);
		Assert.Equal(new Vector3(0, 0, 2), shake.transform.localPosition);
	}

	[Fact]
	public void DrinkingMakesDrunkAndPutsTheEmptyBottleInTheHand()
	{
		var c = Player();
		var ripple = Add<RippleScript>();
		// The ripple material has no shader; only its float properties are read back.
		ripple.RippleMaterial = new Material((Shader)null);
		var bar = Make("bar", false);
		bar.AddComponent<AudioSource>();
		var d = bar.AddComponent<Drinking>();
		d.beers = Objects(2);
		d.boxCollider = bar.AddComponent<BoxCollider>();
		d.ripple = ripple;
		d.animator = bar.AddComponent<Animator>();
		d.controller = c;
		d.localBeer = Make("localBeer", false);
		d.BeerObjects = new[] { Make("empty", false) };
		d.PLAYER_HAND = Make("hand").transform;
		d.PLAYER_HAND.position = new Vector3(0, 1, 0.3f);
		d.clip = Clip(1);
		// Activated only after every field is wired.
		bar.SetActive(true);
		Host.Frame();
		// Two Actions in the same instant must count once: one Drink trigger, the player frozen,
		// and the first of the two beers hidden.
		bar.SendMessage("Action");
		bar.SendMessage("Action");
		Assert.Equal(1, d.animator.GetTrigger("Drink"));
		Assert.False(c.Moveble);
		Assert.False(d.beers[0].activeSelf);
		Assert.True(d.beers[1].activeSelf);
		// After 4.5 s the player can move again, the empty bottle appears at the hand position,
		// and exactly one sound has played.
		Host.Run(4.5f);
		Assert.True(c.Moveble);
		Assert.True(d.BeerObjects[0].activeSelf);
		Assert.Equal(d.PLAYER_HAND.position, d.BeerObjects[0].transform.position);
		Assert.Single(bar.GetComponent<AudioSource>().OneShots);
		// Drinking the second beer sets the ripple _Amount to 6 after a frame; 4.5 s later, with
		// both beers gone, the bar's collider is off.
		bar.SendMessage("Action");
		Host.Frame();
		Assert.Equal(6f, ripple.RippleMaterial.GetFloat("_Amount"));
		Host.Run(4.5f);
		Assert.False(d.boxCollider.enabled);
	}

	[Fact]
	public void EatingHidesFoodAddsFullnessAndIsSaved()
	{
		// Eating adds to LogicManager.Instance.Hungry, so the manager is created first.
		Add<LogicManager>();
		var table = Make("table");
		var e = table.AddComponent<Eating>();
		e.Foods = Objects(2);
		e.HUNGER_COUNT = 20;
		e.aSource = table.AddComponent<AudioSource>();
		e.boxCollider = table.AddComponent<BoxCollider>();
		e.SaveKey = "food";
		Host.Frame();
		// A double Action in one instant eats once: hunger is 20, the first food is hidden, and a
		// count of 1 is saved under "food".
		table.SendMessage("Action");
		table.SendMessage("Action");
		Assert.Equal(20, LogicManager.Instance.Hungry);
		Assert.False(e.Foods[0].activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("food"));
		// After a 1.1 s wait the next Action eats the last food: hunger reaches 40 and the
		// collider is disabled.
		Host.Run(1.1f);
		table.SendMessage("Action");
		Host.Run(1.1f);
		Assert.Equal(40, LogicManager.Instance.Hungry);
		Assert.False(e.boxCollider.enabled);

		// A new table with three foods reads the same key: the saved count of 2 hides foods 0 and
		// 1, leaves food 2 shown, and the collider stays enabled.
		var next = Make("table2", false);
		var again = next.AddComponent<Eating>();
		again.Foods = Objects(3);
		again.boxCollider = next.AddComponent<BoxCollider>();
		again.SaveKey = "food";
		next.SetActive(true);
		Host.Frame();
		Assert.False(again.Foods[1].activeSelf);
		Assert.True(again.Foods[2].activeSelf);
		Assert.True(again.boxCollider.enabled);
	}

	/// <summary>
	/// Builds a toilet inactive, wires its parts, then activates it and runs one frame; the flush
	/// clip lasts 2 s and the pee clip 5 s.
	/// </summary>
	FlushToilet Toilet(Controller c)
	{
		var go = Make("toilet", false);
		var audio = go.AddComponent<AudioSource>();
		var t = go.AddComponent<FlushToilet>();
		t.particle = go.AddComponent<ParticleSystem>();
		t.pissParticle = Make("piss").AddComponent<ParticleSystem>();
		t.mesh = go.AddComponent<MeshRenderer>();
		t.pissCollider = go.AddComponent<BoxCollider>();
		t.controller = c;
		t.animator = go.AddComponent<Animator>();
		t.Censored = Make("censored", false);
		t.sound = Clip(2);
		t.pissSound = Clip(5);
		go.SetActive(true);
		Host.Frame();
		return t;
	}

	[Fact]
	public void FlushAndPeeWithDirtyColoursAndCooldown()
	{
		var c = Player();
		var t = Toilet(c);
		// A double Action starts one flush with one sound, and by 3.1 s, past the 2 s clip, the
		// particles have stopped.
		t.SendMessage("Action");
		t.SendMessage("Action");
		Assert.True(t.particle.isPlaying);
		Assert.Single(t.GetComponent<AudioSource>().OneShots);
		Host.Run(3.1f);
		Assert.False(t.particle.isPlaying);

		// StartPissing disables the pee collider, freezes the player and shows the censor object.
		// After 4.2 s the water is expected yellow and the pitch 1.35; 6 s later the player can
		// move and the stream has stopped.
		t.SendMessage("StartPissing", 0);
		Assert.False(t.pissCollider.enabled);
		Assert.False(c.Moveble);
		Assert.True(t.Censored.activeSelf);
		Host.Run(4.2f);
		Assert.Equal((Color)new Color32(255, 230, 0, 110), t.mesh.material.color);
		Assert.Equal(1.35f, t.GetComponent<AudioSource>().pitch);
		Host.Run(6);
		Assert.True(c.Moveble);
		Assert.False(t.pissParticle.isPlaying);

		// Flushing resets the pitch to 1, and after 1.6 s the water is blue again, but the pee
		// collider stays off until the long run that follows.
		t.SendMessage("Action");
		Assert.Equal(1f, t.GetComponent<AudioSource>().pitch);
		Host.Run(1.6f);
		Assert.Equal((Color)new Color32(0, 175, 255, 90), t.mesh.material.color);
		Assert.False(t.pissCollider.enabled);
		Host.Run(900, 1);
		Assert.True(t.pissCollider.enabled);
	}

	/// <summary>
	/// Builds a gate tagged mAction with frozen rotation and a 0 to 90 degree hinge, OpenSpeed 60
	/// and CloseSpeed 90; its save keys start with the given name.
	/// </summary>
	GateScript Gate(string save)
	{
		var go = Make("gate", false);
		go.tag = "mAction";
		var rb = go.AddComponent<Rigidbody>();
		rb.freezeRotation = true;
		var hinge = go.AddComponent<HingeJoint>();
		hinge.useLimits = true;
		hinge.limits = new JointLimits { min = 0, max = 90 };
		go.AddComponent<Animator>();
		go.AddComponent<AudioSource>();
		var g = go.AddComponent<GateScript>();
		g.OpenSpeed = 60;
		g.CloseSpeed = 90;
		g.SAVENAME = save;
		go.SetActive(true);
		Host.Frame();
		return g;
	}

	[Fact]
	public void GateOpensByMotorSavesLocksAtRestAndBreaks()
	{
		var g = Gate("gate");
		var rb = g.GetComponent<Rigidbody>();
		// A double Action fires the Open trigger once. The Door message then unfreezes rotation so
		// the motor turns the gate: at 60 per second for 1 s it ends at 60 degrees, saved as
		// "gateisOpen" = "true".
		g.SendMessage("Action");
		g.SendMessage("Action");
		Assert.Equal(1, g.GetComponent<Animator>().GetTrigger("Open"));
		g.SendMessage("Door");
		Assert.False(rb.freezeRotation);
		Host.Run(1);
		Assert.Equal(60f, g.transform.eulerAngles.y, 1);
		Assert.Equal("true", PlayerPrefs.GetString("gateisOpen"));

		// The gate closes for 0.35 s, then a second gate is built with the same name. It starts
		// within 2 degrees below the saved "gaterotY" and keeps closing with a target velocity of
		// -90, minus CloseSpeed. After 1.5 s it is back at 0 and frozen.
		g.SendMessage("Action");
		g.SendMessage("Door");
		Host.Run(0.35f);
		var restored = Gate("gate");
		Assert.InRange(restored.transform.eulerAngles.y, PlayerPrefs.GetFloat("gaterotY") - 2, PlayerPrefs.GetFloat("gaterotY"));
		Assert.Equal(-90f, restored.GetComponent<HingeJoint>().motor.targetVelocity);
		Host.Run(1.5f);
		Assert.True(restored.GetComponent<Rigidbody>().freezeRotation);
		Assert.Equal(0f, restored.transform.localRotation.eulerAngles.y, 1);
		// The first gate, running alongside, is also shut and frozen, and opening it again stores
		// "true".
		Object.Destroy(restored.gameObject);
		Assert.True(rb.freezeRotation);
		Assert.Equal(0f, g.transform.localRotation.eulerAngles.y, 1);
		g.SendMessage("Action");
		g.SendMessage("Door");
		Host.Run(0.5f);
		Assert.Equal("true", PlayerPrefs.GetString("gateisOpen"));

		// A joint break disables the script and removes the mAction tag.
		g.SendMessage("OnJointBreak", 1000f);
		Assert.False(g.enabled);
		Assert.Equal("Untagged", g.tag);
	}

	[Fact]
	public void LightSwitchesAreSavedAndRestored()
	{
		// Two shaderless materials stand for the lamp lit and unlit.
		var on = new Material((Shader)null);
		var off = new Material((Shader)null);
		var lamp = Make("lamp");
		lamp.AddComponent<MeshRenderer>();
		var go = Make("switch", false);
		go.AddComponent<AudioSource>();
		var s = go.AddComponent<LightScript>();
		s._light = go.AddComponent<Light>();
		s.button = Make("button").transform;
		s._lamp = lamp;
		s._EnabledMaterial = on;
		s._DisabledMaterial = off;
		s.EnableLightValue = 0.7f;
		s.SAVENAME = "hall";
		go.SetActive(true);
		Host.Frame();
		// Each Action toggles the light. On gives intensity 0.7 and the lit material; off gives 0,
		// the unlit material, and the button turned to (-87, 90, -90).
		go.SendMessage("Action");
		Assert.Equal(0.7f, s._light.intensity);
		Assert.Same(on, lamp.GetComponent<MeshRenderer>().sharedMaterial);
		go.SendMessage("Action");
		Assert.Equal(0f, s._light.intensity);
		Assert.Same(off, lamp.GetComponent<MeshRenderer>().sharedMaterial);
		Assert.Equal(Quaternion.Euler(-87, 90, -90), s.button.localRotation);
		// After a third Action (on), the intensity 0.7 is stored under SAVENAME plus "i".
		go.SendMessage("Action");
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("hall" + "i"));

		// LightCopy reads the same "hall" keys: on start it loads 0.7 into the X light, and its
		// Action turns off the Y light and the second lamp.
		var pair = Make("double", false);
		pair.AddComponent<AudioSource>();
		var d = pair.AddComponent<LightCopy>();
		d._lightX = Make("x").AddComponent<Light>();
		d._lightY = Make("y").AddComponent<Light>();
		d._lightX.intensity = d._lightY.intensity = 0;
		d.button = Make("button2").transform;
		d._lamps = new[] { lamp, Make("lamp2") };
		d._lamps[1].AddComponent<MeshRenderer>();
		d._EnabledMaterial = on;
		d._DisabledMaterial = off;
		d.SAVENAME = "hall";
		pair.SetActive(true);
		Host.Frame();
		Assert.Equal(0.7f, d._lightX.intensity);
		pair.SendMessage("Action");
		Assert.Equal(0f, d._lightY.intensity);
		Assert.Same(off, d._lamps[1].GetComponent<MeshRenderer>().sharedMaterial);
		// EventOFF writes "false" under "hallbool", and the next Action lights Y at full intensity
		// 1.
		pair.SendMessage("EventOFF");
		Assert.Equal("false", PlayerPrefs.GetString("hallbool"));
		pair.SendMessage("Action");
		Assert.Equal(1f, d._lightY.intensity);
	}

	[Fact]
	public void DoorOpensClosesAndIsSaved()
	{
		// Builds a door with speed 150 that moves between a closed point at the origin and an open
		// point at x 1 turned 90 degrees; its save key prefix is "door".
		itemDoors Door()
		{
			var go = Make("door", false);
			var d = go.AddComponent<itemDoors>();
			d.speed = 150;
			d.Open = Make("open").transform;
			d.Open.position = new Vector3(1, 0, 0);
			d.Open.rotation = Quaternion.Euler(0, 90, 0);
			d.Close = Make("close").transform;
			d.SAVENAME = "door";
			go.SetActive(true);
			Host.Frame();
			return d;
		}
		var door = Door();
		// A second Action 0.5 s into the move does not reverse it: the door is near x 1 and
		// settles exactly open 0.6 s later, saving "true".
		door.SendMessage("Action");
		Host.Run(0.5f);
		door.SendMessage("Action");
		Assert.InRange(door.transform.position.x, 0.9f, 1.1f);
		Host.Run(0.6f);
		Assert.Equal(new Vector3(1, 0, 0), door.transform.position);
		Assert.Equal(90f, door.transform.eulerAngles.y, 1);
		Assert.Equal("true", PlayerPrefs.GetString("doorisOpened"));
		// A door built with the same key starts at the open point.
		var restored = Door();
		Assert.Equal(new Vector3(1, 0, 0), restored.transform.position);
		// Closing brings the door back to the origin within 1.1 s and saves "false".
		door.SendMessage("Action");
		Host.Run(1.1f);
		Assert.Equal(Vector3.zero, door.transform.position);
		Assert.Equal("false", PlayerPrefs.GetString("doorisOpened"));
	}

	[Fact]
	public void PigClicksAndBecomesASofaAtOneHundred()
	{
		// Builds a pig with the bed shown and the sofa hidden; every pig built this way reads the
		// same saved state.
		Pig Make100()
		{
			var go = Make("pig", false);
			var p = go.AddComponent<Pig>();
			p.aSource = go.AddComponent<AudioSource>();
			p.animator = go.AddComponent<Animator>();
			p.Bed = Make("bed");
			p.Divan = Make("divan", false);
			go.SetActive(true);
			Host.Frame();
			return p;
		}
		var pig = Make100();
		// Two instant Actions count as one click: one PIG trigger and a pitch of 1.1.
		pig.SendMessage("Action");
		pig.SendMessage("Action");
		Assert.Equal(1, pig.animator.GetTrigger("PIG"));
		Assert.Equal(1.1f, pig.aSource.pitch);
		// Another 98 clicks 0.4 s apart make 99, and the bed still shows. The 100th click swaps
		// the bed for the sofa, and a pig built afterwards starts as a sofa.
		for (int i = 0; i < 98; i++) { Host.Run(0.4f); pig.SendMessage("Action"); }
		Assert.True(pig.Bed.activeSelf);
		Host.Run(0.4f);
		pig.SendMessage("Action");
		Assert.False(pig.Bed.activeSelf);
		Assert.True(pig.Divan.activeSelf);
		var next = Make100();
		Assert.True(next.Divan.activeSelf);
	}

	[Fact]
	public void PortableConsoleChecksBatteries()
	{
		var go = Make("console");
		var p = go.AddComponent<PortableConsole>();
		p.TIPS_NoBattery = Make("none", false);
		p.TIPS_NotWork = Make("broken", false);
		p._collider = go.AddComponent<BoxCollider>();
		// With only "battery1" set to 2, the console shows the no-battery tip. With "battery2"
		// also at 2, an Action right after the first shows nothing; after 1.1 s an Action shows
		// the not-working tip.
		PlayerPrefs.SetInt("battery1", 2);
		go.SendMessage("Action");
		Assert.True(p.TIPS_NoBattery.activeSelf);
		PlayerPrefs.SetInt("battery2", 2);
		go.SendMessage("Action");
		Assert.False(p.TIPS_NotWork.activeSelf);
		Host.Run(1.1f);
		go.SendMessage("Action");
		Assert.True(p.TIPS_NotWork.activeSelf);
	}

	[Fact]
	public void RadioFliesItsRouteAndStops()
	{
		// The route has two points, at z 2 and z 4, flown at speed 2.
		var go = Make("radio", false);
		var r = go.AddComponent<RadioFly>();
		r.positions = new[] { Make("a").transform, Make("b").transform };
		r.positions[0].position = new Vector3(0, 0, 2);
		r.positions[1].position = new Vector3(0, 0, 4);
		r.speed = 2;
		r.rotate = 360;
		r.Wing = Make("wing").transform;
		r._collider = go.AddComponent<BoxCollider>();
		r.aSource = go.AddComponent<AudioSource>();
		go.SetActive(true);
		// Action before any frame turns the collider off and sets the pitch to 1.25.
		go.SendMessage("Action");
		Assert.False(r._collider.enabled);
		Assert.Equal(1.25f, r.aSource.pitch);
		// At 2 units per second, one second reaches about z 2. Another 1.5 s ends the flight,
		// re-enables the collider and sets the pitch to 0, after which the radio stays put.
		Host.Run(1);
		Assert.InRange(go.transform.position.z, 1.9f, 2.1f);
		Host.Run(1.5f);
		Assert.True(r._collider.enabled);
		Assert.Equal(0f, r.aSource.pitch);
		Vector3 at = go.transform.position;
		Host.Run(0.5f);
		Assert.Equal(at, go.transform.position);
	}

	/// <summary>
	/// Tries seeds from 0 upward until the successive Random.Range(1, 7) draws, each 1 to 6, equal
	/// the wanted rolls; returns the first match and loops forever if none exists.
	/// </summary>
	static int SeedFor(params int[] rolls)
	{
		for (int seed = 0; ; seed++)
		{
			Random.InitState(seed);
			if (rolls.All(r => Random.Range(1, 7) == r)) return seed;
		}
	}

	/// <summary>
	/// Builds a 37-square board along x at 0.1 spacing, with the token as a separate object; built
	/// active.
	/// </summary>
	TableGame Board()
	{
		var go = Make("dice", false);
		var t = go.AddComponent<TableGame>();
		t.player = Make("token").transform;
		t.positions = Enumerable.Range(0, 37).Select(i => { var p = Make("sq" + i).transform; p.position = new Vector3(i * 0.1f, 0, 0); return p; }).ToArray();
		t._collider = go.AddComponent<BoxCollider>();
		t.aSource = go.AddComponent<AudioSource>();
		go.SetActive(true);
		return t;
	}

	/// <summary>
	/// One roll: Action, then 1.7 s, then up to 2000 more frames until the collider is enabled
	/// again.
	/// </summary>
	static void Roll(TableGame t)
	{
		t.SendMessage("Action");
		Host.Run(1.7f);
		for (int i = 0; i < 2000 && !t._collider.enabled; i++) Host.Frame();
	}

	[Fact]
	public void DiceMovesTheTokenAndJumpSquaresChain()
	{
		var t = Board();
		// Rolling 4 puts the token on square 4; rolling 1 reaches square 5, which is expected to
		// carry it on to square 7.
		Random.InitState(SeedFor(4, 1));
		Roll(t);
		Assert.Equal(t.positions[4].position, t.player.position);
		Roll(t);
		Assert.Equal(t.positions[7].position, t.player.position);
	}

	[Fact]
	public void SquareFifteenCostsThreeRolls()
	{
		var t = Board();
		// The rolls 6 + 6 + 3 land on square 15. The next three rolls of 2 leave the token there,
		// and only the seventh roll, a 1, moves it to 16.
		Random.InitState(SeedFor(6, 6, 3, 2, 2, 2, 1));
		Roll(t);
		Roll(t);
		Roll(t);
		Assert.Equal(t.positions[15].position, t.player.position);
		Roll(t);
		Roll(t);
		Roll(t);
		Assert.Equal(t.positions[15].position, t.player.position);
		Roll(t);
		Assert.Equal(t.positions[16].position, t.player.position);
	}

	[Fact]
	public void WaterTapToggles()
	{
		var go = Make("tap", false);
		go.AddComponent<Animator>();
		var audio = go.AddComponent<AudioSource>();
		audio.clip = Clip(10);
		var w = go.AddComponent<WaterCrane>();
		w.particle = go.AddComponent<ParticleSystem>();
		go.SetActive(true);
		Host.Frame();
		// Action sets the "enable" bool, and the Enable event starts the water and the sound.
		// Action again followed by Disable clears the bool and stops both, with two one-shots
		// played in total.
		go.SendMessage("Action");
		Assert.True(go.GetComponent<Animator>().GetBool("enable"));
		go.SendMessage("Enable");
		Assert.True(w.particle.isPlaying && audio.isPlaying);
		go.SendMessage("Action");
		go.SendMessage("Disable");
		Assert.False(go.GetComponent<Animator>().GetBool("enable"));
		Assert.False(w.particle.isPlaying || audio.isPlaying);
		Assert.Equal(2, audio.OneShots.Count);
	}

	[Fact]
	public void ClothingColourIsSavedAndRestored()
	{
		var mat = new Material((Shader)null);
		var wardrobe = Make("wardrobe", false);
		var cc = wardrobe.AddComponent<ClothColor>();
		cc.mesh = mat;
		cc.GreenColor = new Color32(0, 200, 0, 255);
		wardrobe.SetActive(true);
		var shirt = Make("shirt").AddComponent<Cloth>();
		shirt._cloth = cc;
		shirt._color = new Color32(0, 200, 0, 255);
		shirt._name = "Green";
		// Choosing the shirt stores its name under "Colors".
		shirt.SendMessage("Action");
		Assert.Equal("Green", PlayerPrefs.GetString("Colors"));
		mat.color = Color.white;
		// A new wardrobe reads "Green" and applies GreenColor after a frame.
		var again = Make("again", false).AddComponent<ClothColor>();
		again.mesh = mat;
		again.GreenColor = new Color32(0, 200, 0, 255);
		again.gameObject.SetActive(true);
		Host.Frame();
		Assert.Equal((Color)new Color32(0, 200, 0, 255), mat.color);
		// For "Purple", with only the material set, the colour is expected to stay white.
		PlayerPrefs.SetString("Colors", "Purple");
		mat.color = Color.white;
		Make("third").AddComponent<ClothColor>().mesh = mat;
		Host.Frame();
		Assert.Equal(Color.white, mat.color);
	}

	[Fact]
	public void DialogueShowsOnlyOnce()
	{
		var go = Make("dialogue", false);
		var d = go.AddComponent<DialoguesTrigger>();
		d._gameObject = Make("text", false);
		d._collider = go.AddComponent<BoxCollider>();
		d._saveKey = "intro";
		go.SetActive(true);
		Host.Frame();
		// A fresh key leaves the collider on. Action shows the text and disables the collider, and
		// a later trigger with the same "intro" key starts with its collider off.
		Assert.True(d._collider.enabled);
		go.SendMessage("Action");
		Assert.True(d._gameObject.activeSelf);
		Assert.False(d._collider.enabled);
		var later = Make("later", false).AddComponent<DialoguesTrigger>();
		later._collider = later.gameObject.AddComponent<BoxCollider>();
		later._saveKey = "intro";
		later.gameObject.SetActive(true);
		Host.Frame();
		Assert.False(later._collider.enabled);
	}

	/// <summary>
	/// Makes a FileOpen whose file is the given window.
	/// </summary>
	static FileOpen App(GameObject window)
	{
		var file = Make("file").AddComponent<FileOpen>();
		file.file = window;
		return file;
	}

	[Fact]
	public void ForwardsANamedCallWithOrWithoutItsValue()
	{
		var window = Make("window", false);
		var f = Make("forward").AddComponent<FindObject>();
		f._object = App(window).gameObject;
		f._functionName = "OpenFile";
		// The first forward sends OpenFile with the value 993535 and still opens the window. The
		// second sends Action with 3 to the ripple, giving _Amount 50 after a frame.
		f._functionValue = 993535;
		f.SendMessage("Action");
		Assert.True(window.activeSelf);
		var ripple = Add<RippleScript>();
		ripple.RippleMaterial = new Material((Shader)null);
		f._object = ripple.gameObject;
		f._functionName = "Action";
		f._functionValue = 3;
		f.SendMessage("Action");
		Host.Frame();
		Assert.Equal(50f, ripple.RippleMaterial.GetFloat("_Amount"));
	}

	[Fact]
	public void TeleportsWhatEntersTheTrigger()
	{
		var target = Make("spawn");
		target.transform.position = new Vector3(9, 9, 9);
		var tp = Make("teleport");
		// The trigger sits at the origin. The bug starts at x 5 and moves in after a frame so that
		// the move counts as an entry, and it ends at the target (9,9,9).
		tp.AddComponent<BoxCollider>().isTrigger = true;
		tp.AddComponent<BugTeleporter>().target = target.transform;
		var bug = Make("bug");
		bug.transform.position = new Vector3(5, 0, 0);
		bug.AddComponent<BoxCollider>();
		Host.Frame();
		bug.transform.position = Vector3.zero;
		Host.Frame();
		Assert.Equal(new Vector3(9, 9, 9), bug.transform.position);
	}

	[Fact]
	public void EnablesAndDisablesAList()
	{
		// AllDisable and AllEnable flip enabled on each listed behaviour.
		var scripts = Make("scripts").AddComponent<MonoBehEditor>();
		scripts.scripts = new Behaviour[] { Add<CamScript>(), Add<ClockTime>() };
		scripts.AllDisable();
		Assert.False(scripts.scripts[0].enabled || scripts.scripts[1].enabled);
		scripts.AllEnable();
		Assert.True(scripts.scripts[0].enabled && scripts.scripts[1].enabled);
	}

	[Fact]
	public void ForwardsEnableDisableAndAnimationEvents()
	{
		var window = Make("window", false);
		var file = App(window);
		// Activating SendFunc calls OpenFile and deactivating it calls CloseFile; the
		// animation-event version takes the function name as its argument.
		var send = Make("send", false).AddComponent<SendFunc>();
		send._object = file.gameObject;
		send.EnableFunction = "OpenFile";
		send.DisableFunction = "CloseFile";
		send.gameObject.SetActive(true);
		Assert.True(window.activeSelf);
		send.gameObject.SetActive(false);
		Assert.False(window.activeSelf);
		var anim = Make("anim").AddComponent<SendFuctionByAnimEvent>();
		anim._object = file.gameObject;
		anim.SendMessage("Action", "OpenFile");
		Assert.True(window.activeSelf);
	}

	[Fact]
	public void CelebrationOnlyForHpg()
	{
		var go = Make("finish");
		go.AddComponent<BoxCollider>().isTrigger = true;
		var h = go.AddComponent<HepegaWinner>();
		h.particles = Objects(8);
		// The particles start hidden, and an untagged ball entering does nothing. With the tag
		// HPG, the first particle shows at once and the rest follow: by 1.1 s eight sounds have
		// played and the eighth particle is on, and 0.5 s later all are off.
		foreach (var p in h.particles) p.SetActive(false);
		h.aSource = go.AddComponent<AudioSource>();
		var other = Make("ball");
		other.transform.position = new Vector3(5, 0, 0);
		other.AddComponent<BoxCollider>();
		Host.Frame();
		other.transform.position = Vector3.zero;
		Host.Frame();
		Assert.False(h.particles[0].activeSelf);
		other.transform.position = new Vector3(5, 0, 0);
		other.tag = "HPG";
		Host.Frame();
		other.transform.position = Vector3.zero;
		Host.Frame();
		Assert.True(h.particles[0].activeSelf);
		Assert.False(h.particles[1].activeSelf);
		Host.Run(1.1f);
		Assert.Equal(8, h.aSource.OneShots.Count);
		Assert.True(h.particles[7].activeSelf);
		Host.Run(0.5f);
		Assert.DoesNotContain(h.particles, p => p.activeSelf);
	}

	[Fact]
	public void ReverbPresetFollowsThePlayer()
	{
		// The player at the origin overlaps the zone and the preset is City; moved to x 3 it
		// leaves the zone and the preset becomes Livingroom.
		var go = Make("door zone");
		go.AddComponent<BoxCollider>().isTrigger = true;
		var r = go.AddComponent<ReverbAudio>();
		r.AudioReverb = go.AddComponent<AudioReverbFilter>();
		r.OutSidePreset = AudioReverbPreset.City;
		r.InsidePreset = AudioReverbPreset.Livingroom;
		var player = Make("player", true, "Player");
		player.AddComponent<BoxCollider>();
		Host.Run(0.05f);
		Assert.Equal(AudioReverbPreset.City, r.AudioReverb.reverbPreset);
		player.transform.position = new Vector3(3, 0, 0);
		Host.Run(0.05f);
		Assert.Equal(AudioReverbPreset.Livingroom, r.AudioReverb.reverbPreset);
	}

	[Fact]
	public void MouseOverLogs()
	{
		// Mouse enter writes "Work" to the log.
		Make("button").AddComponent<Btn>().SendMessage("OnMouseEnter");
		Assert.Contains("Work", Host.Log);
	}

	[Fact]
	public void OpensALink()
	{
		// The log is expected to record an OpenURL call with the string passed to LinkOpen.
		Make("credits").AddComponent<CreditsLinker>().SendMessage("LinkOpen", "https://example.org");
		Assert.Contains("OpenURL: https://example.org", Host.Log);
	}
}
