/*
 * Drives the timed round (scene "test") and the endless round (scene "endress") through Play's
 * commands, then asserts on score text, sounds, timers, saved PlayerPrefs and printed output. Each
 * test starts from a fresh save, enters a round from the title, and then drops and catches foods
 * or waits simulated seconds. Timer checks read the static gameTime before and after an action and
 * compare the difference, which is why they accept a small range rather than an exact value. Some
 * tests set static fields such as score, lifepPoint or _keikaGameTime directly to force a state
 * that would otherwise take minutes to reach.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// The timed round ("test") and the endless round ("endress").
public class RoundTests {
	/// <summary>
	/// Name of the clip that the AudioSource on the named object played last, or null if it has
	/// played nothing.
	/// </summary>
	static string Played(string name) => Get<AudioSource>(name).lastPlayed?.name;
	/// <summary>
	/// Counts only spawned copies of a food, because Instantiate appends "(Clone)" to the name, so
	/// the scene's own templates with the same tag are left out.
	/// </summary>
	static int Falling(string tag) => Engine.objects.Count(o => o.tag == tag && o.name.EndsWith("(Clone)"));

	[Fact]
	public void FoodsFallAndACatchScoresCountsAndPlaysItsSound() {
		Start();
		Do("click Entrance.btnStartNormal", "wait 3");
		Assert.True(Engine.objects.Count(o => o.name.EndsWith("(Clone)")) >= 4);
		// Each catch moves the score by that food's points: shortCake +10 gives 10, cabbage −100
		// gives −90, and makaron +1000 gives 910.
		Catch("shortCake");
		Assert.Equal("Score: 10", Text("_scoreText"));
		Assert.Equal("se2", Played("AudioHit"));
		Catch("cabbage");
		Assert.Equal("Score: -90", Text("_scoreText"));
		Assert.Equal("se1", Played("AudioHit"));
		Catch("makaron");
		Assert.Equal("Score: 910", Text("_scoreText"));
		Assert.Equal("se5", Played("AudioHit"));
		var time = remon.gameTime;
		// The juice lifts the remaining time by 15 seconds, less the frame time spent on the
		// catch.
		Catch("orangeJuice");
		Assert.InRange(remon.gameTime - time, 14.9f, 15f);
		Catch("kinoko");
		Assert.Equal("se3", Played("AudioHit"));
		Assert.Equal(1f, Get<Slider>("_bonusSli").value);
		// Caught foods are also tallied per type, one cabbage and one kinoko here.
		var counter = Get<oyasaiCount>("oyasaiCount");
		Assert.Equal(1, counter.GetCount(oyasaiCount.ItemType.cabbage));
		Assert.Equal(1, counter.GetCount(oyasaiCount.ItemType.kinoko));
	}

	[Fact]
	public void TouchMovesTheCharacterInsideItsBoundsAndTurnsIt() {
		Start();
		// Touch positions are clamped, so the touch at (9, −9) puts the player at the corner (2.5,
		// −4.9).
		Do("click Entrance.btnStartEasy", "touch 9 -9");
		var player = Find("Player").transform;
		var graphic = Find("_graphicRemon").transform;
		Assert.Equal(new Vector3(2.5f, -4.9f, 0), player.position);
		Assert.Equal(new Vector3(1, 1, 0), graphic.localScale);
		Do("touch -9 3.5");
		Assert.Equal(new Vector3(-2.5f, -0.5f, 0), player.position);
		// The graphic's x scale follows the direction of the last move: 1 after moving right, −1
		// after moving left.
		Assert.Equal(new Vector3(-1, 1, 0), graphic.localScale);
		// A touch at y 3.6 leaves the player where it was, while the touch at y 3.5 before it
		// still moved it to the top bound of −0.5.
		Do("touch 1 3.6");
		Assert.Equal(new Vector3(-2.5f, -0.5f, 0), player.position);

		// The same bounds hold in the endless round, entered after leaving the timed one with the
		// back dialog's yes.
		Do("click remon.btnBack yes", "click Entrance.btnStartChallenge", "touch 9 -9");
		Assert.Equal(new Vector3(2.5f, -4.9f, 0), Find("Player").transform.position);
	}

	[Fact]
	public void TheFifthBonusItemStartsFiveSecondsOfBonus() {
		Start();
		Begin("btnStartEasy");
		var time = remon.gameTime;
		// Two pasuta and two tougarasi are four bonus items, one short of starting the bonus.
		Catch("pasuta", 2);
		Catch("tougarasi", 2);
		Assert.False(GameProgress.isBonus);
		Catch("watermelon");
		Assert.True(GameProgress.isBonus);
		Assert.Equal("bonusMusic", Played("GameProgress"));
		// The five catches raise the remaining time by about seven seconds.
		Assert.InRange(remon.gameTime - time, 6.8f, 7f);
		var cakes = Falling("shortCake");
		Do("wait 1.5");
		// The bonus slider counts down from about 5, so 1.5 seconds later it reads 3.4 to 3.5.
		Assert.InRange(Get<Slider>("_bonusSli").value, 3.4f, 3.5f);
		Assert.True(Falling("shortCake") >= cakes + 6);
		// The 1.5 and 3.6 second waits together pass the five seconds, after which the bonus ends,
		// normal music returns and bonusValue is back at 0.
		Do("wait 3.6");
		Assert.False(GameProgress.isBonus);
		Assert.Equal("nomalMusic", Played("GameProgress"));
		Assert.Equal(0, remon.bonusValue);
	}

	[Fact]
	public void FiveHoleCakesBringTheGoddessInHardOnly() {
		Start();
		Begin("btnStartNormal");
		// In normal mode five hole cakes do not bring the goddess.
		Catch("holeCake", 5);
		Assert.False(Shown("Megami"));

		Do("click remon.btnBack yes");
		Begin("btnStartHard");
		var time = remon.gameTime;
		Catch("holeCake", 5);
		Assert.True(Shown("Megami"));
		// In hard mode her arrival raises the remaining time by about seven seconds and plays her
		// music and a voice clip on the second AudioSource.
		Assert.InRange(remon.gameTime - time, 6.8f, 7f);
		Assert.Equal("megamiMusic", Played("GameProgress"));
		Assert.StartsWith("megamiVoice0", Get<GameProgress>("GameProgress").GetComponents<AudioSource>()[1].lastPlayed.name);
		var cakes = Falling("tomato");
		Do("wait 1");
		// While she is shown, at least 16 tomatoes start falling within one second.
		Assert.True(Falling("tomato") >= cakes + 16);
		// One plus 5.6 seconds is enough for her to leave and for normal music to return.
		Do("wait 5.6");
		Assert.False(Shown("Megami"));
		Assert.Equal("nomalMusic", Played("GameProgress"));
	}

	[Fact]
	public void TheResultAddsTheCountsShowsAnAdAndSavesABeatenHighScore() {
		Start();
		// The saved tally of 4 shortcakes gains the 2 caught this round, giving 6 at the result.
		PlayerPrefs.SetInt("SHORTCAKE", 4);
		Begin("btnStartHard");
		Catch("shortCake", 2);
		// Sixty-one seconds runs the 60-second timer out; the result then stops time (timeScale 0)
		// and shows exactly one interstitial ad.
		var printed = Do("wait 61");
		Assert.Equal("00.00", Text("_timeText"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(6, PlayerPrefs.GetInt("SHORTCAKE"));
		Assert.Equal(1, Count(printed, "interstitial ad 0"));
		// Two shortcakes at 10 points make 20, which beats no saved high score, so it is saved for
		// hard mode, sent to the ranking and marked with the balloon.
		Assert.Equal(20f, PlayerPrefs.GetFloat("highScoreHard"));
		Assert.Contains("ランキング送信 highScoreHard: 20", printed);
		Assert.True(Shown("_highScoreBalloon"));
	}

	[Fact]
	public void AHighScoreThatIsNotBeatenStays() {
		Start();
		// A saved 100 beats this round's 10, so nothing is saved or sent and the stored value
		// stays on the high-score text.
		PlayerPrefs.SetFloat("highScoreNormal", 100);
		Begin("btnStartNormal");
		Catch("shortCake");
		var printed = Do("wait 61");
		Assert.Equal(100f, PlayerPrefs.GetFloat("highScoreNormal"));
		Assert.DoesNotContain("ランキング送信", printed);
		Assert.False(Shown("_highScoreBalloon"));
		Assert.Equal("HighScore:100", Text("_HighScoreText"));
	}

	[Fact]
	public void PauseContinueTutorialRetryAndBackToTheTitle() {
		Start();
		Do("click Entrance.btnStartEasy", "click remon.btnStop");
		var time = remon.gameTime;
		Do("wait 1");
		// While paused, gameTime does not move.
		Assert.Equal(time, remon.gameTime);
		Assert.True(Shown("_Continue") && Shown("_volumeUI") && Shown("_tutorialBtn"));
		Do("click remon.tutorialBtn");
		Assert.True(Shown("TutorialWindow"));
		Do("click remon.tutorialBtn");
		Assert.False(Shown("TutorialWindow"));
		Do("slide sliderSE 0.5", "click remon.btnContinue", "wait 1");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SEvolume"));
		// After continuing, one second of waiting brings the timer down by more than 0.9.
		Assert.True(remon.gameTime < time - 0.9f);
		Assert.False(Shown("_Continue") || Shown("_tutorialBtn"));

		// A btnBack argument other than yes or no leaves the dialog open; no closes it.
		Do("click remon.diarogShow", "click remon.btnBack maybe");
		Assert.True(Shown("DialogWindow"));
		Do("click remon.btnBack no");
		Assert.False(Shown("DialogWindow"));
		Do("click remon.btnRetry", "wait 0.025");
		Assert.Equal("test", Engine.sceneName);
		// Retry reloads the timed scene with a full timer, read after one frame.
		Assert.True(remon.gameTime > 59.9f);
		Do("click remon.btnStop", "click remon.btnBack yes");
		Assert.Equal("Start", Engine.sceneName);
		// Going back to the title from a paused round leaves timeScale at 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheBackKeyInARoundFollowsItsOrder() {
		Start();
		// With the dialog open, the first Escape only closes it and does not pause.
		Do("click Entrance.btnStartEasy", "click remon.diarogShow", "key Escape");
		Assert.False(Shown("DialogWindow") || Shown("_Continue"));
		Do("key Escape");
		Assert.True(Shown("_Continue"));
		// With the tutorial open over the pause screen, Escape closes only the tutorial.
		Do("click remon.tutorialBtn", "key Escape");
		Assert.False(Shown("TutorialWindow"));
		Assert.True(Shown("_Continue"));
		// Escape on the pause screen resumes the round, restoring timeScale 1.
		Do("key Escape");
		Assert.False(Shown("_Continue"));
		Assert.Equal(1f, Time.timeScale);
		// After the round has ended, Escape opens the dialog.
		Do("wait 61", "key Escape");
		Assert.True(Shown("DialogWindow"));
	}

	[Fact]
	public void ShareSendsTheScoreAndTheModesName() {
		Start();
		Do("click Entrance.btnStartEasy", "wait 61");
		// The shared text names the mode, かんたん for the easy round, and the score.
		Assert.Contains("『かんたん』で0点", Do("click remon.tweet_click"));
	}

	[Fact]
	public void ABadFoodCostsALifeThenTwoSecondsOfInvincibility() {
		Start();
		Begin("btnStartChallenge");
		var time = remonEndress.gameTime;
		Catch("carrot");
		Assert.Equal(3, remonEndress.lifepPoint);
		// The first lost life also takes about five seconds off the timer and turns _Life03 to the
		// empty sprite.
		Assert.InRange(time - remonEndress.gameTime, 5f, 5.1f);
		Assert.Equal("_lifeFalse", Get<Image>("_Life03").sprite.name);
		// The onion comes during the invincibility after the carrot, so no life is lost.
		Catch("onion");
		Assert.Equal(3, remonEndress.lifepPoint);
		Do("wait 2");
		Catch("tomato");
		Assert.Equal(2, remonEndress.lifepPoint);
		Do("wait 2");
		time = remonEndress.gameTime;
		Catch("mame");
		Assert.Equal(1, remonEndress.lifepPoint);
		// This loss, from 2 lives to 1, leaves the timer within 0.1 of where it was.
		Assert.InRange(time - remonEndress.gameTime, 0f, 0.1f);
		Do("wait 2");
		Catch("nasubi");
		// At 0 lives the round ends on the next frame, showing retry and the rank and setting
		// timeScale 0.
		Do("wait 0.025");
		Assert.Equal(0, remonEndress.lifepPoint);
		Assert.True(Shown("_retry") && Shown("_rankImage"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void RareFoodsGiveALifeBackUpToFourAndJuiceAddsTime() {
		Start();
		Begin("btnStartChallenge");
		// A rare food at full life keeps lives at 4; makaron scores 1000.
		Catch("makaron");
		Assert.Equal(4, remonEndress.lifepPoint);
		Assert.Equal("Score: 1000", Text("_scoreText"));
		Catch("cabbage");
		// The cabbage costs a life and the watermelon gives it back, so _Life03 is full again and
		// the bonus slider counts one item.
		Catch("watermelon");
		Assert.Equal(4, remonEndress.lifepPoint);
		Assert.Equal("_lifeTrue", Get<Image>("_Life03").sprite.name);
		Assert.Equal(1f, Get<Slider>("_bonusSli").value);
		var time = remonEndress.gameTime;
		Catch("orangeJuice");
		Assert.InRange(remonEndress.gameTime - time, 14.9f, 15f);
	}

	[Fact]
	public void TheEndlessRoundShowsElapsedTimeAndLevelsUp() {
		Start();
		Begin("btnStartChallenge");
		// In the endless round five hole cakes do not bring the goddess at once.
		Catch("holeCake", 5);
		Assert.False(Shown("Megami"));
		remonEndress._keikaGameTime = 75.5f;
		Do("wait 0.025");
		// The elapsed time is minutes:seconds.hundredths, so 75.5 shows "01:15.50" and level 2.
		Assert.Equal("01:15.50", Text("_keikaTimeText"));
		Assert.Equal("level 2", Text("kaikinLevelShow"));
		remonEndress._keikaGameTime = 3700f;
		Do("wait 0.025");
		// Past an hour an hours field is added: 3700 shows "01:01:40.00" and level 3.
		Assert.Equal("01:01:40.00", Text("_keikaTimeText"));
		Assert.Equal("level 3", Text("kaikinLevelShow"));
		var time = remonEndress.gameTime;
		Do("wait 0.025");
		Assert.True(Shown("Megami"));
		// One frame later the goddess appears and about ten seconds are added to the timer.
		Assert.InRange(remonEndress.gameTime - time, 9.9f, 10f);
		remonEndress._keikaGameTime = 3640f;
		Do("wait 0.025");
		// At 3640 seconds the hours field is still shown: "01:00:40.00".
		Assert.Equal("01:00:40.00", Text("_keikaTimeText"));
	}

	[Fact]
	public void TheEndlessResultRanksSavesSharesAndRetries() {
		Start();
		Begin("btnStartChallenge");
		Catch("shortCake");
		var printed = Do("wait 61");
		// A score of 10 falls in the D band and is saved and sent as the endless high score.
		Assert.Equal("_lankImageD", Get<Image>("_rankImage").sprite.name);
		Assert.Equal(10f, PlayerPrefs.GetFloat("highScoreEndress"));
		Assert.Contains("ランキング送信 highScoreEndress: 10", printed);
		printed = Do("click remonEndress.tweet_click");
		Assert.Contains("『チャレンジ』で10点", printed);
		// Sharing here also prints the screenshot path under persistent data.
		Assert.Contains("persistentData/img.png", printed);
		Assert.Contains("CaptureScreenshot img.png", printed);
		// Return on the result restarts the endless round with four lives.
		Do("key Return", "wait 0.025");
		Assert.Equal("endress", Engine.sceneName);
		Assert.Equal(4, remonEndress.lifepPoint);
		Do("wait 61", "click remonEndress.btnRetry", "wait 0.025");
		Assert.Equal("endress", Engine.sceneName);
		Assert.True(remonEndress.gameTime > 59.9f);
	}

	[Theory]
	[InlineData(-10, "V")]
	[InlineData(0, "V")]
	[InlineData(1, "D")]
	[InlineData(2999, "D")]
	[InlineData(3000, "C")]
	[InlineData(9999, "C")]
	[InlineData(10000, "B")]
	[InlineData(29999, "B")]
	[InlineData(30000, "A")]
	[InlineData(49999, "A")]
	[InlineData(50000, "S")]
	public void RanksFollowTheirScoreBounds(float score, string rank) {
		Start();
		Begin("btnStartChallenge");
		// Zero lives ends the round on the next frame, so the rank is chosen from the forced
		// score: 0 or below is V, 1–2999 D, 3000–9999 C, 10000–29999 B, 30000–49999 A, and 50000
		// or above S.
		remonEndress.score = score;
		remonEndress.lifepPoint = 0;
		Do("wait 0.025");
		Assert.Equal("_lankImage" + rank, Get<Image>("_rankImage").sprite.name);
	}
}
