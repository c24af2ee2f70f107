/*
 * Exercises the personality library through AIClientInterface against a database rebuilt from the
 * seed script before each test, so every expected number below is either a seed value or a change
 * traced from one. The base constructor runs first, so Init here opens the fresh file. Dispose
 * restores the culture that one test switches. The tests cover name lookups, registering players,
 * how stimuli move facets and relationship values, resetting to the seed, and counting recent
 * interactions.
 */
using System.Globalization;
using TaiPE_Lib;
using Xunit;

namespace Games.Tests
{
	public class PersonalityLibraryTests : FreshDatabase, System.IDisposable
	{
		private readonly AIClientInterface ai = new AIClientInterface();
		/// <summary>
		/// Captured before any test body runs, so Dispose can put it back after a test sets another
		/// culture.
		/// </summary>
		private readonly CultureInfo culture = CultureInfo.CurrentCulture;

		public PersonalityLibraryTests()
		{
			ai.Init();
		}

		public void Dispose()
		{
			CultureInfo.CurrentCulture = culture;
		}

		[Fact]
		public void LooksUpCharactersPlayersFacetsAndResponses()
		{
			int fighter = ai.GetCharacterID("Fighter");
			Assert.Equal(1, fighter);
			Assert.Equal("Fighter", ai.QueryName(fighter));
			// An unknown name gives 0 rather than throwing, so 0 means no such character.
			Assert.Equal(0, ai.GetCharacterID("Nobody"));
			Assert.Equal(90f, ai.GetFacetValue((int)values.dutifulness, fighter));
			Assert.Equal(70f, ai.GetFacetValue((int)values.impulsive, ai.GetCharacterID("Thief")));
			Assert.Equal(50f, ai.GetFacetValue((int)values.warmth, ai.GetCharacterID("Wolf2")));
			Assert.Equal(12, ai.GetNumPlayers());
			Assert.Equal(new[] { "Player", "Fighter", "Healer", "Thief", "Bard", "Kael", "Caela", "Benny the Blank", "The Blank", "Wolf1", "Wolf2", "Wolf3" }, ai.GetAllPlrNames());
			Assert.Equal("kind", ai.GetResponseType(1));
			// A response number with no entry gives "none".
			Assert.Equal("none", ai.GetResponseType(99));
			Assert.Equal(300, ai.NumRows("tblValues"));
		}

		[Fact]
		public void InitFailsWhenTheDatabaseCannotBeOpened()
		{
			// A directory with the database's file name is placed in a new current directory, so
			// opening the relative file name fails and Init must surface that as a DbException.
			string here = System.IO.Directory.GetCurrentDirectory();
			string elsewhere = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(elsewhere, "dbPersonality.db"));
			System.IO.Directory.SetCurrentDirectory(elsewhere);
			try
			{
				Assert.ThrowsAny<System.Data.Common.DbException>(() => new AIClientInterface().Init());
			}
			finally
			{
				// Restored before deleting, so the temporary directory is no longer current, and
				// later tests find the database by its relative name again.
				System.IO.Directory.SetCurrentDirectory(here);
				System.IO.Directory.Delete(elsewhere, true);
			}
		}

		[Fact]
		public void RegistersAPlayerOnceAndStartsItsRelationshipAtZero()
		{
			ai.SetPlayerName("Mira");
			// The second call must add no row: the count only goes from 12 to 13.
			ai.SetPlayerName("Mira");
			int mira = ai.GetPlayerID("Mira");
			Assert.Equal(13, mira);
			Assert.Equal(13, ai.GetNumPlayers());
			Assert.Equal(0f, ai.GetPlayerValue(ai.GetCharacterID("Healer"), (int)values.trust, mira));
			Assert.Equal(0, ai.GetPlayerID("Stranger"));
		}

