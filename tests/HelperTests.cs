/*
 * Exercises helpers from DrariTra and the PlayerData component: round-tripping an object through
 * named storage, parsing a vegetable xml into name, comment and point per key, null and empty
 * checks, and stored scores with their defaults.
 */
using System.Collections.Generic;
using System.IO;
using DrariTra;
using UnityEngine;
using Xunit;

// The helpers that the game's code offers.
public class HelperTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from an empty in-memory
	/// PlayerPrefs store.
	/// </summary>
	public HelperTests() => PlayerPrefs.DeleteAll();

	[Fact]
	public void FileControllerSavesAnObjectAndLoadsItBack() {
		Assert.True(FileController.Save("list", new List<string> { "onion", "carrot" }));
		Assert.Equal(new List<string> { "onion", "carrot" }, FileController.Load<List<string>>("list"));
		// A name that was never saved loads as null.
		Assert.Null(FileController.Load<List<string>>("never"));
	}

	[Fact]
	public void YasaiZukanReadsEachOyasaiAndAMissingFileGivesNone() {
		var xml = Path.GetTempFileName();
		File.WriteAllText(xml, "<Zukan><Oyasai OyasaiKey='onion' OyasaiName='たまねぎ' OyasaiPoint='-10'>からい</Oyasai>"
			+ "<Oyasai OyasaiKey='tomato' OyasaiName='トマト' OyasaiPoint='-10'>あかい</Oyasai></Zukan>");
		var zukan = DrariTraRead.getYasaiZukan(xml);
		Assert.Equal(new[] { "たまねぎ", "からい", "-10" }, zukan["onion"]);
		Assert.Equal(new[] { "トマト", "あかい", "-10" }, zukan["tomato"]);
		// A file that does not exist gives an empty result instead of an error.
		Assert.Empty(DrariTraRead.getYasaiZukan(xml + ".missing"));
	}

	[Fact]
	public void EmptyChecksAndDefaults() {
		Assert.True(DrariTraRead.isEmpty(""));
		Assert.True(DrariTraRead.isEmpty(new List<int>()));
		Assert.False(DrariTraRead.isEmpty(new List<int> { 1 }));
		Assert.Equal("x", DrariTraRead.strNVL(null, "x"));
		Assert.Equal("a", DrariTraRead.strNVL("a", "x"));
		Assert.NotNull(DrariTraRead.NVL<List<int>>(null));
	}

	[Fact]
	public void PlayerDataKeepsScoresAndVolumes() {
		var data = new GameObject("data").AddComponent<PlayerData>();
		data.SaveScore("highScoreHard", 120);
		Assert.Equal(120, data.LoadScore("highScoreHard"));
		Assert.Equal(0, data.LoadScore("highScoreEasy"));
		// With nothing stored, a volume reads as 1 and a score as 0.
		Assert.Equal(1, data.LoadVolumeSetting("BGMvolume"));
	}
}
