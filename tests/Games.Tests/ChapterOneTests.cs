using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
	// Chapter 1 ("OpenEnvironment", run by SceneDirector) played through the host from waking to the load of "OverviewMode".
	public class ChapterOneTests : FreshDatabase
	{
		/// <summary>
		/// Every raw entry of the run, unsplit, in arrival order; WinTheAmbush reads it between its
		/// commands to see what the game answered.
		/// </summary>
		List<string> seen = new List<string> ();
		Vector3 cameraOverPlayer;

		List<string> Play (string scene, IEnumerable<string> commands)
		{
			// a screen prints as one entry of several lines
			return Host.Run (scene, commands.Take (5000), line => {
				seen.Add (line);
				// The offset is taken when the OverviewMode load is printed, so it holds the
				// camera's place at the level end.
				if (line.StartsWith ("scene: OverviewMode"))
					cameraOverPlayer = GameObject.Find ("Main Camera").transform.position - GameObject.FindWithTag ("Player").transform.position;
			}).SelectMany (l => l.Split ('\n')).ToList ();
		}

		static bool OnScreen (string button)
		{
			return Engine.ScreenButtons ().Any (b => b.Key == button);
		}

		static object Field (object o, string name)
		{
			// Reads a private instance field by name; a name the type lacks makes GetField return
			// null, and the call then throws.
			return o.GetType ().GetField (name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue (o);
		}

		static string Point (Vector3 p)
		{
			// Only x and z, in the invariant culture so the decimal mark is always '.', e.g. (1.5,
			// 0, -2) gives "1.5 -2".
			return p.x.ToString (CultureInfo.InvariantCulture) + " " + p.z.ToString (CultureInfo.InvariantCulture);
		}

		// The party's side of the wolves' ambush, as a player plays it: whenever a party member may act, ATTACK and a
		// click on the square of the nearest wolf still standing (beside its body, which hides the square); when that
		// one is out of reach, a step toward it, or END TURN when the step is blocked or the member won't fight.
		IEnumerable<string> WinTheAmbush ()
		{
			BattleClass battle = GameObject.FindWithTag ("Player").GetComponent<BattleClass> ();
			// Game time bounds the fight at 600 s; it also ends when the engine stops or once
			// "DoneWithWolves called" has shown.
			for (float end = Time.time + 600f; Time.time < end && !Engine.stopped && !seen.Contains ("DoneWithWolves called");) {
				// Acting needs ATTACK on screen, the party's turn and turn points left; otherwise
				// poll again.
				if (!OnScreen ("ATTACK") || !(bool)Field (battle, "playerTurn") || (int)Field (battle, "myTurnPoints") <= 0) {
					yield return "wait 0.5";
					continue;
				}
				// The acting member's tag is the entry of keyTurnArray at index myTurn.
				GameObject actor = GameObject.FindWithTag (((string[])Field (battle, "keyTurnArray"))[(int)Field (battle, "myTurn")]);
				Vector3 from = actor.transform.position;
				// Tags that find nothing and wolves at 0 HP drop out; the nearest of the rest is
				// the target.
				GameObject wolf = new[] { "eWolf1", "eWolf2", "eWolf3" }.Select (t => GameObject.FindWithTag (t))
					.Where (w => w != null && w.GetComponent<NPCClientSide> ().charInfo.GetCurrentHP () > 0)
					.OrderBy (w => Vector3.Distance (w.transform.position, from)).FirstOrDefault ();
				if (wolf == null) {
					yield return "wait 0.5";
					continue;
				}
				// Only entries added after this count was taken belong to this attack.
				int before = seen.Count;
				yield return "click ATTACK";
				// Half a metre short of the wolf, toward the actor; e.g. wolf at x 4, actor at the
				// origin gives "3.5 0".
				yield return "clickworld " + Point (wolf.transform.position - 0.5f * (wolf.transform.position - from).normalized);
				if (seen.Skip (before).Any (l => l.StartsWith ("won't fight"))) {
					yield return "click END TURN";
					yield return "wait 1";
					continue;
				}
				// Without "Can't attack" the attack went through; 4 s lets it play.
				if (!seen.Skip (before).Any (l => l.StartsWith ("Can't attack"))) {
					yield return "wait 4";
					continue;
				}
				Vector3 d = wolf.transform.position - from;
				// A step along the larger axis; d = (3, 0, -1) gives Right, and a tie goes to
				// Forward or Back.
				yield return "button " + (Mathf.Abs (d.x) > Mathf.Abs (d.z) ? (d.x > 0 ? "Right" : "Left") : (d.z > 0 ? "Forward" : "Back"));
				yield return "wait 1.5";
				// An unchanged position means the step was blocked.
				if (actor.transform.position == from) {
					yield return "click END TURN";
					yield return "wait 1";
				}
			}
		}

		// a talk as a player has it: a click on the icon, then a reply (the first on offer unless one of those preferred is)
		// each time the choices show, until the player is free again
		IEnumerable<string> Talk (string icon, params string[] prefer)
		{
			return new[] { "clickon " + icon }.Concat (Replies (prefer));
		}

		IEnumerable<string> Replies (params string[] prefer)
		{
			GameObject player = GameObject.FindWithTag ("Player");
			// At most 40 rounds of 0.5 s while the player's BotControlScript is off; the check
			// runs when the previous command has run.
			for (int i = 0; i < 40 && !player.GetComponent<BotControlScript> ().enabled; i++) {
				yield return "wait 0.5";
				// infoToggleOn is never taken as a reply.
				string[] replies = Engine.ScreenButtons ().Select (b => b.Key).Where (k => k != "infoToggleOn").ToArray ();
				// A preference matches by substring, and the first button in screen order that
				// holds any preference wins.
				if (replies.Length > 0)
					yield return "click " + (replies.FirstOrDefault (r => prefer.Any (p => r.Contains (p))) ?? replies[0]);
			}
		}

		// every icon that shows is talked to, until none has shown for a while
		IEnumerable<string> TalkWhileOffered (int idleSeconds = 3, params string[] prefer)
		{
			// idle counts seconds in a row with no icon shown; any talk sets it back to 0.
			for (int idle = 0; idle < idleSeconds && !Engine.stopped;) {
				// The first icon in EmoticonNames order that is found and whose renderer is
				// enabled.
				GameObject icon = Common.EmoticonNames.Select (n => GameObject.Find (n)).FirstOrDefault (e => e != null && e.GetComponent<Renderer> ().enabled);
				if (icon == null) {
					idle++;
					yield return "wait 1";
					continue;
				}
				idle = 0;
				foreach (string c in Talk (icon.name, prefer))
					yield return c;
			}
		}

		// runs a check between commands, when the run gets there
		static IEnumerable<string> Then (System.Action check)
		{
			// The sequence is lazy, so the check runs only when the run reaches it, after the
			// commands before it and before those after it.
			check ();
			yield break;
		}

		/// <summary>
		/// The OP Text answers and picks that end with the Thief as the player; the 40 s wait lets
		/// the chapter load.
		/// </summary>
		static readonly string[] ChooseThief = { "wait 0.1", "click Still game?", "click b)", "click b)", "click c)", "click d)", "click a)", "click Male",
			"click rubbish", "click Thief", "click Male", "click Continue", "wait 40" };

		[Fact]
		public void TheChapterStartsWithTheClassChosenInOPText ()
		{
			List<string> output = Play ("OP Text", ChooseThief.Concat (new[] { "wait 5" }));
			Assert.Contains ("scene: SteamSaga_Test (kept from before: VarHolder, GlobalAudio)", output);
			Assert.Equal ("Thief", GameObject.FindWithTag ("Player").name);
			Assert.True (GameObject.Find ("Thief").GetComponent<BattleClass> ().enabled);
			Assert.Contains ("Healer talks: conversation 1, entry 1, from SD1Script", output);
			Assert.Contains ("  | Thief? You're awake. Do you remember anything?", output);
		}

		// waking, the first talk, the talks the icons offer, the planes, the near-gear talks, the river, the artifact and
		// its pages (Space), the ambush won, the talks after it (the Thief's and the Bard's answers to the Healer's choice,
		// then the Healer's last word) to the fade and the load, without walking away
		[Fact]
		public void TheFighterPlaysFromWakingToTheOverview ()
		{
			List<string> output = Play ("OpenEnvironment", new[] { "wait 10" }.Concat (Replies ("Nothing at all")).Concat (TalkWhileOffered ())
				.Concat (new[] { "enter Plane1", "wait 1", "enter Plane2", "wait 1" }).Concat (TalkWhileOffered (12))
				.Concat (new[] { "collide River", "wait 1", "enter gearSphere", "wait 1", "key Space", "wait 1", "key Space", "wait 31" })
				.Concat (WinTheAmbush ()).Concat (new[] { "wait 6" }).Concat (TalkWhileOffered (5)).Concat (new[] { "wait 20" }));
			Assert.Contains ("finished conversation 1", output);
			Assert.Contains (output, l => l.StartsWith ("Thief talks:"));
			Assert.Contains (output, l => l.StartsWith ("Bard talks:"));
			Assert.Contains ("  | [The others merge with you for overland journeys]", output);
			Assert.Contains (output, l => l.Contains ("Healer: Hey! Wait!"));
			Assert.Contains (output, l => l.Contains ("trying to commit suicide in the river?") || l.Contains ("I’m not sure any of us can swim.") || l.Contains ("best heard from the shore."));
			Assert.Contains ("  | (picture: gearText3)", output);
			Assert.Contains (output, l => l.Contains ("Bard: Wolflings!"));
			Assert.Contains ("DoneWithWolves called", output);
			// Talks at entries other than 1 must come in this order; the first word of the line is
			// the speaker.
			Assert.Equal (new[] { "Thief", "Bard", "Healer" }, output.Where (l => l.Contains (" talks: conversation") && !l.Contains ("entry 1,")).Select (l => l.Split (' ')[0]));
			Assert.Contains ("curDialog descrip: OvAdvance", output);
			// This remark belongs to the thief's branch and must not show here.
			Assert.DoesNotContain (output, l => l.Contains ("Healer: Fine. We've decided it's time to move on anyway."));
			Assert.Contains ("  | (picture: overviewBG)", output);
			Assert.Contains ("sound: stop sndScene1BG", output);
			Assert.Contains (output, l => l.StartsWith ("scene: OverviewMode"));
			// the camera rose from behind the player (6 m up) by the level end's zoom of 5 m at most
			Assert.InRange (cameraOverPlayer.y, 6f, 11f);
		}

		// the near-gear talks, each had when offered, lead to the Healer's "Who?"; the Bard, sent, walks to the gear and
		// touches it, and its pages and the wolves' ambush follow
		[Fact]
		public void TheBardSentToTheGearTouchesItAndTheAmbushFollows ()
		{
			List<string> output = Play ("OpenEnvironment", new[] { "wait 10" }.Concat (Replies ("Nothing at all")).Concat (TalkWhileOffered ())
				.Concat (new[] { "enter Plane1", "wait 1", "enter Plane2", "wait 1" }).Concat (TalkWhileOffered (12, "Bard, you go", "Go on"))
				.Concat (new[] { "wait 45" }));
			Assert.Contains ("curDialog descrip: BGTouch", output);
			// IndexOf gives -1 for a missing line; BGTouch is asserted present just above.
			Assert.True (output.IndexOf ("curDialog descrip: BGTouch") < output.IndexOf ("  | (picture: gearText1)"));
			Assert.Contains ("battleWith: wolflings", output);
		}

		// the thief's branch: leaving the first talk while only the Fighter waits, the merge while he waits, the near-gear
		// wait; the artifact's pages by click; after the ambush the Bard's talk, then moving on
		[Fact]
		public void TheThiefPlaysFromOPTextToTheOverview ()
		{
			// The Then steps take the rotations right before and right after Plane2 is entered.
			Quaternion thiefBefore = Quaternion.identity, thiefAfter = Quaternion.identity, fighterAfter = Quaternion.identity;
			List<string> output = Play ("OP Text", ChooseThief.Concat (new[] { "wait 10" }).Concat (Replies ("Not a thing")).Concat (Talk ("BardEmoticon"))
				.Concat (new[] { "exit initConverseSphere", "wait 2", "enter Plane1", "wait 2" })
				.Concat (Then (() => thiefBefore = GameObject.Find ("Thief").transform.rotation)).Concat (new[] { "enter Plane2" })
				.Concat (Then (() => { thiefAfter = GameObject.Find ("Thief").transform.rotation; fighterAfter = GameObject.Find ("fighter").transform.rotation; }))
				.Concat (new[] { "wait 12" }).Concat (Talk ("HealerEmoticon"))
				.Concat (new[] { "collide River", "wait 1", "enter gearSphere", "wait 1", "clickon Gear", "wait 1", "clickon Gear", "wait 31" })
				.Concat (WinTheAmbush ()).Concat (new[] { "wait 6" }).Concat (Talk ("BardEmoticon")).Concat (new[] { "exit wolflingConverseSphere", "wait 40" }));
			// The closing colour tag is removed so that EndsWith can match coloured lines.
			string[] remarks = output.Select (l => l.Replace ("</color>", "")).ToArray ();
			Assert.Contains (remarks, l => l.EndsWith ("Healer: Really? You can't stay with us for a conversation?"));
			Assert.Contains (remarks, l => l.EndsWith ("Healer: Fine, we'll go with you to the gear. But you really should listen to us."));
			Assert.Contains (remarks, l => l.EndsWith ("Bard: Please, we want to talk."));
			Assert.Equal (thiefBefore, thiefAfter);
			Assert.NotEqual (thiefAfter, fighterAfter);
			Assert.Contains ("  | (picture: gearText3)", output);
			Assert.Contains ("DoneWithWolves called", output);
			Assert.Contains (remarks, l => l.EndsWith ("Healer: Fine. We've decided it's time to move on anyway."));
			Assert.Contains (output, l => l.StartsWith ("scene: OverviewMode"));
		}

		// the thief's branch: the Bard, sent to the gear, walks to it while the player turns to watch him
		[Fact]
		public void TheThiefWatchesTheBardHeSentToTheGear ()
		{
			Vector3 facing = Vector3.zero, toBard = Vector3.zero;
			List<string> output = Play ("OP Text", ChooseThief.Concat (new[] { "wait 10" }).Concat (Replies ("Not a thing")).Concat (TalkWhileOffered ())
				.Concat (new[] { "enter Plane1", "wait 1", "enter Plane2", "wait 1" }).Concat (TalkWhileOffered (12, "The Bard.", "Go on"))
				.Concat (new[] { "wait 5" }).Concat (Then (() => {
					Transform thief = GameObject.Find ("Thief").transform;
					facing = thief.rotation * Vector3.forward;
					toBard = (GameObject.Find ("Bard").transform.position - thief.position).normalized;
				})));
			Assert.Contains ("curDialog descrip: BGTouch", output);
			// Both vectors have length 1, so a gap under 0.05 is an angle of about 3 degrees.
			Assert.True ((facing - toBard).magnitude < 0.05f);
		}

		// SceneDirector.Update records each NPC's anger, kindness, distrust and helpfulness as they start, and after the
		// first talk the Healer's anger again, in the TestDataStorage on "VarHolder2"
		[Fact]
		public void ThePersonalityChecksAreRecordedAtTheStartAndAfterTheFirstTalk ()
		{
			Play ("OpenEnvironment", new[] { "wait 10", "click Nothing at all", "wait 1" });
			TestDataStorage data = GameObject.Find ("VarHolder2").GetComponent<TestDataStorage> ();
			foreach (string npc in new[] { "Healer", "Thief", "Bard" })
				foreach (string stim in new[] { "anger", "kind", "distrustful", "helpfulness" })
					Assert.Equal (100f, data.ReturnTestValues ("initial", npc, stim).Sum (), 2);
			float[] after = data.ReturnTestValues ("afterHConverse", "Healer", "anger");
			Assert.Equal (100f, after.Sum (), 2);
			Assert.NotEqual (data.ReturnTestValues ("initial", "Healer", "anger"), after);
			// Five -1 values mean nothing was recorded for that NPC or stimulus.
			Assert.Equal (new float[] { -1, -1, -1, -1, -1 }, data.ReturnTestValues ("afterHConverse", "Bard", "anger"));
			Assert.Equal (new float[] { -1, -1, -1, -1, -1 }, data.ReturnTestValues ("initial", "fighter", "anger"));
		}
	}
}
