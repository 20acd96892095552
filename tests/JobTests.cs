/*
 * Drives the game's scenes through typed commands (screen, load, tap, key, wait, show) sent to
 * Host.Run. It then checks the resulting objects, sprite names, colours, positions, stored
 * settings and console log. The static constructor sends console output into one shared writer and
 * boots the host before any test runs. Open sets the sound flags, sizes the screen and loads a
 * scene, so each test starts from a known screen. The log, the settings, Exchange's colour and the
 * engine are all static, so the assembly attribute runs the tests one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs through the host, as a user types them. The engine's state is static: the root is built once a run
// and each test opens its scene.
public class JobTests {
	/// <summary>
	/// Shared by every test; Run empties it before each batch, so a returned string holds only that
	/// batch's output.
	/// </summary>
	static readonly StringWriter log = new StringWriter();

	/// <summary>
	/// Runs once, before the class is first used, and captures output before Boot so nothing the
	/// host writes escapes the log.
	/// </summary>
	static JobTests() {
		Console.SetOut(log);
		Host.Boot();
	}

	// Runs the commands and returns what they logged; no message may go unheard and no handler may fail.
	static string Run(params string[] commands) {
		log.GetStringBuilder().Clear();
		foreach (var c in commands) Host.Run(c);
		// The match is a case-sensitive substring, so any logged word containing "error" fails the
		// batch.
		Assert.DoesNotContain("error", log.ToString());
		return log.ToString();
	}

	/// <summary>
	/// Both flags are set before the load so the scene reads them as it starts. EffectSound is
	/// reset to 1 each time, so a test that turned effects off cannot leave them off for the next.
	/// The default screen is 640 by 960.
	/// </summary>
	static string Open(string scene, string screen = "640 960", int music = 1) {
		UserData.getInstance().MusicSound = music;
		UserData.getInstance().EffectSound = 1;
		return Run("screen " + screen, "load " + scene);
	}

	/// <summary>
	/// GameObject.Find returns null when nothing matches, which the Assert.Null checks rely on;
	/// Sprite and Position then throw instead.
	/// </summary>
	static GameObject Find(string name) { return GameObject.Find(name); }
	static tk2dBaseSprite Sprite(string name) { return Find(name).GetComponent<tk2dBaseSprite>(); }
	static Vector3 Position(string name) { return Find(name).transform.localPosition; }
	static AudioSource Music() { return Find("Itself").GetComponent<ItselfAudio>().music; }

	[Fact]
	public void HomeOpens() {
		var text = Open("home", "768 1024");
		Assert.Null(Find("mask"));
		// At 768 by 1024 the outer buttons sit mirrored at x = -2.7 and 2.7; precision 3 compares
		// after rounding to three decimals.
		Assert.Equal(-2.7f, Position("buttonSoundEffect").x, 3);
		Assert.Equal(2.7f, Position("buttonDraw").x, 3);
		Assert.Equal("home_musicON", Sprite("buttonSoundMusic").spriteName);
		Assert.Equal("home_effectON", Sprite("buttonSoundEffect").spriteName);
		// Any of bg1 to bg8 passes, so the check does not depend on which track was picked, only
		// that it loops.
		Assert.Matches(@"audio: play bg[1-8] \(loop\)", text);
		Assert.Contains("phone: UTAshowAll", text);
		Assert.Contains("phone: UTAshowQQqun HomeControl", text);
	}

	[Fact]
	public void GroupBadgeShowsTheNumberAndZeroHidesIt() {
		// The variable is process-wide, so it is cleared before the second Open; with it gone, the
		// "qq" object is expected to be absent.
		Environment.SetEnvironmentVariable("QQ_GROUP", "123456");
		Open("home");
		Assert.Equal("123456", Find("num").GetComponent<tk2dTextMesh>().text);
		Environment.SetEnvironmentVariable("QQ_GROUP", null);
		Open("home");
		Assert.Null(Find("qq"));
	}

	[Fact]
	public void MusicOffAtStart() {
		var text = Open("home", music: 0);
		Assert.Equal("home_musicOFF", Sprite("buttonSoundMusic").spriteName);
		Assert.DoesNotContain("play bg", text);
		Assert.False(Music().isPlaying);
	}

	[Fact]
	public void TitleLettersPulse() {
		Open("home");
		var before = Sprite("h1").color;
		// Only the hue is checked: h1 has full green and equal red and blue, h2 full red and
		// green, h3 full red and equal green and blue, so any brightness of the pulse passes.
		Run("wait 0.5");
		Color green = Sprite("h1").color, yellow = Sprite("h2").color, red = Sprite("h3").color;
		Assert.NotEqual(before, green);
		Assert.True(green.g == 1 && green.r == green.b && yellow.r == 1 && yellow.g == 1 && red.r == 1 && red.g == red.b);
	}

	[Fact]
	public void MusicToggle() {
		Open("home");
		Run("tap HomeControl onSoundMusic");
		Assert.Equal(0, UserData.getInstance().MusicSound);
		Assert.Equal("home_musicOFF", Sprite("buttonSoundMusic").spriteName);
		Assert.False(Music().isPlaying);
		Run("tap HomeControl onSoundMusic");
		Assert.Equal(1, UserData.getInstance().MusicSound);
		Assert.Equal("home_musicON", Sprite("buttonSoundMusic").spriteName);
		// The second tap must restart the same track, named from the static ItselfAudio.bgNum.
		Assert.Equal("bg" + ItselfAudio.bgNum, Music().clip.name);
		Assert.True(Music().isPlaying);
	}

	[Fact]
	public void EffectsToggle() {
		Open("home");
		Run("tap HomeControl onSoundEffect");
		Assert.Equal(0, UserData.getInstance().EffectSound);
		Assert.Equal("home_effectOFF", Sprite("buttonSoundEffect").spriteName);
		Run("tap HomeControl onSoundEffect");
		Assert.Equal(1, UserData.getInstance().EffectSound);
		Assert.Equal("home_effectON", Sprite("buttonSoundEffect").spriteName);
	}

	[Fact]
	public void DrawingOpensWithAClick() {
		Open("home");
		Assert.Contains("audio: play button", Run("tap HomeControl onPen"));
		Assert.Equal("drawGame", Application.loadedLevelName);
	}

	[Fact]
	public void ColouringOpensWithoutAClickWhenEffectsAreOff() {
		Open("home");
		Run("tap HomeControl onSoundEffect");
		Assert.DoesNotContain("audio: play button", Run("tap HomeControl onColor"));
		Assert.Equal("selectColor", Application.loadedLevelName);
	}

	[Fact]
	public void HomeBackAsksThePlatform() {
		Open("home");
		Assert.Contains("phone: UTAopenBack", Run("tap HomeControl onBack"));
	}

	[Theory]
	[InlineData("Escape")]
	[InlineData("A")]
	public void HomeKeyAsksForTheExitPrompt(string key) {
		Open("home");
		// On the home screen, both Escape and A are expected to raise the exit prompt.
		Assert.Contains("phone: UTAshowExitAD", Run("key " + key));
	}

	[Fact]
	public void EscapeReachesTheLastScreenButNotWhileLocked() {
		Open("home");
		Open("colorGame");
		// Tapping onPic starts the stamp slide, which locks input, so this Escape must neither
		// prompt nor open the share panel. After 0.3 s the lock is gone and A opens the share
		// panel.
		Assert.DoesNotContain("UTAshowExitAD", Run("tap PanelTop onPic", "key Escape"));
		Assert.Null(Find("panel_share(Clone)"));
		Run("wait 0.3", "key A");
		Assert.NotNull(Find("panel_share(Clone)"));
	}

	[Fact]
	public void PersistentRootSurvivesSceneLoads() {
		// Taken before this test loads anything, since Boot already built the root. Both loads
		// must keep that same object and the "locker"-tagged one, and drop drawGame's
		// PanelTopDraw.
		var root = Find("Itself");
		Open("drawGame");
		Open("home");
		Assert.Same(root, Find("Itself"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("locker"));
		Assert.Null(Find("PanelTopDraw"));
	}

	[Fact]
	public void ColouringOpens() {
		var text = Open("colorGame", "768 1024");
		Assert.Equal(-2.7f, Position("buttonBack").x, 3);
		Assert.Equal(2.7f, Position("buttonShare").x, 3);
		Assert.Equal(new Color(93 / 255f, 1, 180 / 255f), Sprite("penColorDown").color);
		Assert.Contains("phone: UTAshowProgress", text);
		Assert.Contains("phone: UTAshowTableScreen", text);
	}

	[Fact]
	public void ColouringBackPromptsThenLeaves() {
		Open("colorGame");
		Run("tap PanelTop onBack");
		// show logs a component's fields as Type.field = value. createBy is 1 from colouring and 2
		// from drawing; the second back leaves for selectColor.
		Assert.Contains("PanelShare.createBy = 1", Run("show panel_share(Clone)"));
		Run("tap PanelTop onBack");
		Assert.Equal("selectColor", Application.loadedLevelName);
	}

	[Fact]
	public void ColouringPenOpensThePanelAndLeavesStampMode() {
		Open("colorGame");
		Run("tap PanelTop onPen");
		Assert.Contains("PanelPen.pt = Crayon", Run("show panel_pen(Clone)"));
		// The waits let each slide and its lock finish. Afterwards Pen is kept, paintType is back
		// to 0 and the panels are reversed from stamp mode: stamps down at -5.7, colours up at
		// -4.2.
		Run("tap panel_pen(Clone) onSelect Pen", "tap PanelTop onPic", "wait 0.3", "tap PanelTop onPen", "wait 0.3");
		Assert.Contains("PanelPen.pt = Pen", Run("show panel_pen(Clone)"));
		Assert.Contains("PanelBan.paintType = 0", Run("show panel_ban"));
		Assert.Equal(-5.7f, Position("panel_downPic").y, 3);
		Assert.Equal(-4.2f, Position("panel_downColor").y, 3);
	}

	[Fact]
	public void StampsSlideThePanelsWhileInputIsLocked() {
		Open("colorGame");
		// At 0.1 s the slide is still running and input is locked; by 0.25 s in total it has
		// ended. A second onPic while in stamp mode keeps the stamp panel up rather than toggling
		// back.
		Run("tap PanelTop onPic", "wait 0.1");
		Assert.True(LockScreen.getInstance().isLocking());
		Assert.Contains("PanelBan.paintType = 1", Run("show panel_ban"));
		Run("wait 0.15");
		Assert.False(LockScreen.getInstance().isLocking());
		Assert.Contains("PanelBan.pause = False", Run("show panel_ban"));
		Assert.Equal(-4.2f, Position("panel_downPic").y, 3);
		Assert.Equal(-5.7f, Position("panel_downColor").y, 3);
		Run("tap PanelTop onPic", "wait 0.3");
		Assert.Equal(-4.2f, Position("panel_downPic").y, 3);
		Assert.False(LockScreen.getInstance().isLocking());
	}

	[Fact]
	public void ColouringEraserUntilAPenIsPicked() {
		Open("colorGame");
		Run("tap PanelTop onEaser");
		Assert.Contains("PanelBan.easer = True", Run("show panel_ban"));
		// Picking a pen ends eraser mode, even when it is Crayon again.
		Run("tap PanelTop onPen", "tap panel_pen(Clone) onSelect Crayon");
		Assert.Contains("PanelBan.easer = False", Run("show panel_ban"));
	}

	[Fact]
	public void ColouringShare() {
		Open("colorGame");
		Run("tap PanelTop onShare");
		Assert.Contains("phone: UTAshare 1", Run("tap panel_share(Clone) onShare"));
	}

	[Fact]
	public void ColouringPicksChangeTheToolbar() {
		Open("colorGame");
		// The pen panel closes on its own once a pen is selected. Pen shows coloring_lb and
		// coloring_lbd with the swatch tinted red and turned -30 degrees; Crayon swaps the sprite
		// and rotation but keeps the colour.
		Run("tap panel_downColor onSelect 255,0,0", "tap PanelTop onPen", "tap panel_pen(Clone) onSelect Pen", "tap panel_downPic onSelect stamp_5");
		Assert.Null(Find("panel_pen(Clone)"));
		Assert.Equal("coloring_lb", Sprite("penColorUp").spriteName);
		Assert.Equal("coloring_lbd", Sprite("penColorDown").spriteName);
		Assert.Equal(Color.red, Sprite("penColorDown").color);
		Assert.Equal(-30, Find("penColorDown").transform.localEulerAngles.z);
		Assert.Equal("stamp_5", Sprite("pic").spriteName);
		Run("tap PanelTop onPen", "tap panel_pen(Clone) onSelect Crayon");
		Assert.Equal("coloring_suys", Sprite("penColorDown").spriteName);
		Assert.Equal(0, Find("penColorDown").transform.localEulerAngles.z);
		Assert.Equal(Color.red, Sprite("penColorDown").color);
	}

	[Fact]
	public void DrawingOpens() {
		// This static colour outlives tests, so it is set here before the load; the Double pen
		// test leaves it red.
		Exchange.drawSaveColorSingleC = Color.green;
		Open("drawGame", "768 1024");
		// The panel grows by 1.125 and its parts shrink by the same factor: the frame height 960 /
		// 1.125 ≈ 853.33 and p3's y -4.6 / 1.125 ≈ -4.089.
		Assert.Equal(1.125f, Find("PanelTopDraw").transform.localScale.x, 3);
		Assert.Equal(960 / 1.125f, ((tk2dSlicedSprite)Sprite("bgKuang")).dimensions.y, 2);
		Assert.Equal(-4.6f / 1.125f, Position("p3").y, 3);
		Assert.Contains("PanelBan.size = (610, 915)", Run("show panel_ban"));
		Assert.Equal("draw_qbicd", Sprite("penColorDown").spriteName);
		Assert.Equal(Color.green, Sprite("penColorDown").color);
	}

	[Fact]
	public void DrawingBackPromptsThenGoesHome() {
		Open("drawGame");
		Run("key Escape");
		Assert.Contains("PanelShare.createBy = 2", Run("show panel_share(Clone)"));
		Run("tap PanelTopDraw onBack");
		Assert.Equal("home", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("Single", "draw_qbic", true, false)]
	[InlineData("Single2", "draw_fbic", true, false)]
	[InlineData("Double", "draw_ssic", true, true)]
	[InlineData("Light", "draw_ygbic", true, false)]
	[InlineData("Color", "draw_sbic", false, false)]
	public void DrawingPenPanelSetsTheIcons(string pen, string icon, bool swatch, bool swatch2) {
		// Double shows both swatches, Color shows none and the others show one. Reopening the
		// panel must report the pen that was picked.
		Open("drawGame");
		Run("tap PanelTopDraw onPen", "tap panel_drawPen(Clone) onSelect " + pen, "tap panel_drawPen(Clone) onClose");
		Assert.Equal(icon, Sprite("penColorUp").spriteName);
		Assert.Equal(swatch, Find("penColorDown") != null);
		Assert.Equal(swatch2, Find("penColorDown2") != null);
		Run("tap PanelTopDraw onPen");
		Assert.Contains("PanelDrawPen.penType = " + pen, Run("show panel_drawPen(Clone)"));
	}

	[Fact]
	public void DoublePenTintsTheFirstSwatchWithTheSecondColour() {
		Open("drawGame");
		// The first colour goes to the second swatch and to the saved single colour; the second
		// colour tints the first swatch.
		Run("tap PanelTopDraw onPen", "tap panel_drawPen(Clone) onSelect Double", "tap panel_drawPen(Clone) onColor 255,0,0",
			"tap panel_drawPen(Clone) onColor2 0,0,255", "tap panel_drawPen(Clone) onClose");
		Assert.Equal(new Color(0, 0, 1), Sprite("penColorDown").color);
		Assert.Equal(Color.red, Sprite("penColorDown2").color);
		Assert.Equal(Color.red, Exchange.drawSaveColorSingleC);
	}

	[Fact]
	public void DrawingStamps() {
		Open("drawGame");
		Run("tap PanelTopDraw onPic");
		// The stamp panel starts on stamp_1; a pick sets the pic sprite and closes the panel.
		Assert.Contains("PanelDrawPic.picName = stamp_1", Run("show panel_pic(Clone)"));
		Run("tap panel_pic(Clone) onSelect stamp_3");
		Assert.Equal("stamp_3", Sprite("pic").spriteName);
		Assert.Null(Find("panel_pic(Clone)"));
	}

	[Fact]
	public void DrawingEraserLeavesThePen() {
		Open("drawGame");
		// The eraser keeps the pen: both the icon and currentPenType stay Light. Opening and
		// closing the pen panel without a new pick ends eraser mode.
		Run("tap PanelTopDraw onPen", "tap panel_drawPen(Clone) onSelect Light", "tap panel_drawPen(Clone) onClose", "tap PanelTopDraw onEaser");
		Assert.Contains("PanelBan.easer = True", Run("show panel_ban"));
		Assert.Equal("draw_ygbic", Sprite("penColorUp").spriteName);
		Assert.Contains("PanelTopDraw.currentPenType = Light", Run("show PanelTopDraw"));
		Run("tap PanelTopDraw onPen", "tap panel_drawPen(Clone) onClose");
		Assert.Contains("PanelBan.easer = False", Run("show panel_ban"));
	}

	[Fact]
	public void DrawingBackgroundImageThenPlainColour() {
		Open("drawGame");
		// An image background removes the plain one and the reverse; after an image, reopening
		// reports bgType 2.
		Run("tap PanelTopDraw onBG", "tap panel_bg(Clone) onImage bg_2");
		Assert.Null(Find("panel_pureBG"));
		Assert.Equal("bg_2", Sprite("panel_staticBG").spriteName);
		Run("tap PanelTopDraw onBG");
		Assert.Contains("PanelDrawBG.bgType = 2", Run("show panel_bg(Clone)"));
		Run("tap panel_bg(Clone) onColor 0,0,255");
		Assert.Null(Find("panel_staticBG"));
		Assert.Equal(new Color(0, 0, 1), Sprite("panel_pureBG").color);
	}

	[Fact]
	public void DrawingShare() {
		Open("drawGame");
		Run("tap PanelTopDraw onShare");
		// Closing removes the panel and unpauses the canvas; UTAshare carries 2 from drawing and 1
		// from colouring.
		Assert.Contains("phone: UTAshare 2", Run("tap panel_share(Clone) onShare", "tap panel_share(Clone) onClose"));
		Assert.Null(Find("panel_share(Clone)"));
		Assert.Contains("PanelBan.pause = False", Run("show panel_ban"));
	}
}
