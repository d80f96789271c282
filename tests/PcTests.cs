/*
 * Exercises the in-game PC through its Unity components by driving simulated input, frames and
 * time through the shared test host, then asserting on scene state. Small builders assemble each
 * app's component with the fields it reads, while separate helpers write real WAV and PNG files,
 * the wallpaper registry value and a local scoreboard server for those components to consume. Most
 * helpers must be called before the component's GameObject is activated, since the tests configure
 * every field on an inactive object and only then switch it on.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PcTests : GameTest
{
	/// <summary>
	/// Builds a bare UI component on a fresh object, so each call returns a distinct instance
	/// rather than a shared one.
	/// </summary>
	static T Ui<T>(string name = "ui", bool active = true) where T : Component { return Make(name, active).AddComponent<T>(); }

	/// <summary>
	/// The speaker carries the "MainSound" tag and a PCAudioSource whose slider the volume tests
	/// read back alongside AudioSource.volume.
	/// </summary>
	static AudioSource MainSound()
	{
		var go = Make("speaker", true, "MainSound");
		go.AddComponent<PCAudioSource>()._slider = Ui<Slider>();
		return go.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Writes a canonical 44-byte RIFF header for 8 kHz mono 8-bit PCM followed by silence, so the
	/// byte count equals the sample count: 2 seconds gives n = 16000 and a RIFF size of 36 + 16000.
	/// </summary>
	static void Wav(string path, float seconds)
	{
		int n = (int)(8000 * seconds);
		using (var w = new BinaryWriter(File.Create(path)))
		{
			w.Write("RIFF".ToCharArray()); w.Write(36 + n); w.Write("WAVEfmt ".ToCharArray());
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
			w.Write("data".ToCharArray()); w.Write(n); w.Write(new byte[n]);
		}
	}

	static void Png(string path, int w, int h)
	{
		using (var b = new System.Drawing.Bitmap(w, h)) b.Save(path, System.Drawing.Imaging.ImageFormat.Png);
	}

	/// <summary>
	/// The camera object starts inactive so the tests, or EnterExit, decide when it runs; the two
	/// views differ only by 0.5 in x, which makes a view switch visible in transform.position.
	/// </summary>
	cameraPC PcCamera(GameObject playerCamera)
	{
		var go = Make("PCCamera", false);
		var pc = go.AddComponent<cameraPC>();
		pc._camera = go.AddComponent<Camera>();
		pc.speed = 20;
		pc.minFov = 30;
		pc.maxFov = 70;
		pc.scrollSens = 10;
		pc.camPos = new[] { Make("view0").transform, Make("view1").transform };
		pc.camPos[0].position = new Vector3(0, 1.2f, 2.6f);
		pc.camPos[1].position = new Vector3(0.5f, 1.2f, 2.6f);
		pc.camScript = playerCamera;
		return pc;
	}

	[Fact]
	public void SitsAtThePcAndGetsUp()
	{
		var c = Player();
		var pc = Usable(1.2f, "pc");
		var ee = pc.AddComponent<EnterExit>();
		ee.controller = c;
		ee.playerCamera = c._cam.gameObject;
		ee.pcCamera = PcCamera(c._cam.gameObject);
		// One press of E both enters the PC and hands control over: the player controller and its
		// camera turn off at once.
		Click("E");
		Assert.True(ee.IsENTER);
		Assert.False(c.enabled);
		Assert.False(c._cam.gameObject.activeSelf);
		Host.Run(1);
		Assert.Equal(ee.pcCamera.camPos[0].position, ee.pcCamera.transform.position);
		// Leaving is delayed, so IsENTER is still true straight after Cancel and only flips once a
		// second has run.
		Click("Cancel");
		Assert.True(ee.IsENTER);
		Host.Run(1);
		Assert.False(ee.IsENTER);
		Assert.True(c.enabled);
		Assert.True(c._cam.gameObject.activeSelf);
		Assert.False(ee.pcCamera.gameObject.activeSelf);
	}

	[Fact]
	public void PcCameraCyclesViewsAndZooms()
	{
		var pc = PcCamera(Make("head"));
		pc.gameObject.SetActive(true);
		Click("X");
		Host.Run(1);
		Assert.Equal(pc.camPos[1].position, pc.transform.position);
		Click("X");
		Host.Run(1);
		Assert.Equal(pc.camPos[0].position, pc.transform.position);
		// One frame of scroll 1 takes the field of view to 50, holding it for 0.1 s pins it at
		// minFov 30, and a scroll of -10 pins it at maxFov 70.
		Host.SetAxis("Mouse ScrollWheel", 1);
		Host.Frame();
		Assert.Equal(50f, pc._camera.fieldOfView);
		Host.Run(0.1f);
		Assert.Equal(30f, pc._camera.fieldOfView);
		Host.SetAxis("Mouse ScrollWheel", -10);
		Host.Frame();
		Assert.Equal(70f, pc._camera.fieldOfView);
	}

	/// <summary>
	/// Each icon is a tagged 100 by 100 trigger area, so the cursor must land within 50 units of
	/// its centre to hit it.
	/// </summary>
	static GameObject Icon(string tag, float x, float y)
	{
		var go = Make(tag, true, tag);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
		return go;
	}

	[Fact]
	public void CursorMovesClicksByTagAndDragsIcons()
	{
		var click = MainSound();
		var folders = Make("folders");
		var m = Make("cursor", false).AddComponent<MouseScript>();
		m._slider = Ui<Slider>();
		m.folders = folders.transform;
		m.mouseObj = Make("mouse").transform;
		m.gameObject.SetActive(true);
		var window = Make("window", false);
		var app = Icon("xApp", 300, 0);
		app.AddComponent<FileOpen>().file = window;
		var close = Icon("xAppClose", -300, 0);
		close.AddComponent<FileOpen>().file = window;
		var icon = Icon("xEditor", 0, 300);
		icon.transform.SetParent(folders.transform);

		// One third of a second at Mouse X 1 moves the cursor 300 units, which is 15 units per
		// frame per unit of axis; later inputs are written as distance / 15 for a single frame.
		Host.SetAxis("Mouse X", 1);
		Host.Run(1f / 3);
		Host.SetAxis("Mouse X", 0);
		Assert.Equal(new Vector3(300, 0, 0), m.transform.localPosition);
		Click("Fire1");
		Assert.True(window.activeSelf);
		Assert.Single(click.OneShots);

		// A -1500 step from 300 would reach -1200, so the -1050 result shows the cursor is held at
		// a left limit; the following +750 step lands it on the close icon at -300.
		Host.SetAxis("Mouse X", -100);
		Host.Frame();
		Host.SetAxis("Mouse X", 0);
		Assert.Equal(-1050f, m.transform.localPosition.x);
		Host.SetAxis("Mouse X", 750f / 15);
		Host.Frame();
		Host.SetAxis("Mouse X", 0);
		Click("Fire1");
		Assert.False(window.activeSelf);

		// A 300 by 300 step puts the cursor on the folder icon at (0, 300); holding Fire1
		// reparents the icon to the cursor, a further 150-unit move carries it, and releasing
		// returns it to the folders transform at y 450.
		Host.SetAxis("Mouse X", 300f / 15);
		Host.SetAxis("Mouse Y", 300f / 15);
		Host.Frame();
		Host.SetAxis("Mouse X", 0);
		Host.SetAxis("Mouse Y", 0);
		Host.Press("Fire1");
		Host.Frame();
		Assert.Same(m.transform, icon.transform.parent);
		Host.SetAxis("Mouse Y", 10);
		Host.Frame();
		Host.SetAxis("Mouse Y", 0);
		Host.Release("Fire1");
		Host.Frame();
		Assert.Same(folders.transform, icon.transform.parent);
		Assert.Equal(450f, icon.transform.position.y);

		// A negative sensitivity is raised to a floor of 5 on the slider.
		m.SetSens(-50);
		Assert.Equal(5f, m._slider.value);
	}

	[Fact]
	public void SettingsAppStepsVolumeSensitivityAndOption()
	{
		var speaker = MainSound();
		var cursor = Ui<MouseScript>("cursor");
		cursor._slider = Ui<Slider>();
		// Each settings button is a PCsettings whose Positive flag picks the step direction and
		// whose target object receives the change named by the Action message.
		PCsettings Button(GameObject target, bool positive)
		{
			var b = Make("button").AddComponent<PCsettings>();
			b.img = Ui<Image>();
			b._Object = target;
			b.Positive = positive;
			return b;
		}
		var louder = Button(speaker.gameObject, true);
		// Stepping up from full volume stays at 1, and the button image darkens to alpha 120, then
		// returns to 90 after 0.2 s.
		louder.SendMessage("Action", "Volume");
		Assert.Equal(1f, speaker.volume);
		Assert.Equal((Color)new Color32(0, 0, 0, 120), louder.img.color);
		Host.Run(0.2f);
		Assert.Equal((Color)new Color32(0, 0, 0, 90), louder.img.color);
		Button(speaker.gameObject, false).SendMessage("Action", "Volume");
		Assert.Equal(0.95f, speaker.volume, 4);
		Assert.Equal(0.95f, speaker.GetComponent<PCAudioSource>()._slider.value, 4);
		Button(cursor.gameObject, true).SendMessage("Action", "Sens");
		Assert.Equal(20f, cursor._slider.value);
		var panel = Make("panel");
		var animator = panel.AddComponent<Animator>();
		var option = Button(panel, true);
		// The Option action toggles the animator bool, so two sends return it to false.
		option.SendMessage("Action", "Option");
		Assert.True(animator.GetBool("xOption"));
		option.SendMessage("Action", "Option");
		Assert.False(animator.GetBool("xOption"));
	}

	/// <summary>
	/// Bank and SteamAchievements are added first because the lottery charges the bank and unlocks
	/// an achievement on a win.
	/// </summary>
	Lottery Lotto()
	{
		Add<Bank>();
		Add<SteamAchievements>();
		var l = Make("lottery").AddComponent<Lottery>();
		l.EndScreen = Make("end", false);
		l.WINsalute = Make("salute", false);
		l.TIPS_DREAM = Make("dream", false);
		l.TIPS_BetterNextTime = Make("better", false);
		l.TIPS_NoHaveMoney = Make("poor", false);
		l.LuckyText = Ui<Text>();
		l.PCaudio = Make("pcaudio").AddComponent<AudioSource>();
		l.EnableObject();
		return l;
	}

	/// <summary>
	/// Searches upward from seed 0 for the first seed whose draws satisfy the predicate; reseeding
	/// with the returned value then replays that same sequence of Random.Range results.
	/// </summary>
	static int SeedFor(Func<bool> draw)
	{
		for (int seed = 0; ; seed++)
		{
			UnityEngine.Random.InitState(seed);
			if (draw()) return seed;
		}
	}

	[Fact]
	public void LotteryNeedsMoneyDrawsAndPaysTheAchievement()
	{
		var l = Lotto();
		Assert.True(l.TIPS_DREAM.activeSelf);
		// With an empty bank the lottery shows the no-money tip instead of drawing.
		l.SendMessage("Action", 0);
		Assert.True(l.TIPS_NoHaveMoney.activeSelf);
		Bank.Instance.AddMoney(1000);
		l.SendMessage("Action", 0);
		Assert.Equal(1000, Bank.Instance.GetCurrentMoney());
		Host.Run(0.8f);
		// The chosen seed makes the first Random.Range(0, 10) differ from 7, so the draw cannot
		// produce the winning 7-7-7.
		UnityEngine.Random.InitState(SeedFor(() => UnityEngine.Random.Range(0, 10) != 7));
		l.SendMessage("Action", 0);
		l.SendMessage("Action", 0);
		// The two back-to-back actions leave the balance at 500, down from 1000.
		Assert.Equal(500, Bank.Instance.GetCurrentMoney());
		Host.Run(1.4f);
		Assert.Matches(@"^\d-\d-\d$", l.LuckyText.text);
		Assert.True(l.TIPS_BetterNextTime.activeSelf);
		Assert.False(l.EndScreen.activeSelf);
		Host.Run(3);
		// This seed makes the first three Random.Range(0, 10) calls all return 7, which forces a
		// win and the end screen.
		UnityEngine.Random.InitState(SeedFor(() => Enumerable.Range(0, 3).All(i => UnityEngine.Random.Range(0, 10) == 7)));
		l.SendMessage("Action", 0);
		Host.Run(1.4f);
		Assert.Equal("7-7-7", l.LuckyText.text);
		Assert.True(l.EndScreen.activeSelf && l.WINsalute.activeSelf);
		Assert.Equal(0, Bank.Instance.GetCurrentMoney());
		bool unlocked;
		Steamworks.SteamUserStats.GetAchievement("ACHIEVEMENT_10", out unlocked);
		Assert.True(unlocked);
	}

	BugClicker Clicker()
	{
		var go = Make("clicker", false);
		var b = go.AddComponent<BugClicker>();
		b.RedScore = Ui<Text>("red");
		b.BlueScore = Ui<Text>("blue");
		b.button = Make("button");
		b.button.AddComponent<Animator>();
		b.delayObj = Make("delay");
		b.delayObj.AddComponent<Animator>();
		b.SpiderCOLOR = Ui<Image>();
		b.AlliesSelectScreen = Make("select", false);
		b.BodyScreen = Make("body");
		go.SetActive(true);
		return b;
	}

	/// <summary>
	/// Polls for up to 500 rounds of 10 ms, advancing one frame each time, so asynchronous web
	/// replies get a few seconds to arrive; it returns quietly on timeout and the following assert
	/// reports the failure.
	/// </summary>
	static void Wait(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++) { Thread.Sleep(10); Host.Frame(); }
	}

	static HttpListener Scoreboard(string token)
	{
		// Binding to port 0 lets the OS pick a free loopback port, which is then released and
		// reused both for the http_proxy setting and for the scoreboard server, so the game's HTTP
		// calls reach the local server.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		return global::Scoreboard.Program.Start(port, token);
	}

	[Fact]
	public void TeamClickerPostsKillsToTheScoreboard()
	{
		using (var server = Scoreboard("YOUR_TOKEN_HERE"))
		{
			var b = Clicker();
			Assert.True(b.AlliesSelectScreen.activeSelf);
			// The clicker fetches both team scores when it starts, so both read 0 before any kill.
			Wait(() => b.RedScore.text == "0" && b.BlueScore.text == "0");
			Assert.Equal("0", b.RedScore.text);
			b.SelectAllies(0);
			Assert.Equal("RED", PlayerPrefs.GetString("Allies"));
			Assert.Equal((Color)new Color32(220, 0, 0, 255), b.SpiderCOLOR.color);
			// The second kill falls inside the delay window: only one sDelay trigger fires and the
			// red score rises to 1, not 2.
			b.KILL_SPIDER(0);
			b.KILL_SPIDER(0);
			Assert.Equal(1, b.delayObj.GetComponent<Animator>().GetTrigger("sDelay"));
			Wait(() => b.RedScore.text == "1");
			Assert.Equal("1", b.RedScore.text);
			// After 5.1 s the kill animation has cleared and a third kill is counted again.
			Host.Run(5.1f);
			Assert.False(b.button.GetComponent<Animator>().GetBool("sKilled"));
			b.KILL_SPIDER(0);
			Wait(() => b.RedScore.text == "2");
			Assert.Equal("2", b.RedScore.text);

			// Because the team choice is saved in PlayerPrefs, reactivating the clicker skips the
			// team selection screen.
			b.gameObject.SetActive(false);
			b.gameObject.SetActive(true);
			Assert.False(b.AlliesSelectScreen.activeSelf);
		}
	}

	[Fact]
	public void RefusedTokenOrNoServerShowsTheConnectionError()
	{
		const string error = "Connection error, please try later!";
		// The server is started with a different token from the accepted case, so the kill post is
		// refused and the error text replaces the blue score.
		var server = Scoreboard("another token");
		PlayerPrefs.SetString("Allies", "BLUE");
		var b = Clicker();
		Wait(() => b.BlueScore.text == "0");
		b.KILL_SPIDER(0);
		Wait(() => b.BlueScore.text == error);
		Assert.Equal(error, b.BlueScore.text);
		server.Close();
		// With the server closed, waiting 15.1 s lets the next score request fail, so the red
		// score shows the same error.
		Host.Run(15.1f);
		Wait(() => b.RedScore.text == error);
		Assert.Equal(error, b.RedScore.text);
	}

	MusicApp Player(string dir)
	{
		var speaker = MainSound();
		var m = Make("music", false).AddComponent<MusicApp>();
		m.CurrentTime = Ui<Text>();
		m.CurrentTitle = Ui<Text>();
		m.TrackLengh = Ui<Text>();
		m.PlayObject = Make("play");
		m.PauseObject = Make("pause", false);
		m.MusicAppIcon = Make("icon");
		m.danceAnimator = Make("dancer").AddComponent<Animator>();
		m.gameObject.SetActive(true);
		Host.Frame();
		return m;
	}

	[Fact]
	public void MusicPlayerListsPlaysPausesAndSteps()
	{
		string dir = Folder();
		// Two clips of 2 s and 65 s give distinct lengths to check; the text file must be ignored,
		// so only two clips load.
		Wav(Path.Combine(dir, "Music", "a.wav"), 2);
		Wav(Path.Combine(dir, "Music", "b.wav"), 65);
		File.WriteAllText(Path.Combine(dir, "Music", "notes.txt"), "x");
		var m = Player(dir);
		Assert.Equal(2, m.Clips.Count);
		// The order of Files is not fixed, so the test looks up the index of a.wav rather than
		// assuming it.
		int a = m.Files.FindIndex(f => f.EndsWith("a.wav"));
		Assert.Equal(2f, m.Clips[a].length, 3);
		m.PlayNextSong(a);
		Assert.Equal("a", m.CurrentTitle.text);
		Assert.True(m.PauseObject.activeSelf);
		Host.Run(1.2f);
		Assert.Equal("0:01 / 0:02", m.CurrentTime.text);
		// At 2.4 s the 2-second clip has ended and playback moves on to b, which shows 65 s as
		// 1:05.
		Host.Run(1.2f);
		Assert.Equal("b", m.CurrentTitle.text);
		Assert.Equal("0:00 / 1:05", m.CurrentTime.text);
		Host.Run(1.5f);
		// b has played about 0.4 + 1.5 = 1.9 s when paused; three paused seconds add nothing, and
		// 0.7 s more after resuming gives 2.6 s, shown as 0:02.
		m.PlayPause(0);
		Assert.True(m.PlayObject.activeSelf);
		Host.Run(3);
		Assert.EndsWith("b", m.CurrentTitle.text);
		m.PlayPause(0);
		Host.Run(0.7f);
		Assert.Equal("0:02 / 1:05", m.CurrentTime.text);
		// With two tracks, stepping forward from b wraps to a and stepping back returns to b.
		m.PlayNextSong(1);
		Assert.EndsWith("a", m.CurrentTitle.text);
		m.PlayNextSong(-1);
		Assert.EndsWith("b", m.CurrentTitle.text);
		m.DisableApp();
		Assert.False(m.danceAnimator.GetBool("isDance"));
		m.AddMusicFolderOpen(0);
		Assert.Contains("OpenURL: " + Path.Combine(dir, "Music"), Host.Log);
	}

	[Theory]
	[InlineData("empty")]
	[InlineData("missing")]
	[InlineData("notes.txt")]
	public void FoldersWithoutMediaHideTheAppIcons(string folders)
	{
		string dir = Folder();
		// Covers three cases: subfolders that are deleted, left empty, or holding only a non-media
		// file; in each, both app icons must be hidden.
		foreach (string sub in new[] { "Music", "Images" })
			if (folders == "missing") Directory.Delete(Path.Combine(dir, sub));
			else if (folders != "empty") File.WriteAllText(Path.Combine(dir, sub, folders), "x");
		var m = Player(null);
		Assert.False(m.MusicAppIcon.activeSelf);
		var g = Make("gallery", false).AddComponent<ImagesGet>();
		g.ImgAppIcon = Make("icon");
		g.gameObject.SetActive(true);
		Host.Frame();
		Assert.False(g.ImgAppIcon.activeSelf);
	}

	[Fact]
	public void GalleryWallpaperAndMonitorPictures()
	{
		string dir = Folder();
		Png(Path.Combine(dir, "Images", "a.png"), 40, 30);
		Png(Path.Combine(dir, "Images", "b.png"), 20, 10);
		File.WriteAllText(Path.Combine(dir, "Images", "c.JPG"), "skipped");
		var screen = Make("screen").AddComponent<MeshRenderer>();
		var g = Make("gallery", false).AddComponent<ImagesGet>();
		g.ImgAppIcon = Make("icon");
		g.PreviewImage = Ui<Image>();
		g._render = new Renderer[] { screen };
		var wall = Make("wall", false).AddComponent<backgroundImage>();
		wall._render = new Renderer[] { Make("desktop").AddComponent<MeshRenderer>() };
		wall._img = g;
		wall.defaultTexture = new Texture2D(1, 1);
		Png(Path.Combine(dir, "wall.png"), 64, 48);
		// The wallpaper component reads this current-user registry value, so the 64-pixel-wide
		// file becomes the desktop texture.
		Registry.SetValue("HKEY_CURRENT_USER\\Control Panel\\Desktop", "Wallpaper", Path.Combine(dir, "wall.png"));
		g.gameObject.SetActive(true);
		wall.gameObject.SetActive(true);
		Host.Frame();
		Assert.Equal(64, wall._render[0].material.mainTexture.width);
		Assert.Equal(3, g.typTexture.Count);
		int first = g.PreviewImage.sprite.texture.width;
		g.BackImage();
		Assert.Equal(64, g.PreviewImage.sprite.texture.width);
		g.NextImage();
		g.NextImage();
		Assert.NotEqual(first, g.PreviewImage.sprite.texture.width);
		g.SetImage();
		Assert.Same(g.PreviewImage.sprite.texture, screen.material.mainTexture);
		Assert.Same(screen.material.mainTexture, screen.material.GetTexture("_EmissionMap"));

		// After the value is removed, a fresh wallpaper component falls back to its default
		// texture.
		Registry.CurrentUser.CreateSubKey("Control Panel\\Desktop").DeleteValue("Wallpaper", false);
		var plain = Make("plain", false).AddComponent<backgroundImage>();
		plain._render = new Renderer[] { Make("desktop2").AddComponent<MeshRenderer>() };
		plain.defaultTexture = wall.defaultTexture;
		plain.gameObject.SetActive(true);
		Host.Frame();
		Assert.Same(wall.defaultTexture, plain._render[0].material.mainTexture);

		var monitors = Make("monitors", false).AddComponent<GetImage>();
		// Each monitor RawImage is filled from this one 20-pixel-wide file; the disabled third
		// monitor is re-enabled once it gets the texture.
		monitors._path = Path.Combine(dir, "Images", "b.png");
		monitors.monitor1 = Ui<RawImage>();
		monitors.monitor2 = Ui<RawImage>();
		monitors.monitor3 = Ui<RawImage>();
		monitors.monitor3.enabled = false;
		monitors.gameObject.SetActive(true);
		Host.Frame();
		Assert.Equal(20, monitors.monitor3.texture.width);
		Assert.True(monitors.monitor3.enabled);
		Assert.Same(monitors.monitor1.texture, monitors.monitor2.texture);
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void NewsHeadlinesInTheSetLanguage(int language, bool russian)
	{
		Make("lang").AddComponent<LangManager>().Lang_status = language;
		var n = Make("news", false).AddComponent<NEWS>();
		n.NewsScreen = Make("screen", false);
		n.NewsTEXT = Ui<Text>();
		n.aSource = n.gameObject.AddComponent<AudioSource>();
		n.gameObject.SetActive(true);
		Host.Frame();
		n.StartNews();
		// Stepping 0.05 s at a time, no headline shows within 27 s, but one appears by 28 s.
		Host.Run(27, 0.05f);
		Assert.False(n.NewsScreen.activeSelf);
		Host.Run(1, 0.05f);
		Assert.True(n.NewsScreen.activeSelf);
		Assert.NotEqual(string.Empty, n.NewsTEXT.text);
		// The headline contains Cyrillic letters exactly when the language status is 1.
		Assert.Equal(russian, n.NewsTEXT.text.Any(ch => ch >= 'А' && ch <= 'я'));
		n.StopNEWS();
		n.NewsScreen.SetActive(false);
		// After StopNEWS, 40 more seconds pass without the screen coming back.
		Host.Run(40, 0.5f);
		Assert.False(n.NewsScreen.activeSelf);
	}

	[Fact]
	public void TwitchFormChecksSavesConnectsAndDisconnects()
	{
		Folder();
		var t = Make("twitch", false).AddComponent<twSetup>();
		t.usernameField = Ui<InputField>("name");
		t.tokenField = Ui<InputField>("token");
		t.twitchManager = Make("manager", false);
		t.gameObject.SetActive(true);
		// A blank name tilts the name field by -1 degree as a rejection cue, and 0.2 s later it is
		// upright again.
		t.usernameField.text = " ";
		t.TwitchConnect();
		Assert.Equal(Quaternion.Euler(0, 0, -1), t.usernameField.transform.rotation);
		Host.Run(0.2f);
		Assert.Equal(Quaternion.identity, t.usernameField.transform.rotation);
		t.usernameField.text = "viewer";
		t.TwitchConnect();
		Assert.Equal(Quaternion.Euler(0, 0, -1), t.tokenField.transform.rotation);
		Assert.False(t.twitchManager.activeSelf);
		t.tokenField.text = "oauth:abc";
		t.TwitchConnect();
		Assert.True(t.twitchManager.activeSelf);
		// Saved preferences land in PlayerPrefs.txt in the test folder, one tab-separated line per
		// key with a type marker.
		Assert.Contains("s\tTwitchUserName\tviewer", File.ReadAllLines("PlayerPrefs.txt"));
		t.TwitchDisconnect();
		Assert.False(t.twitchManager.activeSelf);
		t.usernameField.text = t.tokenField.text = string.Empty;
		t.gameObject.SetActive(false);
		// Reactivating the form refills the fields from saved preferences, so the cleared token
		// comes back.
		t.gameObject.SetActive(true);
		Assert.Equal("oauth:abc", t.tokenField.text);
		t.GetToken();
		Assert.Contains("OpenURL: https://twitchapps.com/tmi/", Host.Log);
	}
}
