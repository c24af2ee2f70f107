using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
	// The grid battle (BattleClass, DrawBattleIcons, BestFirstSearch ...) played through the host in the brigand encounter.
	public class BattleTests : FreshDatabase
	{
		List<string> seen = new List<string> ();
		Vector3 cameraOverPlayer;
		float fadeFrom;

		// runs the brigand scene; the battle's dice are seeded (before the battle starts) so that the turn order is the same every run
		List<string> Play (int seed, IEnumerable<string> commands, Action beforeTheBattle = null)
		{
			// Runs on every line the host writes. The hooks below act at the moment their line
			// appears, not after the run.
			return Host.Run ("Brigands", commands, line => {
				seen.Add (line);
				// fadeFrom first holds the moment the battle hands over. When the overview loads
				// it becomes the time between the two, for example 9.4 s.
				if (line == "DoneWithBrigands called")
					fadeFrom = Time.time;
				if (line.StartsWith ("scene: OverviewMode")) {
					cameraOverPlayer = GameObject.Find ("Main Camera").transform.position - GameObject.FindWithTag ("Player").transform.position;
					fadeFrom = Time.time - fadeFrom;
				}
				if (line == "BattleClass started") {
					// The battle's generator is replaced at the "BattleClass started" line, before
					// the first roll, so that one seed always gives the same turn order.
					Set (Battle, "rnd", new System.Random (seed));
					if (beforeTheBattle != null)
						beforeTheBattle ();
				}
			});
		}

		static BattleClass Battle { get { return GameObject.FindWithTag ("Player").GetComponent<BattleClass> (); } }

		static object Get (object o, string name)
		{
			// Only private instance fields are found. A misspelt name makes GetField return null,
			// so the call throws NullReferenceException instead of failing an assertion.
			return o.GetType ().GetField (name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue (o);
		}

		static void Set (object o, string name, object value)
		{
			o.GetType ().GetField (name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue (o, value);
		}

		static CharacterInfo Info (string tag)
		{
			GameObject go = GameObject.FindWithTag (tag);
			// The player's stats are kept on CollidePlayer and every other battler's on
			// NPCClientSide.
			return tag == "Player" ? go.GetComponent<CollidePlayer> ().playerInfo : go.GetComponent<NPCClientSide> ().charInfo;
		}

		static GameObject FirstSpot () { return ((GameObject[,])Get (GameObject.FindWithTag ("Player").GetComponent<DrawBattleIcons> (), "newSpot"))[0, 0]; }

		/// <summary>
		/// myTurn is an index into keyTurnArray, so this is the tag of the battler whose turn it
		/// is.
		/// </summary>
		static string Turn { get { return ((string[])Get (Battle, "keyTurnArray"))[(int)Get (Battle, "myTurn")]; } }

		/// <summary>
		/// All three must hold. Without them, commands would be sent while an enemy acts or after
		/// the battler's points are spent.
		/// </summary>
		static bool PlayersMove { get { return Engine.ScreenButtons ().Any (b => b.Key == "ATTACK") && (bool)Get (Battle, "playerTurn") && (int)Get (Battle, "myTurnPoints") > 0; } }

		// a click on a battler's square, beside its body (which hides the square) on the side of "from"
		static string Square (GameObject target, Vector3 from)
		{
			// This point is half a unit back from the target's centre toward "from". For example,
			// a target at z 43.25 approached straight along z from below gives a click at z 42.75.
			Vector3 p = target.transform.position - 0.5f * (target.transform.position - from).normalized;
			return "clickworld " + p.x.ToString (CultureInfo.InvariantCulture) + " " + p.z.ToString (CultureInfo.InvariantCulture);
		}

		// The player's side as a player plays it: whenever the player's side may act, the battler whose turn it is
		// attacks the nearest brigand still standing, steps toward it when it is out of reach, and ends its turn when
		// it won't fight or can't step.
		IEnumerable<string> Fight (string until)
		{
			// The run stops after at most 2000 commands, so a battle that never writes "until"
			// ends instead of looping forever.
			for (int step = 0; step < 2000 && !seen.Contains (until); step++) {
				if (!PlayersMove) {
					yield return "wait 0.5";
					continue;
				}
				GameObject actor = GameObject.FindWithTag (Turn);
				Vector3 from = actor.transform.position;
				GameObject enemy = new[] { "ePlainMan1", "ePlainMan2" }.Select (t => GameObject.FindWithTag (t))
					.Where (e => e != null && e.GetComponent<NPCClientSide> ().charInfo.GetCurrentHP () > 0)
					.OrderBy (e => Vector3.Distance (e.transform.position, from)).FirstOrDefault ();
				if (enemy == null) {
					yield return "wait 0.5";
					continue;
				}
				// Only the lines written after this point tell how this attack went.
				int before = seen.Count;
				yield return "click ATTACK";
				yield return Square (enemy, from);
				if (seen.Skip (before).Any (l => l.StartsWith ("won't fight"))) {
					yield return "click END TURN";
				} else if (seen.Skip (before).Any (l => l.StartsWith ("Can't attack"))) {
					Vector3 d = enemy.transform.position - from;
					// The step goes along the axis with the larger gap, and a tie goes along z.
					yield return "button " + (Mathf.Abs (d.x) > Mathf.Abs (d.z) ? (d.x > 0 ? "Right" : "Left") : (d.z > 0 ? "Forward" : "Back"));
					// If the battler has not moved, the step was refused. Ending the turn keeps
					// the loop from repeating the same attempt.
					if (actor.transform.position == from)
						yield return "click END TURN";
				} else
					yield return "wait 3";		// the blow lands
				yield return "wait 1";
			}
		}

		/// <summary>
		/// Nine seconds carry the run past the banner into the first turn, as the first test
		/// checks.
		/// </summary>
		static readonly string[] Begin = { "wait 9" };

		// seed 8: the Thief, the Healer, the player (the fighter at B1), Benny the Blank (H7), The Blank (B7), the Bard
		[Fact]
		public void TheBattleBeginsWithItsBannerAndTheFastestFirst ()
		{
			List<string> output = Play (8, Begin);
			Assert.Contains ("  | ENCOUNTER", output);
			Assert.Contains ("  | brigands", output);
			string[] keys = (string[])Get (Battle, "keyTurnArray");
			int[] values = (int[])Get (Battle, "valueTurnArray");
			Assert.Equal (6, keys.Length);
			Assert.Equal (values.OrderByDescending (v => v), values);
			for (int i = 0; i < keys.Length; i++)
				Assert.InRange (values[i] - Info (keys[i]).GetSpeed (), 0, 9);
			Assert.Equal ("pThief", Turn);
			Assert.True ((bool)Get (Battle, "playerTurn"));
			Assert.Equal (2, (int)Get (Battle, "myTurnPoints"));
			Assert.Contains (Engine.ScreenButtons (), b => b.Key == "END TURN");
			// the turn order along the bottom: the battlers' icons in the order they act
			Assert.Equal (keys.Select (k => "icon" + GameObject.FindWithTag (k).name.Replace (" ", "")),
				Engine.ScreenPictures ().Where (p => p.Value.y == 700f).OrderBy (p => p.Value.x).Select (p => p.Key));
		}

		[Fact]
		public void StepsAreRefusedOnAnOccupiedSquareAnObstacleAndTheEdge ()
		{
			// the Thief at D1, with a crate ahead (D2): ahead, back off the grid, left (to C1), left onto the player (B1), right (back to D1)
			List<string> output = Play (8, new[] { "wait 9", "button Forward", "button Back", "button Left", "wait 1.5", "button Left", "button Right", "wait 1.5" },
				() => Common.Make ("Cube").AddComponent<BoxCollider> ().transform.position = new Vector3 (19.25f, 0.5f, 36.25f));
			Assert.Equal (3, output.Count (l => l == "Can't move there!"));
			Assert.Contains ("  | Not allowed to flee!", output);
			Assert.Equal (new Vector3 (19.25f, 0f, 34.75f), GameObject.FindWithTag ("pThief").transform.position);
			Assert.Contains ("pThiefmovement: 1", output);
			Assert.Equal ("pHealer", Turn);
		}

		// the Thief and the Healer wait; the player attacks The Blank from B1 (out of reach), steps to B3; the
		// brigands act (Benny binds his wound, The Blank comes to B5); the Bard waits; in the next round The Blank
		// comes to B4 and strikes the player
		static readonly string[] FirstRound = { "wait 9", "click END TURN", "wait 1", "click END TURN", "wait 1",
			"click ATTACK", "clickworld 16.25 43.25", "wait 1", "button Forward", "wait 1", "button Forward", "wait 14",
			"click END TURN", "wait 3", "click END TURN", "wait 1", "click END TURN", "wait 6" };

		[Fact]
		public void EnemiesPickATargetWalkAndStrikeAndTheRoundTurns ()
		{
			List<string> output = Play (8, FirstRound);
			// Benny, hurt from the start, binds his wound with one of his two bandages
			Assert.Equal (55, Info ("ePlainMan2").GetCurrentHP ());
			Assert.Single (Info ("ePlainMan2").availableItems, "Healing Bandages");
			// The Blank goes for the player, step by step down column B, and strikes from B4
			Assert.Contains ("Set to fight closest enemy, Player", output);
			Assert.Equal (new[] { "E obstacle at: 1, 5", "E obstacle at: 1, 4", "E obstacle at: 1, 3" }, output.Where (l => l.StartsWith ("E obstacle at: 1,")));
			Assert.Contains ("ATTACK! with weapon does 20 points damage", output);
			Assert.Equal (80, Info ("Player").GetCurrentHP ());
			// the round ended and a new one was rolled
			Assert.Equal (2, output.Count (l => l == "total number of combatants: 6"));
			Assert.Equal ("Player", Turn);
			Assert.Equal (2, (int)Get (Battle, "myTurnPoints"));
		}

		[Fact]
		public void ABlowInReachHurtsByWeaponAndStrengthAndOneOutOfReachIsRefused ()
		{
			// the refusal of the player's first attack (out of reach) is still on screen 3.5 s on: it stays 5 s, counted once a frame
			bool stillShown = false;
			IEnumerable<string> Look ()
			{
				stillShown = Engine.ScreenTexts ().Contains ("Can't attack that!\nTry again.");
				yield break;
			}
			// Look runs only when the command stream reaches it, 3.5 s after the refused attack,
			// so it sees the screen at that moment.
			IEnumerable<string> firstRound = FirstRound.Take (7).Concat (new[] { "wait 3.5" }).Concat (Look ()).Concat (FirstRound.Skip (7));
			List<string> output = Play (8, firstRound.Concat (new[] { "click ATTACK", "clickworld 16.25 38.75", "wait 4" }));
			Assert.Contains (output, l => l.StartsWith ("  | Can't attack that!"));
			Assert.True (stillShown);
			CharacterInfo player = Info ("Player");
			// (strength - 50) / 2 is integer division, so an odd excess over 50 loses its half
			// point.
			int blow = player.GetWeaponDamage (player.GetEquippedWeapon ()) + (player.GetStrength () - 50) / 2;
			Assert.Equal (37, blow);
			Assert.Equal (Info ("ePlainMan1").GetMaxHP () - blow, Info ("ePlainMan1").GetCurrentHP ());
			Assert.Contains (output, l => l.Contains ("PlainMan1: I've been wounded by the Player! I'll remember this ..."));
			Assert.Equal (1, (int)Get (Battle, "myTurnPoints"));
		}

		[Fact]
		public void SpellsHealUpToMaxAndCostMpAndAnItemLeavesTheBag ()
		{
			// the Thief speeds himself up, then has too little MP to Borrow; the Healer heals the player twice; the player drinks an Antidote Potion
			List<string> output = Play (8, new[] { "wait 9", "click CAST SPELL", "click Speed", "clickworld 19.25 34.25", "wait 7",
				"click CAST SPELL", "click Borrow", "wait 1", "click END TURN", "wait 1",
				"click CAST SPELL", "click Small Heal", "clickworld 16.25 34.25", "wait 7", "click CAST SPELL", "click Small Heal", "clickworld 16.25 34.25", "wait 7",
				"click ITEM", "click Antidote Potion", "clickworld 16.25 34.25", "wait 6" });
			Assert.Equal (70, Info ("pThief").GetSpeed ());
			Assert.Equal (10, Info ("pThief").GetCurrentMP ());
			Assert.Contains ("  | Not enough MP!", output);
			Assert.Contains ("  | Player 	HP 120/127  MP 40/40", output);
			Assert.Equal (127, Info ("Player").GetCurrentHP ());
			Assert.Equal (30, Info ("pHealer").GetCurrentMP ());
			Assert.Single (Info ("Player").availableItems, "Antidote Potion");
			Assert.Equal (2, Info ("Player").availableItems.Count (i => i == "Healing Potion"));
			Assert.Contains ("  | <b>Cured!</b>", output);
		}

		[Fact]
		public void APartyMembersBlowPotionAndSpellOnThePlayerGoByWhatHeFeelsForThePlayer ()
		{
			// the Thief tries to strike the player, gives him a Healing Potion and casts Speed on him; the player casts Strength on himself
			List<string> output = Play (8, new[] { "wait 9", "click ATTACK", "clickworld 16.75 34.25", "wait 2",
				"click ITEM", "click Healing Potion", "clickworld 16.75 34.25", "wait 5", "click CAST SPELL", "click Speed", "clickworld 16.75 34.25", "wait 7",
				"click END TURN", "wait 1", "click CAST SPELL", "click Strength", "clickworld 16.75 34.25", "wait 7" });
			Assert.DoesNotContain (output, l => l.StartsWith ("exception"));
			// the blow and the potion ask how he feels for the player, by the player's name
			Assert.Equal (2, output.Count (l => l.StartsWith ("hates npc: ") && l.EndsWith ("Player")));
			// liking the player keeps him from hurting him, not from healing him
			Assert.Equal (120, Info ("Player").GetCurrentHP ());
			Assert.Contains ("speed change: 60 to 60", output);
			Assert.Contains ("strength change: 85 to 85", output);
		}

		[Fact]
		public void SleepSkipsTheSleepersTurnsAndPoisonBitesAtEachRoundsEnd ()
		{
			// the Healer sedates Benny and poisons The Blank; everyone else waits
			List<string> output = Play (8, new[] { "wait 9", "click END TURN", "wait 1", "click CAST SPELL", "click Sedate", "clickworld 25.25 43.25", "wait 7",
				"click CAST SPELL", "click Poison", "clickworld 16.25 43.25", "wait 7", "click END TURN", "wait 12", "click END TURN", "wait 14",
				"click END TURN", "wait 1", "click END TURN", "wait 12", "click END TURN", "wait 12", "click END TURN", "wait 4" });
			// Sedate is 4 turns: two of Benny's turns have passed asleep, without a step or a shot
			Assert.Equal (2, Info ("ePlainMan2").GetCurrentSleepEffectLength ());
			Assert.DoesNotContain (output, l => l.StartsWith ("enemy ePlainMan2 turn!"));
			Assert.Equal (new Vector3 (25.25f, 0f, 43.75f), GameObject.FindWithTag ("ePlainMan2").transform.position);
			// two round ends: 5 HP each
			Assert.True (Info ("ePlainMan1").GetCurrentPoisonEffect ());
			Assert.Equal (Info ("ePlainMan1").GetMaxHP () - 10, Info ("ePlainMan1").GetCurrentHP ());
		}

		bool[] afterTheBattle;

		IEnumerable<string> WinAndLookAround ()
		{
			foreach (string c in Begin.Concat (Fight ("Victory!")))
				yield return c;
			yield return "wait 6";
			// the battle has been cleared away: the brigands gone, the player's stats and controls back
			GameObject player = GameObject.FindWithTag ("Player");
			// These values are read when the commands reach this point, after the victory and 6 s
			// more, not when the run starts.
			afterTheBattle = new[] { GameObject.FindWithTag ("ePlainMan1") == null, GameObject.FindWithTag ("ePlainMan2") == null,
				player.GetComponent<BotControlScript> ().enabled, player.GetComponent<CollidePlayer> ().playerInfo.GetCurrentMovePoints () == 2,
				GameObject.Find ("VarHolder").GetComponent<Persistence> ().battle2Complete };
			yield return "show";
			yield return "wait 10";
		}

		// the player's side only ever ends its turns
		IEnumerable<string> Wait (Func<bool> done)
		{
			// At most 2000 commands, so the run ends even if "done" never becomes true.
			for (int step = 0; step < 2000 && !done (); step++)
				yield return PlayersMove ? "click END TURN" : "wait 0.5";
		}

		[Fact]
		public void TheBrigandsAreBeatenAndTheOverviewLoads ()
		{
			List<string> output = Play (8, WinAndLookAround ());
			Assert.Single (output, "Victory!");
			Assert.Contains ("  | (picture: victory)", output);
			Assert.Contains ("DoneWithBrigands called", output);
			Assert.Equal (new[] { true, true, true, true, true }, afterTheBattle);
			// the overview art fades in while the camera rises from behind the player (6 m up) by 5 m at most, then the overview loads
			Assert.Contains (output, l => l.StartsWith ("  picture overviewBG"));
			Assert.Contains (output, l => l.StartsWith ("scene: OverviewMode"));
			Assert.InRange (cameraOverPlayer.y, 6f, 11f);
			// the overview art fades in over 9 s, counted once a frame
			Assert.InRange (fadeFrom, 9f, 10f);
		}

		[Fact]
		public void ThePartyFallsAndTheBattleIsLost ()
		{
			GameObject firstSpot = null;
			IEnumerable<string> Spot ()
			{
				firstSpot = FirstSpot ();
				yield break;
			}
			// Spot reads the first spot light before the battle goes on, so the last check can
			// tell the new light from the old one.
			List<string> output = Play (8, Begin.Concat (Spot ()).Concat (Wait (() => seen.Contains ("Defeat!"))).Concat (new[] { "wait 5" }));
			Assert.Single (output, "Defeat!");
			Assert.Contains ("  | (picture: defeat)", output);
			Assert.All (new[] { "Player", "pHealer", "pThief", "pBard" }, t => Assert.Equal (1, Info (t).GetCurrentHP ()));
			Assert.DoesNotContain ("DoneWithBrigands called", output);
			Assert.Equal ("Brigands", Engine.loadedLevelName);
			// the battle's end makes the grid's spot lights anew, in place of the old ones
			Assert.True (firstSpot == null && FirstSpot () != null);
		}

		// the Bard has fallen and is the slowest, Benny the fastest: the first round ends on the Bard's empty turn (the
		// camera still moves to him) and Benny leads the second, which goes on to his action
		[Fact]
		public void ARoundEndingOnAFallenMembersTurnGoesOnToTheEnemyLeadingTheNext ()
		{
			const string roll = "total number of combatants: 6";
			// These are the lines after the first roll of the order, and secondRound gives the
			// lines after the next roll. Both are worked out again on each call, so they follow
			// seen as it grows.
			Func<IEnumerable<string>> firstRound = () => seen.SkipWhile (l => l != roll).Skip (1);
			Func<IEnumerable<string>> secondRound = () => firstRound ().SkipWhile (l => l != roll).Skip (1);
			// Take (200) bounds the run in case Benny never acts.
			Play (8, Begin.Concat (Wait (() => secondRound ().Any (l => l.StartsWith ("enemy ePlainMan2 turn!"))).Take (200)),
				() => { Info ("pBard").ChangeCurrentHP (0); Info ("pBard").ChangeSpeed (-10); Info ("ePlainMan2").ChangeSpeed (200); });
			Assert.Equal ("pBardturn ends", firstRound ().TakeWhile (l => l != roll).Last (l => l.EndsWith ("turn ends")));
			Assert.Contains (secondRound (), l => l.StartsWith ("key0: ePlainMan2,"));
			Assert.Contains (secondRound (), l => l.StartsWith ("enemy ePlainMan2 turn!"));
		}

		// BestFirstSearch: the first square to step into, straight steps only
		[Fact]
		public void TheSearchStepsAroundAnObstacleAndStaysPutWithoutAWay ()
		{
			BestFirstSearch grid = new BestFirstSearch (8, 8);
			int x = 0, z = 0;
			// straight down a free column
			Assert.True (grid.FindPath (1, 6, 1, 0, ref x, ref z));
			Assert.Equal ((1, 5), (x, z));
			// a wall across the column: around it
			grid.SetObstacle (1, 5, true);
			Assert.True (grid.FindPath (1, 6, 1, 0, ref x, ref z));
			// Going round on either side is equally short, so both steps are accepted.
			Assert.True ((x, z) == (0, 6) || (x, z) == (2, 6));
			// next to the goal: no step onto it
			Assert.True (grid.FindPath (1, 1, 1, 0, ref x, ref z));
			Assert.Equal ((1, 1), (x, z));
			// walled in: no way, and the step is the start itself
			grid.SetObstacle (0, 6, true);
			grid.SetObstacle (2, 6, true);
			grid.SetObstacle (1, 7, true);
			Assert.False (grid.FindPath (1, 6, 1, 0, ref x, ref z));
			Assert.Equal ((1, 6), (x, z));
			// A square off the grid counts as an obstacle.
			Assert.True (grid.CheckObstacle (-1, 3));
		}
	}
}
