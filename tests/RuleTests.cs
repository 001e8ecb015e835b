/*
 * Calls GameManager and LocalDataManager inside a Session to check single rules, and checks the
 * picker and ad rules through commands. Each session starts from an empty data folder, so every
 * test begins from first-start defaults.
 */
using System.IO;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests {

	[Fact]
	public void FreeGiftsWaitLongerAfterEachClaim() {
		using (var game = new Session()) {
			Assert.True(GameManager.Instance.IsHaveFreeGift());
			// Each claim sets the next wait in seconds: 3, 15, 45, 90 and then 180 minutes, and it
			// stays at 180; one second of slack allows for the time between setting and reading.
			foreach (float wait in new float[] { 180, 900, 2700, 5400, 10800, 10800 }) {
				GameManager.Instance.SetFreeGiftForNewTime();
				Assert.InRange(GameManager.Instance.GetLeftFreeGiftTime(), wait - 1, wait);
				Assert.False(GameManager.Instance.IsHaveFreeGift());
			}
		}
	}

	[Fact]
	public void TheInterstitialNeverShowsUnderEightAndAlwaysFromTwenty() {
		using (var game = new Session()) {
			string low = game.PlayToResult();
			Assert.Contains("TextScore: 4", low);
			Assert.DoesNotContain("Ad: interstitial shown", low);

			game.Run("click BtnReplay");
			// The score is forced to 20 during the replay, so the result must show the
			// interstitial.
			GameManager.Instance.Score = 20;
			Assert.Contains("> Ad: interstitial shown", game.PlayToResult("wait 0"));
		}
	}

	[Fact]
	public void TheBestScoreNeverFalls() {
		using (var game = new Session()) {
			// A lower best is ignored; a higher one is also stored by LocalDataManager.
			GameManager.Instance.BestScore = 10;
			GameManager.Instance.BestScore = 5;
			Assert.Equal(10f, GameManager.Instance.BestScore);
			GameManager.Instance.BestScore = 12;
			Assert.Equal(12f, LocalDataManager.Instance.GetBestScore());
		}
	}

	[Fact]
	public void ASceneryIsUsedOnceEveryCharacterItListsIsUnlocked() {
		using (var game = new Session()) {
			LocalDataManager.Instance.UnlockCharacter(2);
			LocalDataManager.Instance.UnlockCharacter(3);
			// Scenery 1 lists characters 2, 3 and 4, so with 4 locked nothing changes; once 4 is
			// unlocked, checking character 1, which is not on the list, keeps scenery 2, while
			// checking 4 unlocks scenery 1 and uses it.
			GameManager.Instance.CheckUnlockSceneryAndUse(3);
			Assert.Equal(0, GameManager.Instance.SceneryId);
			Assert.False(LocalDataManager.Instance.IsSceneryUnlock(1));

			LocalDataManager.Instance.UnlockCharacter(4);
			GameManager.Instance.SceneryId = 2;
			GameManager.Instance.CheckUnlockSceneryAndUse(1);
			Assert.Equal(2, GameManager.Instance.SceneryId);

			GameManager.Instance.CheckUnlockSceneryAndUse(4);
			Assert.Equal(1, GameManager.Instance.SceneryId);
			Assert.True(LocalDataManager.Instance.IsSceneryUnlock(1));
		}
	}

	[Fact]
	public void AFirstStartHasDefaultsAndWritesAreSavedInOneBatch() {
		using (var game = new Session()) {
			LocalDataManager data = LocalDataManager.Instance;
			Assert.Equal(0f, data.GetGoldCount());
			Assert.Equal(0f, data.GetBestScore());
			Assert.True(data.IsCharacterUnlock(0) && data.IsCharacterUnlock(1));
			Assert.False(data.IsCharacterUnlock(2));
			Assert.True(data.IsSceneryUnlock(0));
			Assert.False(data.IsSceneryUnlock(1));
			Assert.Equal(1, data.GetSelectedCharacterId());
			Assert.Equal(0, data.GetSelectedSceneryId());

			string file = Path.Combine(game.DataFolder, "BounceGame", "PlayerPrefs.txt");
			// Changes are saved together: gold set at 1.1 s and raised at 1.7 s is not yet in the
			// file at 2.5 s, but the total 7 is there by 2.8 s.
			game.Run("wait 1.1");
			string saved = File.ReadAllText(file);
			data.SetGoldCount(5);
			game.Run("wait 0.6");
			data.AddGoldCount(2);
			game.Run("wait 0.8");
			Assert.Equal(saved, File.ReadAllText(file));
			game.Run("wait 0.3");
			Assert.Contains("\t7\n", File.ReadAllText(file));
		}
	}

	[Fact]
	public void ThePickerSnapsToTheNearestItemAndStopsAtTheLast() {
		using (var game = new Session()) {
			game.Run("click BtnChangeRole");
			// A drag of -70 snaps to the next item, Bunny, and 30 more reaches Kitty; a huge drag
			// stops at Wizard, the last item, and never selects id 33.
			Assert.Contains("TextCharacterName: Bunny", game.Run("drag -70"));
			Assert.Contains("TextCharacterName: Kitty", game.Run("drag -30"));
			string end = game.Run("drag -2000");
			Assert.Contains("TextCharacterName: Wizard", end);
			Assert.DoesNotContain("selectedId = 33", end);
		}
	}
}
