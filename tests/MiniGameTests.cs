/*
 * Tests the computer's mini-games, the menu, the ending and the camera effects. Helpers build a
 * shooter round from a fighter, enemies with object pools, and a manager that parents the enemies,
 * each wired while inactive and switched on last. The tests drive input axes, buttons and
 * SendMessage calls, advance simulated time, and read health-bar scales, score text, pool copies
 * found by tag, scene names, PlayerPrefs and the last blit. The menu, ending and image-effect
 * helpers follow the same build-then-activate order.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests : GameTest
{
	/// <summary>
	/// The prefab is tagged with the pool's name so that spawned copies can be found with
	/// FindGameObjectWithTag; for an enemy named "enemy", the shot pool's tag is "enemyShots".
	/// </summary>
	static mPooling Pool(string name, int amount = 2)
	{
		var prefab = Make(name + "Prefab", false, name);
		var p = Make(name, false).AddComponent<mPooling>();
		p.Prefab = prefab;
		p.Amount = amount;
		p.gameObject.SetActive(true);
		return p;
	}

	static CamShaker Shaker() { return Make("shaker").AddComponent<CamShaker>(); }

	/// <summary>
	/// Creates an entering EnterExit and a PCAudioSource speaker first. The fighter's shot and shot
	/// colliders share one particle system, and its death effect comes from a "playerDeath" pool.
	/// The fighter is left inactive for Round.
	/// </summary>
	mController Fighter()
	{
		Make("pcEnter").AddComponent<EnterExit>().IsENTER = true;
		Make("pcSpeaker").AddComponent<AudioSource>().gameObject.AddComponent<PCAudioSource>();
		var go = Make("fighter", false);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Animator>();
		go.AddComponent<BoxCollider>();
		var m = go.AddComponent<mController>();
		m.animatorShot = go.GetComponent<Animator>();
		m.particle = go.AddComponent<ParticleSystem>();
		m.shot = m.shotColliders = m.particle;
		m.DieParticle = Pool("playerDeath");
		m.stats = Make("stats").transform;
		m.health_slider = Make("health").transform;
		m.TUTOR = Make("tutor", false);
		m.shaker = Shaker();
		return m;
	}

	/// <summary>
	/// The enemy stands 6 units ahead on z with a stopping distance of 1, has its own shot and
	/// death pools, and is named "viewer".
	/// </summary>
	mEnemy Enemy(Transform target, string name = "enemy")
	{
		var go = Make(name, false);
		var agent = go.AddComponent<NavMeshAgent>();
		agent.stoppingDistance = 1;
		go.AddComponent<Animator>();
		var e = go.AddComponent<mEnemy>();
		e.target = target;
		e.bulletPos = go.transform;
		e.shotPools = Pool(name + "Shots");
		e.diePools = Pool(name + "Deaths");
		e.particle = go.AddComponent<ParticleSystem>();
		e.shotAnimator = go.GetComponent<Animator>();
		e.stats = Make("estats").transform;
		e._healthBar = Make("bar").transform;
		e.shaker = Shaker();
		e.nameText = go.AddComponent<TextMesh>();
		e.SetName("viewer");
		go.transform.position = new Vector3(0, 0, 6);
		return e;
	}

	mGameManager Round(mController player, params mEnemy[] enemies)
	{
		var g = Make("manager", false).AddComponent<mGameManager>();
		g.player = player.gameObject;
		g.enemies = enemies.Select(e => e.gameObject).ToArray();
		g.scoreText = Make("score").AddComponent<Text>();
		// The enemies are parented under the manager before it is activated.
		foreach (mEnemy e in enemies) e.transform.parent = g.transform;
		g.gameObject.SetActive(true);
		return g;
	}

	[Fact]
	public void ShooterRoundMovesShootsChasesScoresAndEnds()
	{
		UnityEngine.Random.InitState(1);
		var player = Fighter();
		var enemy = Enemy(player.transform);
		var g = Round(player, enemy);
		Assert.True(player.gameObject.activeSelf && enemy.gameObject.activeSelf);
		Assert.Equal("viewer", enemy.nameText.text);
		Assert.True(player.TUTOR.activeSelf);
		// Full right input for 0.5 s moves the player to about x 2, and the enemy faces along its
		// own velocity.
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.5f);
		Host.SetAxis("Horizontal", 0);
		Assert.InRange(player.transform.position.x, 1.8f, 2.1f);
		Assert.True(Vector3.Dot(enemy.transform.forward, enemy.GetComponent<NavMeshAgent>().velocity) > 0);
		// Jump fires once. After 8 s the enemy is within 2 units, has shot, and an "enemyShots"
		// copy exists.
		Click("Jump");
		Host.Run(0.15f);
		Assert.True(player.particle.isPlaying);
		Assert.Equal(1, player.animatorShot.GetTrigger("Shot"));
		Host.Run(8);
		Assert.InRange(Vector3.Distance(enemy.transform.position, player.transform.position), 0, 2f);
		Assert.True(enemy.shotAnimator.GetTrigger("Shot") > 0);
		Assert.NotNull(GameObject.FindGameObjectWithTag("enemyShots"));

		var bullet = Make("playerBullet", true, "wBullet");
		// Four player bullets 1.05 s apart, each past the one-second damage lock, kill the enemy,
		// and the score reads 25.
		for (int i = 0; i < 4; i++) { enemy.SendMessage("OnParticleCollision", bullet); Host.Run(1.05f); }
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal("25", g.scoreText.text);

		var hit = Make("enemyBullet", true, "wBulletE");
		hit.AddComponent<BoxCollider>().isTrigger = true;
		// The enemy bullet is moved in and out so that each of the seven passes is a new entry;
		// seven hits kill the player.
		for (int i = 0; i < 7; i++) { hit.transform.position = player.transform.position; Host.Run(0.05f); hit.transform.position = new Vector3(99, 0, 0); Host.Run(0.05f); }
		Assert.False(player.gameObject.activeSelf);

		// Toggling the manager restarts the round: score 0, both fighters alive, full health bar.
		// Five seconds of play then give one to three enemy shots.
		g.gameObject.SetActive(false);
		g.gameObject.SetActive(true);
		Assert.Equal("0", g.scoreText.text);
		Assert.True(player.gameObject.activeSelf && enemy.gameObject.activeSelf);
		Assert.Equal(Vector3.one, enemy._healthBar.localScale);
		int shots = enemy.shotAnimator.GetTrigger("Shot");
		Host.Run(5);
		Assert.InRange(enemy.shotAnimator.GetTrigger("Shot") - shots, 1, 3);
	}

	[Fact]
	public void EnemyDamageLocksForASecondAndPlayerHealthFalls()
	{
		var player = Fighter();
		var enemy = Enemy(player.transform);
		var other = Enemy(player.transform, "other");
		Round(player, enemy, other);
		var bullet = Make("bullet", true, "wBullet");
		// Two hits in one instant count once and an untagged object not at all, so the bar is 1 -
		// 0.25 = 0.75; after the 1.05 s lock another hit gives 0.5.
		enemy.SendMessage("OnParticleCollision", bullet);
		enemy.SendMessage("OnParticleCollision", bullet);
		enemy.SendMessage("OnParticleCollision", Make("stray"));
		Assert.Equal(0.75f, enemy._healthBar.localScale.x);
		Host.Run(1.05f);
		enemy.SendMessage("OnParticleCollision", bullet);
		Assert.Equal(0.5f, enemy._healthBar.localScale.x);

		// One enemy bullet drops player health to 0.85 while the wall does nothing. Six more hits
		// take it below zero (0.85 - 6 × 0.15 = -0.05), killing the player, hiding the other
		// enemy, and spawning a "playerDeath" copy.
		player.SendMessage("OnTriggerEnter", Make("wBulletE", true, "wBulletE").AddComponent<BoxCollider>());
		player.SendMessage("OnTriggerEnter", Make("wall").AddComponent<BoxCollider>());
		Host.Run(0.05f);
		Assert.Equal(0.85f, player.health_slider.localScale.x, 3);
		for (int i = 0; i < 6; i++) player.SendMessage("OnTriggerEnter", Make("b", true, "wBulletE").AddComponent<BoxCollider>());
		Assert.False(player.gameObject.activeSelf);
		Assert.False(other.gameObject.activeSelf);
		Assert.NotNull(GameObject.FindGameObjectWithTag("playerDeath"));
	}

	[Fact]
	public void PoolHandsOutCopiesAndGrowsByOneWhenFull()
	{
		// Each of the two copies comes out active, unparented and at the requested position. The
		// third request returns null, the fourth a copy, and the fifth null again.
		var pool = Pool("pool", 2);
		Host.Frame();
		var a = pool.CreatePoolBullet(new Vector3(1, 2, 3), Quaternion.identity);
		var b = pool.CreatePoolBullet(Vector3.zero, Quaternion.identity);
		Assert.True(a.activeSelf && a.transform.parent == null);
		Assert.Equal(new Vector3(1, 2, 3), a.transform.position);
		Assert.NotSame(a, b);
		Assert.Null(pool.CreatePoolBullet(Vector3.zero, Quaternion.identity));
		Assert.NotNull(pool.CreatePoolBullet(Vector3.zero, Quaternion.identity));
		Assert.Null(pool.CreatePoolBullet(Vector3.zero, Quaternion.identity));
	}

	[Fact]
	public void CarriesAndThrowsOnlyAPig()
	{
		// The speaker's PCAudioSource is where the grab sound is expected.
		Make("pcSpeaker").AddComponent<AudioSource>().gameObject.AddComponent<PCAudioSource>();
		var go = Make("farmer", false);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Animator>();
		var f = go.AddComponent<fController>();
		f.HandAnimator = Make("hand").AddComponent<Animator>();
		f.RaycastPos = go.transform;
		f.DragRadius = 2;
		f.DRAGPOS = Make("drag").transform;
		f.DRAGPOS.SetParent(go.transform);
		f.DRAGPOS.localPosition = new Vector3(0, 1, 0.5f);
		f.SPAWN_POSITION = Make("spawn").transform;
		go.SetActive(true);
		var pig = Make("pig", true, "Untagged");
		pig.transform.position = new Vector3(0, 0, 1);
		pig.AddComponent<BoxCollider>();
		var rb = pig.AddComponent<Rigidbody>();
		// An untagged pig is not taken. Once it is tagged mPIG, a Jump click grabs it: kinematic,
		// trigger collider, held at DRAGPOS, one sound.
		Click("Jump");
		Assert.False(f.HandAnimator.GetBool("isTake"));
		pig.tag = "mPIG";
		Click("Jump");
		Host.Run(0.2f);
		Assert.True(f.HandAnimator.GetBool("isTake"));
		Assert.True(rb.isKinematic && pig.GetComponent<BoxCollider>().isTrigger);
		Assert.Equal(f.DRAGPOS.position, pig.transform.position);
		Assert.Single(PCAudioSource.Instance.OneShots);
		// The next Jump throws the pig with a z velocity of 12.5. Starting from DRAGPOS at z 0.5,
		// half a second carries it to about 0.5 + 6.25 = 6.75, past 6.
		Click("Jump");
		Assert.False(rb.isKinematic);
		Assert.Equal(12.5f, rb.velocity.z, 3);
		Host.Run(0.5f);
		Assert.True(pig.transform.position.z > 6);
	}

	[Fact]
	public void RaidShotsFlyAndHitsCount()
	{
		// Activated after its texts are set.
		var raid = Make("raid", false).AddComponent<RaidSystem>();
		raid.LeftText = Make("left").AddComponent<Text>();
		raid.RightText = Make("right").AddComponent<Text>();
		raid.gameObject.SetActive(true);
		// The defender stands at x 3 with a trigger and counts "leftBullet" hits through RightHit.
		var right = Make("rightSide");
		right.transform.position = new Vector3(3, 0, 0);
		right.AddComponent<BoxCollider2D>().isTrigger = true;
		var defender = right.AddComponent<raidItem>();
		defender.shake = Make("cam").AddComponent<cameraShake>();
		defender.aSource = right.AddComponent<AudioSource>();
		defender.voidName = "RightHit";
		defender.bulletTag = "leftBullet";
		defender.bullet = Make("unused", false);
		var attacker = Make("leftSide").AddComponent<raidItem>();
		attacker.bullet = Make("bullet", false, "leftBullet");
		attacker.bullet.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
		attacker.bullet.AddComponent<Animator>();
		attacker.bulletPos = attacker.transform;
		attacker.target = right.transform;
		attacker.aSource = attacker.gameObject.AddComponent<AudioSource>();
		// The bullet takes between 0.3 s and 0.6 s to cross the 3 units. The hit sets the right
		// score to 1 and fires the bullet's "bullet" trigger. A second shot makes it 2 while the
		// left score stays empty.
		attacker.Shot();
		Assert.True(attacker.bullet.activeSelf);
		Host.Run(0.3f);
		Assert.Equal(string.Empty, raid.RightText.text);
		Host.Run(0.3f);
		Assert.Equal("1", raid.RightText.text);
		Assert.Equal(1, attacker.bullet.GetComponent<Animator>().GetTrigger("bullet"));
		attacker.Shot();
		Host.Run(0.6f);
		Assert.Equal("2", raid.RightText.text);
		Assert.Equal(string.Empty, raid.LeftText.text);
	}

	[Fact]
	public void WheelSpinsUpToItsLimit()
	{
		var go = Make("wheel", false);
		go.AddComponent<Rigidbody>();
		var w = go.AddComponent<ExampleWheelController>();
		// Holding the up arrow gives -10 on x after the first frame; after one second the spin is
		// capped at -100 and the blur's _MotionAmount is 0.25.
		w.acceleration = 500;
		w.motionVectorRenderer = Make("blur").AddComponent<MeshRenderer>();
		go.SetActive(true);
		Host.PressKey(KeyCode.UpArrow);
		Host.Frame();
		Assert.Equal(-10f, go.GetComponent<Rigidbody>().angularVelocity.x, 3);
		Host.Run(1);
		Assert.Equal(-100f, go.GetComponent<Rigidbody>().angularVelocity.x, 3);
		Assert.Equal(0.25f, w.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")));
	}

	/// <summary>
	/// The menu is wired to a player, a loader with a hidden load screen, and the scene name
	/// "flat".
	/// </summary>
	MenuManager Menu(Controller c)
	{
		var loader = Make("loader").AddComponent<LevelLoader>();
		loader.LoadScreen = Make("loading", false);
		var m = Make("menu").AddComponent<MenuManager>();
		m.SettingsScreen = Make("settings", false);
		m.PauseScreen = Make("pause", false);
		m.PauseScreen.AddComponent<Animator>();
		m.controller = c;
		m.SaveAndExitObject = loader.gameObject;
		m.SaveAndExitPlayer = c.gameObject;
		m._sceneName = "flat";
		return m;
	}

	[Fact]
	public void MenuPausesSavesAndLoadsScenes()
	{
		// The fresh folder puts PlayerPrefs.txt in the working directory that is read below.
		Folder();
		var c = Player();
		var m = Menu(c);
		m.SEttingsScreenOpen();
		Assert.True(m.SettingsScreen.activeSelf);
		// Cancel is ignored while the controller is disabled; once it is enabled, Cancel opens the
		// pause screen and pauses. Pause() then fires xClose and unpauses.
		c.enabled = false;
		Click("Cancel");
		Assert.False(m.PauseScreen.activeSelf);
		c.enabled = true;
		Click("Cancel");
		Assert.True(m.PauseScreen.activeSelf && c.isPaused);
		m.Pause();
		Assert.Equal(1, m.PauseScreen.GetComponent<Animator>().GetTrigger("xClose"));
		Assert.False(c.isPaused);
		c.transform.position = new Vector3(4, 0, 4);
		// Saving writes the position as a tab-separated float line. The loader screen shows, the
		// scene name is still empty after 1 s, and "menu" is active at 1.2 s. The player has been
		// destroyed, which Unity's bool conversion reports as false.
		m.SaveGameAndGoMenu();
		Assert.Contains("f\tControllerPosX\t4", System.IO.File.ReadAllLines("PlayerPrefs.txt"));
		Assert.True(FindLoader().LoadScreen.activeSelf);
		Host.Run(1);
		Assert.Equal(string.Empty, SceneManager.GetActiveScene().name);
		Host.Run(0.2f);
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
		Assert.False(c);

		// A direct LoadScene switches scenes on the next frame, and QuitGame writes
		// Application.Quit to the log.
		var now = Make("loader").AddComponent<LevelLoader>();
		now.LoadScene("flat");
		Host.Frame();
		Assert.Equal("flat", SceneManager.GetActiveScene().name);
		Make("quit").AddComponent<MenuManager>().QuitGame();
		Assert.Contains("Application.Quit", Host.Log);
	}

	/// <summary>
	/// Returns a LevelLoader from the scene; it is called before a second loader exists.
	/// </summary>
	static LevelLoader FindLoader() { return UnityEngine.Object.FindObjectOfType<LevelLoader>(); }

	/// <summary>
	/// Wires the ending inactive with a fresh player, two three-second songs, and two captions, the
	/// second hidden.
	/// </summary>
	ENDING Ending(out Controller c)
	{
		c = Player();
		var e = Make("ending", false).AddComponent<ENDING>();
		e.BoxScreen = Make("box", false);
		e.aSource = e.gameObject.AddComponent<AudioSource>();
		e.ClickSnd = Clip(1);
		e.EndSong = Clip(3);
		e.EndSong2 = Clip(3, "second");
		e.Captions = Make("captions", false);
		e.captions = new[] { Make("c0").transform, Make("c1", false).transform };
		e.EndCamera = Make("endCam", false);
		e.PlayerCamera = c._cam.gameObject;
		e.controller = c;
		e.enterExit = Make("pc").AddComponent<EnterExit>();
		e.LottoApp = Make("lotto").transform;
		e.LottoPos = Make("lottoPos").transform;
		e.LottoPos.position = new Vector3(2, 2, 2);
		e.PCsource = Make("pcAudio").AddComponent<AudioSource>();
		e.camPC = Make("pcCam").AddComponent<cameraPC>();
		e.APPsForDisable = new[] { Make("app") };
		return e;
	}

	[Fact]
	public void EndingRunsCamerasBoxScreenMusicCaptionsAndRestarts()
	{
		Controller c;
		var e = Ending(out c);
		PlayerPrefs.SetFloat("ControllerPosX", 1);
		PlayerPrefs.SetString("Colors", "Green");
		// Enabling the ending hides the apps, the player camera, the controller and the EnterExit.
		// It shows the end camera and moves the lotto app under LottoPos at (2,2,2).
		e.gameObject.SetActive(true);
		Assert.False(e.APPsForDisable[0].activeSelf || e.PlayerCamera.activeSelf || c.enabled || e.enterExit.enabled);
		Assert.True(e.EndCamera.activeSelf);
		Assert.Same(e.LottoPos, e.LottoApp.parent);
		Assert.Equal(new Vector3(2, 2, 2), e.LottoApp.position);
		// The box screen mutes the PC source. The captions show by 2.1 s, and the second song has
		// played by 3.6 s.
		e.SendMessage("ActivateBoxScreen");
		Assert.Equal(0f, e.PCsource.volume);
		Host.Run(2.1f);
		Assert.True(e.Captions.activeSelf);
		Host.Run(1.5f);
		Assert.Equal("second", e.aSource.OneShots.Last().name);
		// Each NextCaption hides the current caption and shows the next. After the last one, the
		// next frame loads "init", which clears the saved position but keeps "Colors".
		e.SendMessage("NextCaption");
		Assert.True(e.captions[1].gameObject.activeSelf);
		Assert.False(e.captions[0].gameObject.activeSelf);
		e.SendMessage("NextCaption");
		Host.Frame();
		Assert.Equal("init", SceneManager.GetActiveScene().name);
		Assert.False(PlayerPrefs.HasKey("ControllerPosX"));
		Assert.True(PlayerPrefs.HasKey("Colors"));
	}

	[Fact]
	public void HoldingEFiveSecondsRestartsAndReleasingResets()
	{
		Controller c;
		var e = Ending(out c);
		e.gameObject.SetActive(true);
		e.SendMessage("ActivateBoxScreen");
		// Releasing E after four seconds resets the hold; four more seconds of E are not enough,
		// and the fifth second restarts to "init" with the cursor visible.
		Host.Press("E");
		Host.Run(4);
		Host.Release("E");
		Host.Frame();
		Host.Press("E");
		Host.Run(4);
		Assert.Equal(string.Empty, SceneManager.GetActiveScene().name);
		Host.Run(1.1f);
		Assert.Equal("init", SceneManager.GetActiveScene().name);
		Assert.True(Cursor.visible);
	}

	/// <summary>
	/// Adds the effect to an inactive camera, lets set fill its fields, then activates the camera
	/// and renders one 0.016 s frame.
	/// </summary>
	static T OnCamera<T>(System.Action<T> set) where T : Component
	{
		var cam = Make("camera", false);
		cam.AddComponent<Camera>();
		var effect = cam.AddComponent<T>();
		set(effect);
		cam.SetActive(true);
		Host.Frame(0.016f);
		return effect;
	}

	[Fact]
	public void GridPushesItsValuesAndBlits()
	{
		// Size and intensity reach the material and it is blitted; with the camera disabled, the
		// next frame blits nothing.
		var g = OnCamera<GridingScript>(e => { e.GridingMaterial = new Material((Shader)null); e.Size = 40; e.Intensivity = 0.3f; });
		Assert.Equal(40f, g.GridingMaterial.GetFloat("_Size"));
		Assert.Equal(0.3f, g.GridingMaterial.GetFloat("_Intensivity"));
		Assert.Same(g.GridingMaterial, Graphics.LastBlit);
		g.GetComponent<Camera>().enabled = false;
		Host.Frame();
		Assert.Null(Graphics.LastBlit);
	}

	[Fact]
	public void OldScreenPushesItsValuesAndBlits()
	{
		// The defaults pushed are a fish-eye of -0.5 and a scratch multiplier of 20.
		var o = OnCamera<OldScreenShaderScript>(e => e.OldScreenMaterial = new Material((Shader)null));
		Assert.Equal(-0.5f, o.OldScreenMaterial.GetFloat("_FishEye"));
		Assert.Equal(20f, o.OldScreenMaterial.GetFloat("_ScratchesMult"));
		Assert.Same(o.OldScreenMaterial, Graphics.LastBlit);
	}

	[Fact]
	public void PixelateFollowsTheScreenShape()
	{
		// At the default screen the aspect multiplier is (1, 0.5625). A 1080 × 1920 portrait
		// screen flips it to (0.5625, 1), since 1080 / 1920 = 0.5625.
		var p = OnCamera<PixelateScript>(e => e.material = new Material((Shader)null));
		Assert.Equal(new Vector3(1, 0.5625f, 0), p.material.GetVector("_AspectRatioMultiplier"));
		Assert.Equal(64, p.material.GetInt("_PixelDensity"));
		Assert.Same(p.material, Graphics.LastBlit);
		Screen.width = 1080;
		Screen.height = 1920;
		Host.Frame();
		Assert.Equal(new Vector3(0.5625f, 1, 0), p.material.GetVector("_AspectRatioMultiplier"));
	}

	[Fact]
	public void RippleStartsFullAndFades()
	{
		var r = OnCamera<RippleScript>(e => e.RippleMaterial = new Material((Shader)null));
		// Action(0) starts _Amount at 50 with the centre y taken from the position, and one frame
		// later it is 45.
		r.transform.position = new Vector3(0.3f, 0.6f, 0);
		r.Action(0);
		Host.Frame();
		Assert.Equal(50f, r.RippleMaterial.GetFloat("_Amount"));
		Assert.Equal(0.6f, r.RippleMaterial.GetFloat("_CenterY"));
		Host.Frame();
		Assert.Equal(45f, r.RippleMaterial.GetFloat("_Amount"), 3);
		Assert.Same(r.RippleMaterial, Graphics.LastBlit);
	}

	[Fact]
	public void VideoTapePushesItsValuesAndBlits()
	{
		var v = OnCamera<VideoTapeScript>(e => { e.VideoTapeMaterial = new Material((Shader)null); e.Intensivity = 0.05f; });
		Assert.Equal(0.05f, v.VideoTapeMaterial.GetFloat("_Intensivity"));
		Assert.Equal(0.5f, v.VideoTapeMaterial.GetFloat("_Speed"));
		Assert.Same(v.VideoTapeMaterial, Graphics.LastBlit);
	}

	[Fact]
	public void FpsTextAndLabel()
	{
		// One 0.016 s frame gives 1 / 0.016 = 62.5, shown as 62 both in the text and in the dev
		// label.
		var fps = OnCamera<DrawFPS>(e => e.fps = Make("fps").AddComponent<Text>());
		fps.gameObject.AddComponent<FPSCounter>();
		Host.Frame(0.016f);
		Assert.Equal("62", fps.fps.text);
		Assert.Contains("Dev build - fps: 62", GUI.Labels);
	}

	[Fact]
	public void MaterialFactoryCachesNamesAndDisposes()
	{
		// Both shader names are registered. Get caches one material per name, names it "PostFX - "
		// plus the last path part (Bloom, Plain), marks it DontSave, and throws ArgumentException
		// for a missing shader. Dispose destroys the cached materials, which then compare equal to
		// null, and a later Get makes a new one.
		Host.IncludeShader("Hidden/Post FX/Bloom");
		Host.IncludeShader("Plain");
		var f = new MaterialFactory();
		var bloom = f.Get("Hidden/Post FX/Bloom");
		Assert.Same(bloom, f.Get("Hidden/Post FX/Bloom"));
		Assert.Equal("PostFX - Bloom", bloom.name);
		Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
		Assert.Equal("PostFX - Plain", f.Get("Plain").name);
		Assert.Throws<ArgumentException>(() => f.Get("Hidden/Missing"));
		f.Dispose();
		Assert.True(bloom == null);
		Assert.NotSame(bloom, f.Get("Hidden/Post FX/Bloom"));
	}
}
