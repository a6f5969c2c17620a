/*
 * Checks the title scene, plus the opening and the tutorials reached from it, by booting on a
 * fresh save and clicking buttons or pressing keys. The tests assert on the loaded scene name, the
 * windows shown, saved PlayerPrefs, mixer values and printed output such as ads, URLs and
 * screenshots. The saved callback passed to Start writes prefs before boot, so a test can see what
 * the title shows for an existing save.
 */
using Const;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// The title scene.
public class TitleTests {
	[Fact]
	public void FirstLaunchPlaysTheOpeningThenLaterLaunchesShowAds() {
		// Without OP_CHECK, boot goes to the opening scene, authenticates the ranking, sets SECRET
		// and a 40 fps target, and shows no ad.
		var printed = Start(openingSeen: false);
		Assert.Equal("OP", Engine.sceneName);
		Assert.Contains("ランキング認証: True", printed);
		Assert.Equal(1, PlayerPrefs.GetInt("SECRET"));
		Assert.Equal(40, Application.targetFrameRate);
		Assert.DoesNotContain("ad 0", printed);

		Do("click opening.btnSkip");
		Assert.Equal(1, PlayerPrefs.GetInt("OP_CHECK"));
		Assert.Equal("Start", Engine.sceneName);
		// After the opening is skipped, one interstitial appears by 0.4 seconds and a second one
		// plus a banner by 0.6 seconds.
		printed = Do("wait 0.4");
		Assert.Equal(1, Count(printed, "interstitial ad 0"));
		printed += Do("wait 0.2");
		Assert.Equal(2, Count(printed, "interstitial ad 0"));
		Assert.Equal(1, Count(printed, "banner ad 0"));
		// The mode defaults to easy when no button has been pressed.
		Assert.Equal(ConstParam.GameMode.EASY, Entrance.gameMode);
	}

	[Theory]
	[InlineData("click Entrance.btnStartEasy", "test", ConstParam.GameMode.EASY)]
	[InlineData("click Entrance.btnStartNormal", "test", ConstParam.GameMode.NORMAL)]
	[InlineData("click Entrance.btnStartHard", "test", ConstParam.GameMode.HARD)]
	[InlineData("click Entrance.btnStartChallenge", "endress", ConstParam.GameMode.ENDRESS)]
	[InlineData("key Return", "test", ConstParam.GameMode.EASY)]
	public void ModesLoadTheirRound(string command, string scene, ConstParam.GameMode mode) {
		Start();
		Do(command);
		Assert.Equal(scene, Engine.sceneName);
		Assert.Equal(mode, Entrance.gameMode);
	}

