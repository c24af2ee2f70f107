using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
	// The scenes the missing overview would load (the artifact and memory event, event 4) and the party menu
	// outside battles, played through the host with what chapter 1 carries over (the fighter plays).
	public class EventSceneTests : FreshDatabase
	{
		// a text was on screen (a screen line may hold several lines of one text)
		static bool Shown (List<string> output, string text) { return output.Any (l => l.StartsWith ("  | ") && l.Contains (text)); }

		/// <summary>
		/// The player's record sits on CollidePlayer and every other member's on NPCClientSide, so
		/// the tag decides which component to read.
		/// </summary>
		static CharacterInfo Record (string name)
		{
			GameObject go = GameObject.Find (name);
			return go.tag == "Player" ? go.GetComponent<CollidePlayer> ().playerInfo : go.GetComponent<NPCClientSide> ().charInfo;
		}

		static int Index (List<string> output, string line) { return output.IndexOf (line); }

		// the walking speed the scripts gave the body's animator
		static float Speed (GameObject go)
		{
			// Animator keeps its float parameters in the private m_Floats dictionary, read here
			// through reflection; a Speed never set reads 0.
			Dictionary<string, float> floats = (Dictionary<string, float>)typeof (Animator).GetField ("m_Floats", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (go.GetComponent<Animator> ());
			return floats.GetValueOrDefault ("Speed");
		}

		/// <summary>
		/// The player's BotControlScript is enabled again only once a talk has let go of him, so
		/// Talk stops on this.
		/// </summary>
		static bool Free () { return GameObject.FindWithTag ("Player").GetComponent<BotControlScript> ().enabled; }

		// a talk played to its end whatever the data says: the first reply each time, Space at a "Continue" arrow
		static IEnumerable<string> Talk (string emoticon)
		{
			if (emoticon != null)
				yield return "clickon " + emoticon;
			// At most 200 commands, so a talk that never frees the player ends the loop instead of
			// hanging the run.
			for (int i = 0; i < 200 && !Free (); i++) {
				List<KeyValuePair<string, Rect>> buttons = Engine.ScreenButtons ();
				// The first reply is found by its place on screen (110, 627), not its text, so any
				// data works.
				KeyValuePair<string, Rect> first = buttons.FirstOrDefault (b => b.Value.x == 110f && b.Value.y == 627f);
				// The "Continue" arrow goes first: while it shows, Space is pressed rather than a
				// reply clicked.
				if (buttons.Any (b => b.Key == "dialogueArrow"))
					yield return "key Space";
				else if (first.Key != null)
					yield return "click " + first.Key;
				else
					yield return "wait 0.5";
			}
			// Gives the scene time to act on the talk's end before the next command.
			yield return "wait 6";
		}

		/// <summary>
		/// Flattens the steps into one command list. A string is not an IEnumerable&lt;string&gt;,
		/// so it takes the cast branch, while talks and probes give their own commands.
		/// </summary>
		static IEnumerable<string> Then (params object[] steps)
		{
			foreach (object step in steps)
				foreach (string command in step as IEnumerable<string> ?? new[] { (string)step })
					yield return command;
		}

		[Fact]
		public void ArtifactEventGoesFromTheArtifactThroughTheMemoryAndEvadneToTheOverview ()
		{
			Vector3 cameraOverPlayer = Vector3.zero;
			float[] walkAfterTheTouch = null;
			bool artifactAt2s = false;
			// These local iterators give no command. Their body runs only when the host pulls them
			// from the list, so they read the scene at that point in the script.
			IEnumerable<string> Artifact ()
			{
				artifactAt2s = Engine.ScreenPictures ().Any (p => p.Key == "artifact");
				yield break;
			}
			IEnumerable<string> Walking ()
			{
				walkAfterTheTouch = new[] { "Healer", "Thief", "Bard" }.Select (n => Speed (GameObject.Find (n))).ToArray ();
				yield break;
			}
			List<string> output = Host.Run ("ArtifactEvent", Then (
				// the icons appear after 2 s; one talk before the artifact, the others are left
				"wait 2.5", Talk ("ThiefEmoticon"), "enter artifactSphere", "wait 2", Artifact (), "wait 1", Walking (), "wait 12",
				// the memory: the talks left and the Thief's next one, then Evadne walks up and talks
				Talk ("ThiefEmoticon"), Talk ("BardEmoticon"), Talk ("HealerEmoticon"), "wait 6", Talk (null),
				// back at the scope: three talks, then the Bard's last word, the fade and the overview
				Talk ("ThiefEmoticon"), Talk ("BardEmoticon"), Talk ("HealerEmoticon"), Talk ("BardEmoticon"), "wait 20"), line => {
				// The offset must be taken as the overview scene starts, because the run ends
				// right after it.
				if (line.StartsWith ("scene: OverviewMode"))
					cameraOverPlayer = GameObject.Find ("Main Camera").transform.position - GameObject.FindWithTag ("Player").transform.position;
			});
			Assert.True (Shown (output, "(picture: artifact)") && Shown (output, "(picture: noiseBG)"));
			// the artifact's picture shows for 3 s after the touch
			Assert.True (artifactAt2s);
			// the party's walk-in at the start is not played again when the artifact is touched
			Assert.Equal (new float[] { 0, 0, 0 }, walkAfterTheTouch);
			// a talk had before the artifact is marked had, the one left is offered again in the memory
			Assert.Contains ("Thief talks: conversation 4, entry 1, from ", output);
			Assert.Contains ("Thief talks: conversation 5, entry 1, from ", output);
			Assert.Contains ("Bard talks: conversation 4, entry 1, from ", output);
			// Evadne comes once the three talks are over, and her talk's end brings the party back
			int evadne = Index (output, "Evadne talks: conversation 1, entry 1, from SD4Script");
			Assert.True (evadne > Index (output, "Healer talks: conversation 5, entry 1, from "));
			Assert.True (Shown (output, "You don't remember me. But I remember all of you."));
			Assert.True (Index (output, "Got to IsConversationOver") > evadne);
			Assert.Contains ("Bard talks: conversation 7, entry 1, from ", output);
			Assert.True (Shown (output, "(picture: overviewBG)"));
			Assert.Equal ("OverviewMode has no script in this code: the run ends here.", output.Last ());
			// the camera rose from behind the player (6 m up) by the level end's zoom of 5 m at most
			Assert.InRange (cameraOverPlayer.y, 6f, 11f);
			Assert.True (GameObject.Find ("VarHolder").GetComponent<Persistence> ().event2Complete);
			// Seven conversations, all had but the last.
			Assert.Equal (new[] { 1, 1, 1, 1, 1, 1, 0 }, Record ("Thief").convsHad);
		}

		[Fact]
		public void Event4PlacesThePartyAndAfterTwoSecondsEachOffersItsTalk ()
		{
			// The two shows fall at 1.5 s and 2.5 s, on either side of the icons' 2 s mark.
			List<string> output = Host.Run ("Event4", new[] { "wait 1.5", "show", "wait 1", "show", "clickon BardEmoticon", "wait 8" });
			// Each show's lines run from the line after a "show:" to the first line not indented;
			// the second list skips past the first "show:".
			List<string>[] shows = { output.SkipWhile (l => !l.StartsWith ("show:")).Skip (1).TakeWhile (l => l.StartsWith (" ")).ToList (),
				output.SkipWhile (l => !l.StartsWith ("show:")).Skip (1).SkipWhile (l => !l.StartsWith ("show:")).Skip (1).TakeWhile (l => l.StartsWith (" ")).ToList () };
			Assert.DoesNotContain ("  | (?)", shows[0]);
			Assert.Equal (3, shows[1].Count (l => l == "  | (?)"));
			Vector3 home = GameObject.Find ("MarkerEventPosition4").transform.position;
			Assert.Equal (home, GameObject.Find ("fighter").transform.position);
			// The Thief stands 6 m behind the marker along z, while the player stands on it.
			Assert.Equal (home + new Vector3 (0f, 0f, -6f), GameObject.Find ("Thief").transform.position);
			// the Bard's next talk: the artifact event ended with his last word (conversation 7)
			Assert.Contains ("Bard talks: conversation 8, entry 1, from ", output);
			Assert.True (Shown (output, "(picture: dialogueNPCBubble"));
			// the player's quit at the end of the run closes and releases each NPC's personality database connection
			System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			// myDB and con are private, so both are reached through reflection.
			object db = typeof (TaiPE_Lib.AIClientInterface).GetField ("myDB", hidden).GetValue (GameObject.Find ("Thief").GetComponent<NPCClientSide> ().myAICI);
			System.Data.Common.DbConnection connection = (System.Data.Common.DbConnection)typeof (SQLiteDatabase).GetField ("con", hidden).GetValue (db);
			// A disposed connection throws on State, which is how the test tells the connection
			// was released.
			Assert.Throws<System.ObjectDisposedException> (() => connection.State);
		}

		[Fact]
		public void PartyMenuShowsStatsUsesAnItemAndCastsAHealOnAClickedMember ()
		{
			// the Thief still poisoned from a battle
			IEnumerable<string> Poisoned ()
			{
				// Runs after the 2.5 s wait, so the poison is set once the party is placed and
				// before the menu opens.
				Record ("Thief").ChangeCurrentPoisonEffect (true);
				yield break;
			}
			List<string> output = Host.Run ("Event4", Then ("wait 2.5", Poisoned (), "click infoToggleOn",
				"click ITEM", "click Healing Potion", "wait 0.5", "clickon fighter", "wait 0.3", "click ITEM", "click Antidote Potion", "wait 2",
				"click Healer", "click CAST SPELL", "click Small Heal", "wait 0.5", "clickon Thief", "wait 4",
				"click CAST SPELL", "click Small Heal", "wait 0.5", "clickon fighter", "wait 1", "click CAST SPELL", "wait 4"));
			Assert.True (Shown (output, "Healer \tHP 98/98  MP 50/50"));
			Assert.True (Shown (output, "Click on target\n  | of your item"));
			// the potion, then the Healer's heal on the player (named by the player's own record)
			Assert.Equal (140, Record ("fighter").GetCurrentHP ());
			Assert.DoesNotContain (output, l => l.StartsWith ("exception"));
			// the potion used leaves the bag, not the Antidote Potion picked during its throw
			Assert.Equal (new[] { "Healing Potion", "Antidote Potion", "Antidote Potion" }, Record ("fighter").availableItems);
			Assert.True (Shown (output, "Click on target\n  | of your spell"));
			Assert.Equal (115, Record ("Thief").GetCurrentHP ());
			// each spell costs its own MP (10), not that of the last spell in the list, opened again during the cast
			Assert.Equal (30, Record ("Healer").GetCurrentMP ());
			Assert.True (Shown (output, "<color=orange>\n  | Healer: "));
			Assert.True (Shown (output, "Thief  \tHP 115/95  MP 20/20"));
			// over the healed Thief, beside his new HP, that he is poisoned
			Assert.True (Shown (output, "Poisoned!"));
		}

		[Fact]
		public void ASpellClickThatHitsNoPartyMemberCastsNothingAndAsksAgain ()
		{
			List<string> output = Host.Run ("Event4", new[] { "wait 2.5", "click infoToggleOn",
				"click Healer", "click CAST SPELL", "click Small Heal", "clickworld 0 -20", "wait 1", "show" });
			Assert.Contains ("Can't cast there!", output);
			Assert.True (Shown (output.SkipWhile (l => !l.StartsWith ("show:")).ToList (), "Can't use spell there!\n  | Try again."));
			// 50 MP and 95 HP are the starting values, so nothing was spent or healed.
			Assert.Equal (50, Record ("Healer").GetCurrentMP ());
			Assert.Equal (95, Record ("Thief").GetCurrentHP ());
		}

		[Fact]
		public void ResuscitateOnALivingMemberNeitherLowersHisHealthNorMovesHim ()
		{
			Vector3 place = Vector3.zero;
			IEnumerable<string> Before ()
			{
				place = GameObject.Find ("Thief").transform.position;
				yield break;
			}
			Host.Run ("Event4", Then ("wait 2.5", Before (), "click infoToggleOn",
				"click Healer", "click CAST SPELL", "click Resuscitate", "wait 0.5", "clickon Thief", "wait 5"));
			Assert.Equal (95, Record ("Thief").GetCurrentHP ());
			// Exact equality: the cast must not move him at all.
			Assert.Equal (place, GameObject.Find ("Thief").transform.position);
		}

		[Fact]
		public void ThePartyMenuIsHiddenDuringABattle ()
		{
			bool shownBefore = false;
			// chapter 1: the menu opens after the first talk; touching the artifact leads to the wolves' ambush
			Host.Run ("OpenEnvironment", new[] { "wait 8", "click Nothing at all", "wait 3", "enter gearSphere", "wait 33" }, line => {
				// The button is looked for as the collision with the fighter is logged, which is
				// before the battle opens.
				if (line == "collided with fighter (UnityEngine.GameObject)")
					shownBefore = Engine.ScreenButtons ().Any (b => b.Key == "infoToggleOn");
			});
			BattleClass battle = GameObject.FindWithTag ("Player").GetComponent<BattleClass> ();
			Assert.True (shownBefore);
			// battleInProgress is private and read through reflection.
			Assert.True ((bool)typeof (BattleClass).GetField ("battleInProgress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (battle));
			Assert.DoesNotContain (Engine.ScreenButtons (), b => b.Key.StartsWith ("infoToggle"));
			// the turn order shows the battlers' pictures
			Assert.Contains (Engine.ScreenPictures (), p => p.Key == "iconWolf1" && p.Value.y == 700f);
		}
	}
}
