/*
 * Drives the whole game end to end through Session, feeding it host commands such as click, tap,
 * drag and wait and reading the screen text each command returns. A few tests instead run the
 * built program as a child process with its own language and data folder. Assertions check that
 * text and also read the GameManager, LocalDataManager and Localizatron singletons directly.
 * Sessions opened with using are quit and their folder deleted on leaving. Tests that make the
 * store answer paid switch it back in finally, so later tests, which run one at a time, meet a
 * refusing store again.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One test for each job that the game offers, through the scene and commands of its host.
public class JobTests {

	/// <summary>
	/// Reads the height of the object named Player(Clone); callers use it only while a game is
	/// running.
	/// </summary>
	static float PlayerY() {
		return GameObject.Find("Player(Clone)").transform.position.y;
	}

	[Fact]
	public void FirstStartShowsTheMainMenuWithDefaultsInChinese() {
		// A new empty temporary folder gives the child process a first start, and the zh_CN locale
		// makes it show Chinese.
		string folder = Path.Combine(Path.GetTempPath(), "bounce-test-" + Guid.NewGuid().ToString("N"));
		string output = Session.RunProgram(folder, "zh_CN.UTF-8", "click BtnChangeRole", "click BtnBack", "click BtnChangeBg", "click BtnBack",
			"click BtnStartGame", "wait 1", "tap", "tap", "tap", "wait 10");
		Directory.Delete(folder, true);
		// Cuts the output at the first "> ", so the main-menu checks look only at what was printed
		// before it.
		string start = output.Substring(0, output.IndexOf("> "));
		Assert.Contains("[MainMenuUI]", start);
		Assert.Contains("TextGold: 0", start);
		Assert.Contains("PlayGameTime: 游戏时间 00:00:00", start);
		// These checks search the whole output, because the picker screens appear only after the
		// clicks; 2/33 counts characters 0 and 1, which are unlocked on a first start.
		Assert.Contains("TextCharacterCountTips: 2/33", output);
		Assert.Contains("TextCharacterName: 随机", output);
		Assert.Contains("TextSceneryCountTips: 1/5", output);
		Assert.Contains("TextSceneryName: 草地", output);
		Assert.Contains("TextGuideTips: 角色会自己弹跳。点击屏幕让它落下！", output);
		Assert.Contains("<IconCN>", output);
		Assert.DoesNotContain("<IconEN>", output);
	}

	[Fact]
	public void PlayBouncesCollectsCoinsAndDropsOnATap() {
		using (var game = new Session()) {
			game.Run("click BtnStartGame");
			// WaitFor runs frames until the guide shows; three taps then dismiss it, and the tip
			// must be gone.
			Assert.Contains("TextGuideTips: The character bounces by itself. Tap to drop!", game.WaitFor("TextGuideTips"));
			game.Run("tap", "tap", "tap");
			Assert.DoesNotContain("TextGuideTips", game.Output);

			// The score is still 0 right after the guide; waiting for a score of 1 also checks
			// that a coin was taken: gold reaches 1 and a Gold(Clone) object exists.
			Assert.Equal(0f, GameManager.Instance.Score);
			game.WaitFor("TextScore: 1");
			Assert.Equal(1f, GameManager.Instance.Gold);
			Assert.NotNull(GameObject.Find("Gold(Clone)"));

			// Samples the height every 0.02 s for at most 60 steps (1.2 s), stopping early once
			// the player has both gone below -3.85 and risen above -3.4; lowest starts at 0 and
			// highest at -5 so the first sample replaces both.
			float lowest = 0, highest = -5;
			for (int i = 0; i < 60 && (lowest > -3.85f || highest < -3.4f); i++) {
				game.Run("wait 0.02");
				lowest = Math.Min(lowest, PlayerY());
				highest = Math.Max(highest, PlayerY());
			}
			// The ground lies between -3.9 and -3.85; a lowest sample outside that band means the
			// player sank through or never landed.
			Assert.InRange(lowest, -3.9f, -3.85f);
			Assert.True(highest > -3.4f, "the player never bounced up: " + highest);

			// Waits until the player is above -3.6, in the air, so the tap below has to bring it
			// down.
			while (PlayerY() < -3.6f) {
				game.Run("wait 0.02");
			}
			// Within this single tap command the player must already be on the ground band, and
			// landing particles must exist.
			game.Run("tap");
			Assert.InRange(PlayerY(), -3.9f, -3.85f);
			Assert.NotNull(GameObject.Find("GroundedParticles1(Clone)"));
		}
	}

	[Fact]
	public void AHitShowsTheTipsThenTheNewRecordOrTheGameOverScreen() {
		using (var game = new Session()) {
			game.Run("click BtnStartGame", "wait 1", "tap", "tap", "tap");
			// With no taps after the guide, a hit comes and the GameOverTips screen replaces the
			// in-game UI.
			string tips = game.WaitFor("[GameOverTips]");
			Assert.DoesNotContain("[InGameUI]", tips);
			// The record screen must not show within 0.9 s of the tips but must show by 1.1 s, so
			// the tips stay up about one second.
			Assert.DoesNotContain("[NewRecordUI]", game.Run("wait 0.9"));
			string record = game.Run("wait 0.2");
			Assert.Contains("[NewRecordUI]", record);
			// A score of 4 beats the first-start best of 0, so it is saved as the new best.
			Assert.Contains("TextScore: 4", record);
			Assert.Equal(4f, LocalDataManager.Instance.GetBestScore());

			// The replay scores 1, under the best of 4, so the plain game-over screen shows and
			// the best stays 4.
			string result = game.PlayToResult("click BtnReplay");
			Assert.Contains("[GameOverUI]", result);
			Assert.Contains("TextScore: 1", result);
			Assert.Contains("TextBestScore: Best: 4", result);
			Assert.Equal(4f, GameManager.Instance.BestScore);
		}
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndHomeLeavesTheGame() {
		using (var game = new Session()) {
			game.Run("click BtnStartGame", "wait 1", "tap", "tap", "tap", "wait 0.3");
			Assert.Contains("[PauseGameUI]", game.Run("click BtnPause"));
			// Pausing sets Time.timeScale to 0, so the player's height must not change, even
			// across a share and 0.6 s of waiting.
			Assert.Equal(0f, Time.timeScale);
			float y = PlayerY();
			game.Run("click BtnShare");
			Assert.Contains("> Share: ", game.Run("wait 0.6"));
			Assert.Equal(y, PlayerY());
			Assert.Contains("[InGameUI]", game.Run("click BtnResume"));
			// Resuming sets timeScale back to 1, and after 0.3 s the player has moved.
			Assert.Equal(1f, Time.timeScale);
			game.Run("wait 0.3");
			Assert.NotEqual(y, PlayerY());

			game.Run("click BtnPause");
			string home = game.Run("click BtnHome");
			Assert.Contains("[MainMenuUI]", home);
			// Home from the pause screen removes the [Game] section and sets the status to Home.
			Assert.DoesNotContain("[Game]", home);
			Assert.Equal(GameManager.GameStatus.Home, GameManager.Instance.Status);

			// From the menu, another game plays to a result; replay shows the in-game UI within
			// 0.5 s, and home from the game-over screen returns to the menu.
			game.PlayToResult();
			Assert.Contains("[InGameUI]", game.Run("click BtnReplay", "wait 0.5"));
			game.WaitFor("[GameOverUI]");
			Assert.Contains("[MainMenuUI]", game.Run("click BtnHome"));
		}
	}

	[Fact]
	public void FreeGiftAddsGoldAndCountsDownToTheNextOne() {
		using (var game = new Session()) {
			// Two games are played because the first one sets a new record and shows the record
			// screen, while the second reaches the game-over screen with the gift button.
			game.PlayToResult();
			game.PlayToResult("click BtnReplay");
			float gold = GameManager.Instance.Gold;
			Assert.Contains("[FreeGiftUI]", game.Run("click BtnFreeGift"));
			// The tap claims the gift: the next one is 3 minutes away, the first of the waits
			// checked in RuleTests, and the screen shows exactly the gold added.
			string gift = game.Run("tap");
			Assert.Contains("TextTips: Next free gift in 00:03:00", gift);
			Assert.Contains("(BtnBack)", gift);
			float added = GameManager.Instance.Gold - gold;
			// The gift must add between 1 and 1000 gold, whatever amount it gives.
			Assert.InRange(added, 1f, 1000f);
			Assert.Contains("TextAddGoldNum: " + added, gift);

			string gameOver = game.Run("click BtnBack");
			// Back on the game-over screen a countdown button replaces the gift button; "00:0"
			// matches any time under ten minutes.
			Assert.Contains("(BtnNextFreeGift)", gameOver);
			Assert.DoesNotContain("(BtnFreeGift)", gameOver);
			Assert.Contains("TextNextFreeGiftTips: Next gift 00:0", gameOver);
		}
	}

	[Fact]
	public void TheVideoOnTheGameOverScreenAddsGold() {
		using (var game = new Session()) {
			game.PlayToResult();
			game.PlayToResult("click BtnReplay");
			float gold = GameManager.Instance.Gold;
			// Watching the video prints its ad line and adds exactly AppConfig.WatchADGold.
			Assert.Contains("> Ad: video shown to its end", game.Run("click BtnAdForGold"));
			Assert.Equal(gold + AppConfig.WatchADGold, GameManager.Instance.Gold);
		}
	}

	[Fact]
	public void TheAwardBoxTakesGoldAndGivesACharacter() {
		using (var game = new Session()) {
			game.Run("click BtnChangeRole", "click BtnBack");
			game.PlayToResult();
			game.PlayToResult("click BtnReplay");
			// After two games there is no award button; five videos and a free gift raise the gold
			// until it shows.
			Assert.DoesNotContain("(BtnAward)", game.Output);
			for (int i = 0; i < 5; i++) {
				game.Run("click BtnAdForGold");
			}
			game.Run("click BtnFreeGift", "tap");
			Assert.Contains("(BtnAward)", game.Run("click BtnBack"));
			float gold = GameManager.Instance.Gold;
			Assert.Contains("(BtnBack)", game.Run("click BtnAward"));

			// The tap opens the box: no button shows while it opens, AwardPrice is taken and the
			// current character is unlocked.
			string opened = game.Run("tap");
			Assert.DoesNotContain("(Btn", opened);
			Assert.Equal(gold - AppConfig.AwardPrice, GameManager.Instance.Gold);
			int characterId = GameManager.Instance.CharacterId;
			Assert.True(LocalDataManager.Instance.IsCharacterUnlock(characterId));

			// The result shows between 2.8 s and 3 s after the tap: it names the character, offers
			// play and back, and enables another purchase only if enough gold is left.
			game.Run("wait 2.8");
			string shown = game.Run("wait 0.2");
			Assert.Contains("(BtnPlay)", shown);
			Assert.Contains("(BtnBack)", shown);
			Assert.Contains(Localizatron.Instance.Translate("kCharacterName" + characterId), shown);
			Assert.Contains(GameManager.Instance.Gold >= AppConfig.AwardPrice ? "(BtnBuyAward)" : "(BtnBuyAward, disabled)", shown);
			Assert.Equal(GameManager.Instance.Gold, gold - AppConfig.AwardPrice);
			game.Run("click BtnBack", "click BtnHome");
			// Character 1 is unlocked from the start, so winning it leaves the count at 2; any
			// other character raises it to 3.
			Assert.Contains("TextCharacterCountTips: " + (characterId == 1 ? 2 : 3) + "/33", game.Run("click BtnChangeRole"));
		}
	}

	[Fact]
	public void TheCharacterPickerBuysWithAPaidAnswerAndPlays() {
		using (var game = new Session()) {
			string picker = game.Run("click BtnChangeRole");
			Assert.Contains("TextCharacterCountTips: 2/33", picker);
			Assert.Contains("TextCharacterName: Random", picker);
			// Dragging the list left by 100 shows Kitty, which is locked, so it offers a buy
			// button but no play button.
			string locked = game.Run("drag -100");
			Assert.Contains("TextCharacterName: Kitty", locked);
			Assert.Contains("(BtnBuy)", locked);
			Assert.DoesNotContain("(BtnPlay)", locked);

			// With the default store answer the purchase of product com.example.bounce.2 returns
			// Error, and character 2 stays locked.
			string refused = game.Run("click BtnBuy");
			Assert.Contains("> Store: com.example.bounce.2,Error", refused);
			Assert.Contains("(BtnBuy)", refused);
			Assert.False(LocalDataManager.Instance.IsCharacterUnlock(2));

			HEGspKit.AnswerPaidInTests(true);
			string bought;
			try {
				bought = game.Run("click BtnBuy");
			} finally {
				HEGspKit.AnswerPaidInTests(false);
			}
			// A paid answer unlocks character 2, raises the count to 3, selects it and shows the
			// play button.
			Assert.Contains("TextCharacterCountTips: 3/33", bought);
			Assert.Contains("(BtnPlay)", bought);
			Assert.Equal(2, GameManager.Instance.CharacterId);

			Assert.Contains("[Game]", game.Run("click BtnPlay"));
			Assert.Equal(2, GameManager.Instance.CharacterId);

			// After dragging back right, each of five plays must leave CharacterId at 1 or 2.
			game.Run("wait 1", "click BtnPause", "click BtnHome", "click BtnChangeRole", "drag 150");
			for (int i = 0; i < 5; i++) {
				game.Run("click BtnPlay");
				Assert.Contains(GameManager.Instance.CharacterId, new[] { 1, 2 });
				game.Run("wait 1", "click BtnPause", "click BtnHome", "click BtnChangeRole");
			}
			Assert.Contains("[MainMenuUI]", game.Run("click BtnBack"));
		}
	}

	[Fact]
	public void TheSceneryPickerShowsLocksAndPlaysAnUnlockedScenery() {
		using (var game = new Session()) {
			game.Run("click BtnChangeRole", "drag -100");
			HEGspKit.AnswerPaidInTests(true);
			try {
				game.Run("click BtnBuy", "click BtnBack", "click BtnChangeBg");
				// With only character 2 bought, the next scenery shows 1/3: it lists characters 2,
				// 3 and 4, showing 2 in colour and 4 grey.
				string locked = game.Run("drag -50");
				Assert.Contains("(BtnLock)", locked);
				Assert.Contains("TextLock: 1/3", locked);
				Assert.Contains("<LockCharacter0: CharacterIcon2>", locked);
				Assert.Contains("<LockCharacter2: CharacterIcon4, grey>", locked);
				Assert.DoesNotContain("(BtnPlay)", locked);

				// Buying characters 3 and 4 completes that list, which unlocks scenery 1 and
				// switches to it at once.
				game.Run("click BtnBack", "click BtnChangeRole", "drag -50", "click BtnBuy", "drag -50", "click BtnBuy", "click BtnBack");
			} finally {
				HEGspKit.AnswerPaidInTests(false);
			}
			Assert.Equal(1, GameManager.Instance.SceneryId);
			Assert.NotNull(GameObject.Find("Scenery_1(Clone)"));

			// The scenery picker opens on Beach, the current one; dragging right shows Meadow, and
			// playing it replaces Scenery_1 with Scenery_0.
			Assert.Contains("TextSceneryName: Beach", game.Run("click BtnChangeBg"));
			Assert.Contains("TextSceneryName: Meadow", game.Run("drag 50"));
			Assert.Contains("[InGameUI]", game.Run("click BtnPlay", "wait 0.6"));
			Assert.Equal(0, GameManager.Instance.SceneryId);
			Assert.NotNull(GameObject.Find("Scenery_0(Clone)"));
			Assert.Null(GameObject.Find("Scenery_1(Clone)"));

			game.Run("click BtnPause", "click BtnHome", "click BtnChangeBg");
			Assert.Contains("[MainMenuUI]", game.Run("click BtnBack"));
		}
	}

	[Fact]
	public void LeaderboardShareAndSoundToggleWork() {
		string folder = Path.Combine(Path.GetTempPath(), "bounce-test-" + Guid.NewGuid().ToString("N"));
		// Both child runs share one data folder, so the second sees the sound setting the first
		// saved.
		string first = Session.RunProgram(folder, "C.UTF-8", "click BtnStartGame", "wait 1", "tap", "tap", "tap", "wait 8",
			"click BtnShare", "wait 0.6", "click BtnHome", "click BtnRank", "click ToggleCloseMusic", "click BtnChangeRole");
		string second = Session.RunProgram(folder, "C.UTF-8", "click BtnStartGame");
		Assert.True(File.Exists(folder + "/BounceGame/Screenshot.png"));
		Directory.Delete(folder, true);

		Assert.Contains("TextScore: 4", first);
		// The share line holds the message, then the screenshot path inside the data folder, then
		// one more part after the last " | ".
		Assert.Contains("> Share: I am bouncing for coins! Can you beat my score? | " + folder + "/BounceGame/Screenshot.png | ", first);
		Assert.Contains("> Leaderboard:\n>   com.example.bounce.bestscore: 4", first);
		// Only output from the character picker on is checked, since the toggle is on from there
		// and no "> Sound:" line may follow.
		string silent = first.Substring(first.IndexOf("[CharacterListSelectUI]"));
		Assert.DoesNotContain("> Sound:", silent);
		Assert.Contains("(ToggleCloseMusic: on)", second);
		Assert.DoesNotContain("> Sound:", second);
	}

	[Fact]
	public void ProgressIsKeptAcrossARestart() {
		// Not under using: Restart replaces this session, and the using below disposes the new
		// one, which deletes the shared folder.
		var game = new Session();
		game.PlayToResult();
		game.Run("click BtnHome", "click BtnChangeRole", "drag -100");
		HEGspKit.AnswerPaidInTests(true);
		try {
			game.Run("click BtnBuy", "click BtnBack");
		} finally {
			HEGspKit.AnswerPaidInTests(false);
		}
		// Waiting 6 seconds lets the play time reach the 00:00:1x line found next; Array.Find
		// gives null if no line matches.
		game.Run("wait 6");
		float gold = GameManager.Instance.Gold;
		string playTime = Array.Find(game.Output.Split('\n'), line => line.Contains("PlayGameTime: Play time 00:00:1"));
		Assert.NotNull(playTime);

		// The restarted game must show the same gold and play time, best score 4, and bought
		// character 2 selected and unlocked, and it must not show the guide again.
		using (game = game.Restart()) {
			string menu = game.Run("wait 0.1");
			Assert.Contains("TextGold: " + gold, menu);
			Assert.Contains(playTime, menu);
			Assert.Equal(4f, GameManager.Instance.BestScore);
			Assert.Equal(2, GameManager.Instance.CharacterId);
			Assert.Contains("TextCharacterCountTips: 3/33", game.Run("click BtnChangeRole"));
			Assert.DoesNotContain("TextGuideTips", game.Run("click BtnBack", "click BtnStartGame", "wait 1"));
		}
	}
}
