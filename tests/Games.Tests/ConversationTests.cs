using System.Collections.Generic;
using System.Linq;
using TaiPE_Lib;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
	// Talks with the party in chapter 1 ("OpenEnvironment"), played through the host.
	public class ConversationTests : FreshDatabase, System.IDisposable
	{
		// the player's name is shared by every NPC and outlives a run, as it outlives a scene: back to the first one
		public void Dispose ()
		{
			// xUnit calls this after each test; the test at 360 also calls it between its runs.
			typeof (NPCClientSide).GetField ("playerName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue (null, "Player");
		}

		// the scripted first talk of the fighter (with the Healer), ended at once
		static readonly string[] FirstTalk = { "wait 8", "click Nothing at all", "wait 3" };

		static GameObject Party (string name) { return GameObject.Find (name); }

		/// <summary>
		/// The player is free when its BotControlScript is enabled.
		/// </summary>
		static bool Moves (string player) { return Party (player).GetComponent<BotControlScript> ().enabled; }

		static T Field<T> (object o, string name)
		{
			return (T)o.GetType ().GetField (name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (o);
		}

		// the NPC's relationship value of one facet towards the player "Player", in the game and in the database
		static float[] PlayerValue (string npc, int facet)
		{
			// A fresh AIClientInterface reads the database, so [1] is the stored value and [0] the
			// game's own.
			AIClientInterface db = new AIClientInterface ();
			db.Init ();
			int npcId = db.GetCharacterID (npc), player = db.GetPlayerID ("Player");
			return new float[] { Party (npc).GetComponent<NPCClientSide> ().myAICharInfo.GetPlayerValues (facet, player), db.GetPlayerValue (npcId, facet, player) };
		}

		// a text was on screen (a screen line may hold several lines of one text)
		static bool Shown (List<string> output, string text) { return output.Any (l => l.StartsWith ("  | ") && l.Contains (text)); }

		// the NPC's answer to a reply the talk branches on: the personality check after the reply picks one (by its result)
		static string Answer (List<string> output, string check, params string[] answers)
		{
			int group = output.IndexOf ("current menu effect: " + check);
			// The first "checking according to " line after the menu effect line; its last word is
			// the result.
			string result = output.Skip (group).First (l => l.StartsWith ("checking according to "));
			// The result indexes answers, e.g. "… 2" picks answers[2]; a last word that isn't an
			// integer makes int.Parse throw.
			return answers[int.Parse (result.Substring (result.LastIndexOf (' ') + 1))];
		}

		static SceneDirector Director () { return GameObject.Find ("SceneDirector").GetComponent<SceneDirector> (); }

		[Fact]
		public void ClickedTalkTakesTwoRepliesBranchesOnPersonalityAndTellsTheDirector ()
		{
			bool frozen = false, iconHidden = false;
			List<string> output = Host.Run ("OpenEnvironment", FirstTalk.Concat (new[] {
				"clickon ThiefEmoticon", "wait 12", "click Not now", "wait 12", "click I saw it", "wait 1" }), line => {
				// Checked when the Thief's talk begins: the player is frozen and the icon is
				// already hidden.
				if (line.StartsWith ("Thief talks")) {
					frozen = !Moves ("fighter");
					iconHidden = !Director ().ThiefEmoticon.activeSelf;
				}
			});
			Assert.Contains ("Thief talks: conversation 1, entry 1, from SD1Script", output);
			Assert.True (frozen && iconHidden);
			// the reply's inner voice in the sidebar, the NPC's answer chosen by his liking
			Assert.True (Shown (output, "[inner voice] He only thinks of loot.</color>"));
			Assert.True (Shown (output, Answer (output, "checFLike", "Later, then. It will keep.", "Fine. More for me.", "Fine. More for me.")));
			// "I saw it" (plusTrust): the Thief trusts the player more than he did
			float[] trust = PlayerValue ("Thief", 19);
			// The game's trust value rose above the one stored in the database.
			Assert.True (trust[0] > trust[1]);
			Assert.True (Moves ("fighter"));
			Assert.False (Director ().ThiefEmoticon.activeSelf);
			Assert.Equal (1, Party ("Thief").GetComponent<NPCClientSide> ().charInfo.convsHad[0]);
			Assert.True (Field<bool> (Director (), "beginThief2ndConverse"));
		}

		[Fact]
		public void TheDirectorStartsTheFirstTalkForEachClass ()
		{
			float talkFrom = 0f, repliesAt = 0f;
			List<string> output = Host.Run ("OpenEnvironment", new[] { "wait 8", "click Who are you", "wait 12", "click Nothing at all", "wait 2" }, line => {
				if (line.StartsWith ("Healer talks"))
					talkFrom = Time.time;
				// Only the first time the reply shows is kept.
				if (line == "  | [Who are you?]" && repliesAt == 0f)
					repliesAt = Time.time;
			});
			Assert.Contains ("Healer talks: conversation 1, entry 1, from SD1Script", output);
			// the replies come once the Healer's 56 characters are printed, one each 0.05 s at least
			Assert.True (repliesAt - talkFrom > 56 * 0.05f);
			// the answer as Dialogue hands it to DrawDialogue (its log line of the state drawn)
			string answer = Answer (output, "checFTrust", "Your friend, I hope.", "Someone as lost as you.", "Someone as lost as you.");
			Assert.Contains (output, l => l.StartsWith ("True" + answer));
			Assert.True (Field<bool> (Director (), "finishedConversation1"));
			Assert.True (Moves ("fighter"));
			Assert.True (Shown (output, "[Click the dialogue icons to talk!]"));

			// These answers make the Healer the player, and the Healer's first talk is the
			// Thief's.
			output = Host.Run ("OP Text", new[] { "wait 0.1", "click Still game?", "click d)", "click d)", "click b)", "click c)", "click e)",
				"click Female", "click Yes", "wait 34", "click None at all", "wait 5" });
			Assert.Contains ("Thief talks: conversation 1, entry 1, from SD1Script", output);
			Assert.True (Shown (output, "Hey, you're finally up. Any idea how we got here?"));
			Assert.True (Field<bool> (Director (), "finishedConversation1"));
			Assert.True (Moves ("Healer"));
		}

		[Fact]
		public void ThePlayerTypesANameOrTakesKaelAndAnEmptyNameKeepsTheOldOne ()
		{
			string[] toTheName = FirstTalk.Concat (new[] { "clickon BardEmoticon", "wait 12", "click start with names", "wait 12",
				"click Choose a name", "wait 1" }).ToArray ();
			string[] andOn = { "wait 12", "click Spare me", "wait 5" };
			// "Ariaa" with one Backspace leaves "Aria".
			List<string> output = Host.Run ("OpenEnvironment", toTheName.Concat (new[] { "type Ariaa", "key Backspace", "key Return" }).Concat (andOn));
			Assert.True (Shown (output, "Type in your name. Press Enter to finish"));
			Assert.Contains ("User entered his name: Aria", output);
			Assert.Contains ("changing according to plusNLike, player name Aria", output);
			Assert.True (Shown (output, "A fine name to begin a song."));
			Assert.Equal ("Aria", Party ("Healer").GetComponent<NPCClientSide> ().GetPlayerName ());
			Assert.InRange (Party ("Healer").GetComponent<NPCClientSide> ().myAICharInfo.AIReturnResult ("Aria", "kind", false), 0, 4);
			Assert.True (Moves ("fighter"));

			// The static name would carry "Aria" into the next run.
			Dispose ();
			// Return alone enters an empty name, and the name stays "Player".
			output = Host.Run ("OpenEnvironment", toTheName.Concat (new[] { "key Return" }).Concat (andOn));
			Assert.Contains ("User entered his name: ", output);
			Assert.Contains ("changing according to plusNLike, player name Player", output);
			Assert.True (Shown (output, "A fine name to begin a song."));
			Assert.Equal ("Player", Party ("Bard").GetComponent<NPCClientSide> ().GetPlayerName ());
			Assert.True (Moves ("fighter"));

			// the name the player feels is his
			output = Host.Run ("OpenEnvironment", toTheName.Take (toTheName.Length - 2).Concat (new[] { "click name is Kael" }).Concat (andOn));
			Assert.Contains ("changing according to plusNPity, player name Kael", output);
			Assert.Equal ("Kael", Party ("Thief").GetComponent<NPCClientSide> ().GetPlayerName ());
			// a name the NPCs know already keeps what the talks changed ("Nothing at all" in the first talk: plusTrust)
			float[] trust = PlayerValue ("Healer", 19);
			Assert.True (trust[0] > trust[1]);
		}

		[Fact]
		public void AnIconWaitsWhileThePlayerIsInATalk ()
		{
			// The Bard's icon is clicked 2 s into the Thief's talk and must be ignored.
			List<string> output = Host.Run ("OpenEnvironment", FirstTalk.Concat (new[] { "clickon ThiefEmoticon", "wait 2", "clickon BardEmoticon", "wait 1" }));
			Assert.Contains ("Thief talks: conversation 1, entry 1, from SD1Script", output);
			Assert.DoesNotContain (output, l => l.StartsWith ("Bard talks"));
			Assert.True (Director ().BardEmoticon.activeSelf);
		}

		[Fact]
		public void TheHealersRemarkHadFirstMakesTheThiefsSecondTalkStartAtEntry34 ()
		{
			// the bard: the Healer's remark (ShinyH), had before the Fighter's talk is clicked, makes the Thief's second talk start
			// at entry 34, as the director says
			List<string> output = Host.Run ("OP Text", new[] { "wait 0.1", "click Still game?", "click b)", "click b)", "click c)", "click d)",
				"click a)", "click Male", "click rubbish", "click Bard", "click Male", "click Continue", "wait 34", "click Not a clue", "wait 3",
				"clickon HealerEmoticon", "wait 12", "click see it too", "wait 3", "clickon FighterEmoticon", "wait 13", "click Both, I hope", "wait 3",
				"clickon ThiefEmoticon", "wait 1" });
			Assert.True (output.IndexOf ("curDialog descrip: ShinyH") < output.IndexOf ("showing thief second speech"));
			Assert.Contains ("Thief talks: conversation 2, entry 34, from SD1Script", output);
		}

		[Fact]
		public void EveryOutcomeTheDataNamesMovesTheDirector ()
		{
			// the Descriptions of the ExitAndAdvance entries (the outcome a talk hands to the scene that asked for it)
			HashSet<string> outcomes = new HashSet<string> ();
			foreach (string file in System.IO.Directory.GetFiles (System.IO.Path.Combine (System.AppContext.BaseDirectory, "Resources", "Dialogue"), "*.xml"))
				foreach (System.Xml.Linq.XElement entry in System.Xml.Linq.XDocument.Load (file).Descendants ("DialogEntry")) {
					// The first Field value is the entry's kind and the second its Description; an
					// entry with fewer than two Fields makes the indexing throw.
					string[] fields = entry.Descendants ("Field").Select (f => (string)f.Element ("Value")).ToArray ();
					if (fields[0] == "ExitAndAdvance" && fields[1] != "")
						outcomes.Add (fields[1]);
				}
			// More than 10 outcomes shows that the dialogue files were found and read.
			Assert.True (outcomes.Count > 10);
			Host.Run ("OpenEnvironment", new[] { "wait 0.1" });
			SceneDirector director = Director ();
			NPCClientSide thief = Party ("Thief").GetComponent<NPCClientSide> ();
			// With talkFrom set to SD1Script, FinishedConversation hands the outcome to the
			// director.
			typeof (NPCClientSide).GetField ("talkFrom", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue (thief, "SD1Script");
			// Every private bool and int field of the director is compared.
			System.Reflection.FieldInfo[] state = typeof (SceneDirector).GetFields (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Where (f => f.FieldType == typeof (bool) || f.FieldType == typeof (int)).ToArray ();
			foreach (string outcome in outcomes) {
				// Outcomes are applied one after another, so each one must change a field from the
				// state the earlier ones left.
				object[] before = state.Select (f => f.GetValue (director)).ToArray ();
				thief.FinishedConversation (true, true, outcome);
				Assert.True (state.Where ((f, k) => !f.GetValue (director).Equals (before[k])).Any (), outcome + " moves nothing");
			}
		}
	}
}