		[Fact]
		public void StimuliAnswerAndMoveFacetsAndRelationship()
		{
			// on a machine that writes numbers with a decimal comma
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			int healer = ai.GetCharacterID("Healer");
			int player = ai.GetPlayerID("Player");
			int response = ai.AIReturnResult("Healer", "Player", "kind");
			Assert.InRange(response, 0, 4);
			// kind: +warmth (correlation 1, elasticity 1) with base change 5 and background factor 0.1
			Assert.Equal(5f, ai.GetPlayerValue(healer, (int)values.warmth, player));
			// The facet moves by the player change times the background factor: 50 + 5 × 0.1 =
			// 50.5.
			Assert.Equal(50.5f, ai.GetFacetValue((int)values.warmth, healer));
			// and -angryhost (correlation 1, elasticity 0.5)
			Assert.Equal(-2.5f, ai.GetPlayerValue(healer, (int)values.angryhost, player));
			// The player change is 5 × 0.5 = 2.5 downward, and the facet becomes 50 − 2.5 × 0.1 =
			// 49.75.
			Assert.Equal(49.75f, ai.GetFacetValue((int)values.angryhost, healer));

			ai.AINoResult("Healer", "Player", "anger");
			// anger: +angryhost (1, 0.5) takes back what kind gave, -warmth (1, 0.15)
			Assert.Equal(0f, ai.GetPlayerValue(healer, (int)values.angryhost, player));
			// The relationship value becomes 5 − 5 × 0.15 = 4.25, and angryhost becomes −2.5 + 2.5
			// = 0.
			Assert.Equal(4.25f, ai.GetPlayerValue(healer, (int)values.warmth, player));
			Assert.InRange(ai.AIReturnResult("Healer", "Player", "anxiety", false), 0, 4);
			Assert.Equal(50f, ai.GetFacetValue((int)values.anxiety, healer));

			// An unknown stimulus gives −1 instead of throwing.
			Assert.Equal(-1, ai.AIReturnResult("Healer", "Player", "dance", false));
		}

		[Fact]
		public void ResetBringsBackTheSeed()
		{
			int fighter = ai.GetCharacterID("Fighter");
			int player = ai.GetPlayerID("Player");
			ai.AINoResult("Fighter", "Player", "kind");
			ai.AINoResult("Fighter", "Player", "kind");
			Assert.NotEqual(40f, ai.GetFacetValue((int)values.warmth, fighter));

			// Both resets run because the checks below cover facets, relationship values and
			// history rows.
			ai.resetPersonalities();
			ai.resetPlayerEffects();
			Assert.Equal(40f, ai.GetFacetValue((int)values.warmth, fighter));
			Assert.Equal(80f, ai.GetFacetValue((int)values.competence, fighter));
			Assert.Equal(0f, ai.GetPlayerValue(fighter, (int)values.warmth, player));
			Assert.Equal(0, ai.AIPlayerHistoryNums(5, "Fighter", "Player", "kind"));
		}

		[Fact]
		public void HistoryCountsTheLastInteractions()
		{
			ai.AINoResult("Bard", "Kael", "kind");
			ai.AINoResult("Bard", "Kael", "anger");
			ai.AINoResult("Bard", "Kael", "kind");
			ai.AIReturnResult("Bard", "Kael", "sadness", false);

			// These counts only fit if the sadness call, made with false, left no history row. The
			// last three entries are then kind, anger, kind, giving 2. The last two, anger and
			// kind, give 1. Counting kind or anger over three gives 3.
			Assert.Equal(2, ai.AIPlayerHistoryNums(3, "Bard", "Kael", "kind"));
			Assert.Equal(1, ai.AIPlayerHistoryNums(2, "Bard", "Kael", "kind"));
			Assert.Equal(3, ai.AIPlayerHistoryNums(3, "Bard", "Kael", "kind", "anger"));
			Assert.Equal(0, ai.AIPlayerHistoryNums(3, "Bard", "Caela", "kind"));
			// The 2 kind entries out of 3, about 66.7%, clear 60 but not 70.
			Assert.True(ai.AIPlayerHistory(3, "Bard", "Kael", 60f, "kind"));
			Assert.False(ai.AIPlayerHistory(3, "Bard", "Kael", 70f, "kind"));
		}
	}
}
