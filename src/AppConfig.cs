using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's fixed settings: counts, prices, store and leaderboard ids.
/// </summary>
public class AppConfig {

	// Ids 0 to 32: 0 is the picker's random slot, 1 to 32 are characters.
	public const int CharacterCount = 33;
	public const int SceneryCount = 5;

	public const int AwardPrice = 100;
	public const int WatchADGold = 20;

	public const string RankID = "com.example.bounce.bestscore";

	// Nineteen characters, followed by the character id.
	const string CharacterIAPPrefix = "com.example.bounce.";

	/// <summary>
	/// The characters that together unlock a scenery: none for scenery 0, which is unlocked from
	/// the start, three for each other one, one for each lock slot of the scenery picker.
	/// </summary>
	public static List<int> SceneryUnlockIds(int sceneryId) {
		List<int> ids = new List<int>();
		if (sceneryId > 0) {
			for (int i = 0; i < 3; i++) {
				ids.Add(sceneryId * 3 - 1 + i);
			}
		}
		return ids;
	}

	public static int RandomGiftGold() {
		return Random.Range(20, 51);
	}

	public static int RandomBuyCharacterId() {
		return Random.Range(1, CharacterCount);
	}

	public static string GetCharacterIAPID(int characterId) {
		return CharacterIAPPrefix + characterId;
	}

	public static bool IsChineseLanguage() {
		return Application.systemLanguage == SystemLanguage.Chinese
			|| Application.systemLanguage == SystemLanguage.ChineseSimplified
			|| Application.systemLanguage == SystemLanguage.ChineseTraditional;
	}
}
