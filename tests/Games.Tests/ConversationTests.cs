using System.Collections.Generic;
using System.Linq;
using TaiPE_Lib;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
	// Talks with the party in chapter 1 ("OpenEnvironment"), played through the host.
	public class ConversationTests : FreshDatabase
	{
		// the scripted first talk of the fighter (with the Healer), ended at once
		static readonly string[] FirstTalk = { "wait 8", "click Nothing at all", "wait 3" };

		static GameObject Party (string name) { return GameObject.Find (name); }

		static bool Moves (string player) { return Party (player).GetComponent<BotControlScript> ().enabled; }

		static T Field<T> (object o, string name)
		{
			return (T)o.GetType ().GetField (name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (o);
		}

		// the NPC's relationship value of one facet towards the player "Player", in the game and in the database
		static float[] PlayerValue (string npc, int facet)
		{
			AIClientInterface db = new AIClientInterface ();
			db.Init ();
			int npcId = db.GetCharacterID (npc), player = db.GetPlayerID ("Player");
			return new float[] { Party (npc).GetComponent<NPCClientSide> ().myAICharInfo.GetPlayerValues (facet, player), db.GetPlayerValue (npcId, facet, player) };
		}

		// a text was on screen (a screen line may hold several lines of one text)
		static bool Shown (List<string> output, string text) { return output.Any (l => l.StartsWith ("  | ") && l.Contains (text)); }

		static SceneDirector Director () { return GameObject.Find ("SceneDirector").GetComponent<SceneDirector> (); }

		[Fact]
		public void ClickedTalkTakesTwoRepliesBranchesOnPersonalityAndTellsTheDirector ()
		{
			bool frozen = false, iconHidden = false;
			List<string> output = Host.Run ("OpenEnvironment", FirstTalk.Concat (new[] {
				"clickon ThiefEmoticon", "wait 8", "click Not now", "wait 12", "click I saw it", "wait 1" }), line => {
				if (line.StartsWith ("Thief talks")) {
					frozen = !Moves ("fighter");
					iconHidden = !Director ().ThiefEmoticon.activeSelf;
				}
			});
			Assert.Contains ("Thief talks: conversation 1, entry 1, from SD1Script", output);
			Assert.True (frozen && iconHidden);
			// the reply's inner voice in the sidebar, the NPC's answer chosen by his liking
			Assert.True (Shown (output, "[inner voice] He only thinks of loot.</color>"));
			Assert.Contains ("checking according to Like; returning: 0", output);
			Assert.True (Shown (output, "Later, then. It will keep."));
			// "I saw it" (plusTrust): the Thief trusts the player more than he did
			float[] trust = PlayerValue ("Thief", 19);
			Assert.True (trust[0] > trust[1]);
			Assert.True (Moves ("fighter"));
			Assert.False (Director ().ThiefEmoticon.activeSelf);
			Assert.Equal (1, Party ("Thief").GetComponent<NPCClientSide> ().charInfo.convsHad[0]);
			Assert.True (Field<bool> (Director (), "beginThief2ndConverse"));
		}

		[Fact]
		public void TheDirectorStartsTheFirstTalkForEachClass ()
		{
			List<string> output = Host.Run ("OpenEnvironment", new[] { "wait 8", "click Who are you", "wait 12", "click Nothing at all", "wait 2" });
			Assert.Contains ("Healer talks: conversation 1, entry 1, from SD1Script", output);
			Assert.Contains ("checking according to Trust; returning: 0", output);
			Assert.Contains (output, l => l.StartsWith ("TrueYour friend, I hope."));
			Assert.True (Field<bool> (Director (), "finishedConversation1"));
			Assert.True (Moves ("fighter"));
			Assert.True (Shown (output, "[Click the dialogue icons to talk!]"));

			output = Host.Run ("OP Text", new[] { "wait 0.1", "click Still game?", "click d)", "click d)", "click b)", "click c)", "click e)",
				"click Female", "click Yes", "wait 32", "click None at all", "wait 2" });
			Assert.Contains ("Thief talks: conversation 1, entry 1, from SD1Script", output);
			Assert.True (Shown (output, "Hey, you're finally up. Any idea how we got here?"));
			Assert.True (Field<bool> (Director (), "finishedConversation1"));
			Assert.True (Moves ("Healer"));
		}
	}
}
