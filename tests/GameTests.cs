/*
 * xUnit checks of the game that drive a freshly built scene with the same console commands as
 * Program.Play, then assert on object state, stored ints or the console output captured in a
 * StringWriter. Each command is one 0.125 s frame and each wait is a run of them, so the wait
 * lengths fix when a delayed step falls between two frame times.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	readonly StringWriter transcript = new StringWriter();
	GameController game;

	public GameTests()
	{
		// With the file gone, every stored int reads 0 unless a test writes it first.
		File.Delete("PlayerPrefs.txt");
		Console.SetOut(transcript);
		game = Program.BuildScene();
	}

	static void Play(params string[] lines) => Array.ForEach(lines, Program.Play);
	bool Said(string text) => transcript.ToString().Contains(text);

	[Fact]
	public void StartTakesControlFromEveryCarAndSignsInThroughPlayGames()
	{
		Assert.All(GameObject.FindGameObjectsWithTag("Player"), car => Assert.False(car.GetComponent<RCCCarControllerV2>().canControl));
		Assert.True(Said("PlayGames Authenticate\nFailed to authenticate"));
	}

	[Fact]
	public void ScoreAddsUp()
	{
		Play("score 10", "score 30");
		Assert.Equal("Score: 40", game.scoreText.text);
	}

	[Fact]
	public void DamageOver70TurnsTheBarRedAndShowsSmoke()
	{
		Play("damage 80", "wait 5");
		Assert.True(Said("healthBarFill colour: " + Color.red));
		Assert.True(game.bigSmoke.activeSelf && game.panelGame.activeSelf && !game.panelGameOver.activeSelf);
	}

	[Fact]
	public void DamageAt100EndsTheGameAndSavesTheRecord()
	{
		game.monsterCar.GetComponent<RCCCarControllerV2>().canControl = true;
		game.mainCamera.transform.rotation = Quaternion.Euler(20, 0, 5);
		// Measured from the damage frame, the panels are still hidden 2.875 s later but shown by 4
		// s, while the camera's yaw has already turned to 150 with x and z kept.
		Play("score 40", "damage 100", "wait 2.875");
		Assert.False(game.monsterCar.GetComponent<RCCCarControllerV2>().canControl || game.panelGameOver.activeSelf);
		Assert.Equal(new Vector3(20, 150, 5), game.mainCamera.transform.eulerAngles);
		Play("wait 1.125");
		Assert.True(game.panelGameOver.activeSelf && game.panelMore.activeSelf && game.panelRecord.activeSelf);
		Assert.True(game.hiScoreText.text == "40" && PlayerPrefs.GetInt("HiScore") == 40);
		Assert.True(Said("ReportProgress ACHIEVEMENT_ID_PLACEHOLDER 100") && Said("ReportScore LEADERBOARD_ID_PLACEHOLDER 40"));
	}

	[Fact]
	public void ScoreNotAboveTheBestIsNoRecordAndTheAchievementIsReportedOnce()
	{
		PlayerPrefs.SetInt("HiScore", 50);
		PlayerPrefs.SetInt("LogroMotor", 1);
		// The scene is built again so that Awake and Start run with these values already in the
		// file.
		game = Program.BuildScene();
		Play("score 50", "damage 100", "wait 5");
		Assert.True(game.panelGameOver.activeSelf && !game.panelRecord.activeSelf && PlayerPrefs.GetInt("HiScore") == 50);
		Assert.False(Said("Report"));
	}

	[Fact]
	public void ExitShowsTheInterstitialThenTheExitPanels()
	{
		// Both exit routes run the same checks, and clearing the transcript keeps the second pass
		// from passing on the first pass's lines.
		foreach (var exit in new[] { "esc", "click QuitBtn" })
		{
			transcript.GetStringBuilder().Clear();
			// Counting the exit frame, the ad is shown within 15 frames, but the exit panels
			// appear only after 15 and by 17.
			Play(exit, "wait 1.75");
			Assert.True(Said("interstitial ad shown") && !game.panelExit.activeSelf);
			Play("wait 0.25");
			Assert.True(game.panelExit.activeSelf && game.panelMore.activeSelf);
			Play("click StayBtn");
			Assert.False(game.panelExit.activeSelf || game.panelMore.activeSelf);
		}
		Play("click YesBtn");
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void BackButtonsShowTheirLoadingTextAndLoadTheMenu()
	{
		Play("click StartBackBtnGame", "click StartBackBtnMenu", "wait 1.625");
		// Two click frames and 13 waiting frames have passed, and neither back button has loaded
		// scene 0 yet.
		Assert.True(game.loadingTextGame.activeSelf && game.loadingTextMenu.activeSelf && !Said("scene 0"));
		Play("wait 0.25");
		// Three pieces mean exactly two loading lines, one for each back button.
		Assert.Equal(3, transcript.ToString().Split("scene 0 loading").Length);
	}

	[Fact]
	public void LeaderboardAndAchievementButtonsOpenTheirScreens()
	{
		Play("click BtnScores", "click BtnAchievements");
		Assert.True(Said("ShowLeaderboardUI LEADERBOARD_ID_PLACEHOLDER") && Said("ShowAchievementsUI"));
	}

	[Fact]
	public void LinksOpenTheirAddressesAndHouseAdsLogTheirClicks()
	{
		Play("click btnRate", "click BtnFb", "click BtnRc", "click BtnRc2", "click BtnMoto", "click BtnPool", "click BtnParking");
		var lines = transcript.ToString().Split('\n');
		Assert.Equal(7, lines.Where(line => line.StartsWith("URL opened")).Distinct().Count());
		// There are seven different addresses but only five analytics events, so not every click
		// logs an event.
		Assert.Equal(5, lines.Count(line => line.StartsWith("analytics event")));
	}

	[Fact]
	public void HitConesCountTowardsTheAchievementAndExplode()
	{
		Play("hit", "hit");
		Assert.Equal(2, PlayerPrefs.GetInt("LogroConos100"));
		// cone1 left the scene on the first hit, so the second hit explodes and destroys cone2.
		Assert.True(Said("IncrementAchievement ACHIEVEMENT_ID_PLACEHOLDER 1") && Said("cone2 explodes\ncone2 destroyed"));
	}

	[Fact]
	public void ConeHitOnceTheCountIs100StaysWhole()
	{
		PlayerPrefs.SetInt("LogroConos100", 100);
		Play("hit");
		// At 100, a hit neither counts nor destroys cone1.
		Assert.Equal(100, PlayerPrefs.GetInt("LogroConos100"));
		Assert.Contains(Engine.scene, obj => obj.name == "cone1");
	}
}