	[Fact]
	public void SlidersShowSavedVolumesSetTheMixerAndAreSavedOnClose() {
		Start(saved: () => PlayerPrefs.SetFloat("SEvolume", 0.5f));
		Assert.Equal(1f, Get<Slider>("sliderBGM").value);
		Assert.Equal(0.5f, Get<Slider>("sliderSE").value);
		// A saved SE volume of 0.5 sets the mixer to −40, and VOICE at 0.25 sets −60; both points
		// lie on a line from −80 at 0 to 0 at 1.
		Assert.Equal(-40f, Scenes.mixer.floats["prmSE"]);

		Do("click Entrance.btnSetting", "slide sliderVOICE 0.25");
		Assert.Equal(-60f, Scenes.mixer.floats["prmVoice"]);
		// A slider change reaches the mixer at once but is saved only when the setting window is
		// closed.
		Assert.False(PlayerPrefs.HasKey("VOICEvolume"));
		Do("click Entrance.btnClose SettingWindow");
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("VOICEvolume"));
	}

	[Fact]
	public void WindowsOpenWithTheOverlayAndCloseByKind() {
		Start();
		Do("click Entrance.btnReview");
		Assert.True(Shown("ReviewWindow") && Shown("Black"));
		// btnClose hides a window only when its argument names that window; the black overlay
		// closes with it.
		Do("click Entrance.btnClose nothing");
		Assert.True(Shown("ReviewWindow") && Shown("Black"));
		Do("click Entrance.btnClose ReviewWindow");
		Assert.False(Shown("ReviewWindow") || Shown("Black"));
	}

	[Fact]
	public void BackKeyClosesWindowsInOrderThenOpensTheQuitDialog() {
		Start();
		// Escape closes the newest window first, the settings opened over the picture book.
		Do("click Entrance.pictureBookShow", "click Entrance.btnSetting", "key Escape");
		Assert.False(Shown("SettingWindow"));
		Assert.True(Shown("PictureBookWindow"));
		Do("key Escape");
		Assert.False(Shown("PictureBookWindow"));
		// Escape closes the tutorial without opening the quit dialog; with nothing open it opens
		// the dialog and presses again close it.
		Do("click Entrance.tutorialShow", "key Escape");
		Assert.False(Shown("TutorialWindow") || Shown("DialogWindow"));
		Do("key Escape");
		Assert.True(Shown("DialogWindow"));
		Do("key Escape");
		Assert.False(Shown("DialogWindow"));
	}

	[Fact]
	public void TutorialPagesTurnAndReopenAtTheFirst() {
		Start();
		Do("click Entrance.tutorialShow");
		Assert.True(Shown("_page1"));
		// Next, next, back from page 1 ends on page 2, with only one page shown at a time.
		Do("click tutorial.nextButton", "click tutorial.nextButton", "click tutorial.backButton");
		Assert.True(Shown("_page2"));
		Assert.False(Shown("_page1") || Shown("_page3"));
		Do("click tutorial.closeBtn");
		Assert.False(Shown("TutorialWindow") || Shown("Black"));
		// Closing resets the tutorial, so reopening shows page 1, and back on page 1 stays there.
		Do("click Entrance.tutorialShow");
		Assert.True(Shown("_page1"));
		Assert.False(Shown("_page2"));
		Do("click tutorial.backButton");
		Assert.True(Shown("_page1"));
		// Four next presses from page 1 still end on page 4.
		Do("click tutorial.nextButton", "click tutorial.nextButton", "click tutorial.nextButton", "click tutorial.nextButton");
		Assert.True(Shown("_page4"));

		Do("click Entrance.btnStartChallenge", "click remonEndress.tutorialBtn", "click turorialEndress.nextButton", "click turorialEndress.nextButton",
			"click turorialEndress.nextButton");
		Assert.True(Shown("_page3"));
		// The endless round's tutorial also reopens at page 1 after closing.
		Do("click turorialEndress.closeBtn", "click remonEndress.tutorialBtn", "click turorialEndress.backButton");
		Assert.True(Shown("_page1"));
		Assert.False(Shown("_page3"));
	}

	[Fact]
	public void PictureBookShowsCaughtFoodsAndSilhouettesTheRest() {
		Start(saved: () => PlayerPrefs.SetInt("ONION", 3));
		Do("click Entrance.pictureBookShow");
		// A food caught at least once shows in full color; one never caught keeps a black
		// silhouette.
		Assert.Equal(new Color(1, 1, 1, 1), Get<Image>("onion_thum").color);
		Assert.Equal(new Color(0, 0, 0, 255), Get<Image>("carrot_thum").color);

		Do("click oyasaiBook.btnPush onion");
		// Pressing a caught food shows its name, points and saved catch count, 3 onions here.
		Assert.Equal(new[] { "たまねぎ", "-10", "3" }, new[] { Text("_objectName"), Text("_addPoint"), Text("_getPoint") });
		Assert.Equal("onion", Get<Image>("_imageThumnail").sprite.name);
		Assert.True(Shown("_bookPreview"));
		Do("click oyasaiBook.btnPush carrot");
		// An uncaught food shows placeholders and 0.
		Assert.Equal(new[] { "？？？", "？", "0" }, new[] { Text("_objectName"), Text("_addPoint"), Text("_getPoint") });
		Assert.Equal(new Color(0, 0, 0, 255), Get<Image>("_imageThumnail").color);
		// The preview animator's Close flag is set on the second push and cleared within 0.2
		// seconds.
		Assert.True(Get<Animator>("contentsShow").GetBool("Close"));
		Do("wait 0.2");
		Assert.False(Get<Animator>("contentsShow").GetBool("Close"));
	}

	[Fact]
	public void LinksOpenTheirPagesAndUnknownKeysNothing() {
		Start();
		var printed = Do("click Entrance.btnOpenURL tottoko", "click Entrance.btnOpenURL kokotto", "click Entrance.btnOpenURL oblatec",
			"click Entrance.btnOpenURL oyasaiReview", "click Entrance.btnOpenURL nothing", "click Entrance.privacyShow");
		// Four known keys and the privacy button each print one URL, while the unknown key opens
		// nothing.
		Assert.Equal(5, Count(printed, "OpenURL http"));
		Assert.Contains("OpenURL http://www.gamestudio.example/privacy", printed);
		Assert.Contains("leaderboard:", Do("click Entrance.rankingShow"));
		Do("click Entrance.openingShow");
		Assert.Equal("OP", Engine.sceneName);
	}

	[Fact]
	public void DataDeleteScreenshotAndQuit() {
		Start();
		Do("click Entrance.btnDataDelete");
		// Deleting the data removes SECRET and OP_CHECK, so the next launch would show the opening
		// again.
		Assert.False(PlayerPrefs.HasKey("SECRET") || PlayerPrefs.HasKey("OP_CHECK"));
		Assert.Contains("CaptureScreenshot img.png", Do("click Entrance.debugBtn"));
		Assert.Contains("Quit", Do("click Entrance.appQuit"));
		Assert.True(Engine.quit);
	}
}
