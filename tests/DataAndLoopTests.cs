/*
 * Checks the shipped data and the level-loading path. Items are read per region with
 * region-specific store links, quiz questions must each have three answers with exactly one true,
 * and a LoadLevelInfo set up in the loading frame survives a scene change that removes the old
 * scene's objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class DataAndLoopTests
{
	[Fact]
	public void ItemsLoadFromTheShippedFileWithTheRegionsLink()
	{
		var ca = new ItemsDataBase();
		ca.LoadFromFile("CA");
		var us = new ItemsDataBase();
		us.LoadFromFile("US");

		Item season = ca.Items["season1"];
		Assert.Equal("Season One", season.title);
		Assert.Equal("season1", season.image);
		Assert.Equal(3, season.subItems.Count);
		Assert.False(string.IsNullOrEmpty(season.subItems[0].description));
		Assert.Contains("/ca/", season.iTunesLink);
		Assert.Contains("/us/", us.Items["season1"].iTunesLink);
		// An item with no store link gets an empty string, not null.
		Assert.Equal(string.Empty, ca.Items["sketch"].iTunesLink);
		Assert.NotNull(Resources.Load("Images/" + season.image, typeof(Texture2D)));
	}

	[Fact]
	public void QuestionsLoadWithThreeAnswersAndOneTrue()
	{
		var questions = new QuestionsDataBase();
		questions.LoadFromFile();

		Assert.True(questions.Questions.Count >= 7);
		// Questions are keyed by their index as text, from 0 to Count - 1; a missing key would
		// throw KeyNotFoundException.
		for (int i = 0; i < questions.Questions.Count; i++) {
			Question q = questions.Questions[i.ToString()];
			Assert.Equal(3, q.answers.Count);
			Assert.Single(q.answers, a => a.statement);
		}
	}

	[Fact]
	public void LevelInfoCreatedInTheLoadingFrameSurvivesTheLoad()
	{
		Play.Start("SpecialSplash");
		Engine.RegisterScene("Blank", () => new GameObject("Ground"));
		Engine.Load("Blank");
		new GameObject("Old");

		LoadLevelInfo.SetPlayableLevel("Blank", 4);
		LoadLevelInfo.LoadPlayableLevel();
		// One second of engine time covers the load. Old, made before it, is gone afterwards,
		// while the level info keeps name Blank and id 4.
		Engine.Run(1f);

		Assert.Equal("Blank", Application.loadedLevelName);

		Assert.Null(GameObject.Find("Old"));
		Assert.NotNull(GameObject.Find("Ground"));
		Assert.Equal("Blank", LoadLevelInfo.GetLvlName());
		Assert.Equal(4, LoadLevelInfo.GetLvlID());
	}
}
