/*
 * Plays scenes through Host.Run with scripted commands (waits, clicks, key presses, frame steps),
 * then inspects the printed output lines and the live objects left behind, found with
 * GameObject.Find or FindObjectOfType. Timings are read from Time.time, caught by a callback when
 * a given output line appears. Dice and Rewind are iterators, so their bodies run only when the
 * command sequence reaches their place in it. This lets a test swap a private field, or sample a
 * position each frame, partway through a run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
	// The title, character creation, loading and exit screens, played through the host.
	public class ScreenTests
	{
		/// <summary>
		/// Every character-creation run begins with these two commands, ahead of its own answers.
		/// </summary>
		static readonly string[] StartQuestions = { "wait 0.1", "click Still game?" };

		/// <summary>
		/// VarHolder is carried across scene loads, so the stored choices can still be read after
		/// the run has moved on to other scenes.
		/// </summary>
		static Persistence VarHolder () { return GameObject.Find ("VarHolder").GetComponent<Persistence> (); }

		/// <summary>
		/// Holds the Time.time of the first frame that prints the upper eyelid picture. The zero
		/// check keeps only that first time, and each test gets a new instance, so it starts at 0.
		/// </summary>
		float eyesOpen;

		List<string> Create (params string[] answers)
		{
			// The trailing wait 40 lets the run go through the loading screen into the next scene.
			return Host.Run ("OP Text", StartQuestions.Concat (answers).Concat (new[] { "wait 40" }), line => {
				if (line == "  | (picture: eyelidUpper)" && eyesOpen == 0f)
					eyesOpen = Time.time;
			});
		}

		[Fact]
		public void TitleArtIsCentredAtTwoThirdsOfItsSize ()
		{
			Host.Run ("MainMenu", new[] { "wait 0.1" });
			Rect art = Engine.ScreenPictures ().Single (p => p.Key == "mainMenuBG").Value;
			Texture2D picture = ((MainMenu)Object.FindObjectOfType (typeof (MainMenu))).mainMenuBG;
			// A precision of 1 compares to one decimal place, which allows for rounding of the
			// drawn rectangle.
			Assert.Equal (picture.width * 2 / 3f, art.width, 1);
			Assert.Equal (picture.height * 2 / 3f, art.height, 1);
			Assert.Equal (Screen.width / 2f, art.center.x, 1);
			Assert.Equal (Screen.height / 2f, art.center.y, 1);
		}

		[Fact]
		public void CharacterCreationStoresTheProposedClassAndGoesOnThroughTheLoadingScreen ()
		{
			// Answers b, b, c, d, a lead to the fighter proposal; the next test's answers lead to
			// healer instead.
			List<string> output = Create ("click b)", "click b)", "click c)", "click d)", "click a)", "click Male", "click Yes");
			Assert.Equal ("fighter", VarHolder ().myClass);
			Assert.Equal ("male", VarHolder ().myGender);
			Assert.Contains ("scene: Loading_black (kept from before: VarHolder, GlobalAudio)", output);
			Assert.Contains ("  | Loading ...", output);
			// the text fades in and out, 5 s each way counted once a frame, before the eyes open
			Assert.InRange (eyesOpen, 15f, 16f);
			Assert.Contains ("scene: SteamSaga_Test (kept from before: VarHolder, GlobalAudio)", output);
		}

		[Fact]
		public void OtherAnswersProposeAnotherClass ()
		{
			Create ("click d)", "click d)", "click b)", "click c)", "click e)", "click Female", "click Yes");
			Assert.Equal ("healer", VarHolder ().myClass);
			Assert.Equal ("female", VarHolder ().myGender);
		}

		// dice that always give the middle of their range
		class Middle : System.Random
		{
			/// <summary>
			/// Integer division picks the middle, so Next(0, 10) gives (0 + 10) / 2 = 5.
			/// </summary>
			public override int Next (int minValue, int maxValue) { return (minValue + maxValue) / 2; }
		}

		[Fact]
		public void ItDoesNotMatterTossesAnEvenCoinForTheGender ()
		{
			IEnumerable<string> Dice ()
			{
				// This runs after the start questions and before the gender click. By then the
				// PlayerEntry object exists, and its private random field can be replaced.
				typeof (PlayerEntry).GetField ("random", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue (Object.FindObjectOfType (typeof (PlayerEntry)), new Middle ());
				yield break;
			}
			Host.Run ("OP Text", StartQuestions.Concat (Dice ()).Concat (new[] { "click b)", "click b)", "click c)", "click d)", "click a)", "click It does not matter", "click Yes", "wait 1" }));
			// 5 of 0 to 9 is in the upper half
			Assert.Equal ("female", VarHolder ().myGender);
		}

		[Fact]
		public void NoAsksAgainAndAChoiceNeedsAPickBeforeContinue ()
		{
			string[] answers = { "click b)", "click b)", "click c)", "click d)", "click a)", "click Male" };
			// Answering No shows the reply but sets no class.
			List<string> output = Host.Run ("OP Text", StartQuestions.Concat (answers).Concat (new[] { "click No", "wait 1" }));
			Assert.Contains ("  | Very well ...", output);
			Assert.Null (VarHolder ().myClass);
			// two seconds later the first question again; its answer leads on to the second question, and stays
			Host.Run ("OP Text", StartQuestions.Concat (answers).Concat (new[] { "click No", "wait 2.1", "click b)", "wait 3" }));
			Assert.Contains ("b) the fights!", Engine.ScreenButtons ().Select (b => b.Key));

			// Pressing Continue with no class picked leaves the class null and the Continue button
			// still on screen.
			Host.Run ("OP Text", StartQuestions.Concat (answers).Concat (new[] { "click rubbish", "click Continue", "wait 1" }));
			Assert.Null (VarHolder ().myClass);
			Assert.Contains ("Continue", Engine.ScreenButtons ().Select (b => b.Key.Trim ()));

			Host.Run ("OP Text", StartQuestions.Concat (answers).Concat (new[] { "click rubbish", "click Thief", "click Female", "click Continue", "wait 1" }));
			Assert.Equal ("thief", VarHolder ().myClass);
			Assert.Equal ("female", VarHolder ().myGender);
		}

		[Fact]
		public void SecondCharacterCreationWalksTheChosenCharacterIntoTheWorld ()
		{
			List<string> commands = new List<string> { "key Return", "wait 1" };
			// Five a) answers, each followed by a second's wait, lead to the thief proposal.
			for (int i = 0; i < 5; i++)
				commands.AddRange (new[] { "click a)", "wait 1" });
			commands.AddRange (new[] { "click Yes", "wait 20" });
			List<string> output = Host.Run ("OP Text 2", commands);
			Assert.Contains ("  | You match best the powers of a thief.", output);
			Assert.Contains ("  | You have been walking", output);
			Assert.Equal ("thief", VarHolder ().myClass);
			Assert.Contains ("scene: OpenEnvironment (kept from before: VarHolder, GlobalAudio)", output);
		}

		[Fact]
		public void TryingAgainSlidesEachAnswerBackInTurn ()
		{
			List<float> third = new List<float> ();
			IEnumerable<string> Rewind ()
			{
				// QuestionBox3 is a private Rect field, so it is read by reflection on the live
				// object.
				System.Reflection.FieldInfo box = typeof (PlayerEntry2).GetField ("QuestionBox3", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				// One sample per frame for 200 frames, taken before each single-frame step.
				for (int i = 0; i < 200; i++) {
					third.Add (((Rect)box.GetValue (Object.FindObjectOfType (typeof (PlayerEntry2)))).x);
					yield return "frames 1";
				}
			}
			List<string> commands = new List<string> { "key Return", "wait 1" };
			for (int i = 0; i < 5; i++)
				commands.AddRange (new[] { "click a)", "wait 1" });
			Host.Run ("OP Text 2", commands.Concat (new[] { "click try again" }).Concat (Rewind ()));
			// the third answer's box slides in from the left and on out to the right, some 30 px a frame, without a jump
			Assert.Equal (1700f, third.Last ());
			// Compares each pair of consecutive samples: the largest step must lie between 30 and
			// 50 px.
			Assert.InRange (third.Zip (third.Skip (1), (a, b) => System.Math.Abs (b - a)).Max (), 30f, 50f);
		}

		[Fact]
		public void ExitScreenSaysGoodbyeAndStartsAgain ()
		{
			float leaving = 0f;
			// The callback records the moment the scene switches back to the start.
			List<string> output = Host.Run ("Loading_exit", new[] { "wait 16" }, line => {
				if (line == "scene: OP Text")
					leaving = Time.time;
			});
			int losing = output.FindIndex (l => l.Contains ("Losing contact with Cerulia ..."));
			int booth = output.FindIndex (l => l.Contains ("talk to the friendly man running this booth,"));
			int again = output.IndexOf ("scene: OP Text");
			// Besides the order, this checks that the first text was found at all; the later
			// indices are then larger, so they were found too.
			Assert.True (0 <= losing && losing < booth && booth < again);
			// the texts stay their 5 and 10 seconds, counted once a frame
			Assert.InRange (leaving, 15f, 15.1f);
		}

		[Fact]
		public void GlobalSoundsPlaysAndStopsNamedSoundsOnly ()
		{
			Host.Run ("OP Text", new[] { "wait 0.1" });
			GlobalSounds sounds = GameObject.Find ("GlobalAudio").GetComponent<GlobalSounds> ();
			AudioSource[] sources = sounds.GetComponentsInChildren<AudioSource> ();
			// Single requires exactly one source with this clip.
			AudioSource heal = sources.Single (s => s.clip.name == "sndHealerHeal");
			sounds.PlaySounds ("sndHealerHeal");
			sounds.PlaySounds ("sndNoSuchSound");
			Assert.True (heal.isPlaying);
			// Exactly one source is playing, so the unknown name started nothing.
			Assert.Single (sources, s => s.isPlaying);
			sounds.PlaySounds ("sndHealerHeal", false);
			Assert.False (heal.isPlaying);
			// music turned off and on again before its fade-out ends plays on
			AudioSource music = sources.Single (s => s.clip.name == "sndScene1BG");
			sounds.PlaySounds ("sndScene1BG");
			sounds.PlaySounds ("sndScene1BG", false);
			// Fifty frames fall inside the fade-out, so the music is switched back on before the
			// fade ends; the 500 frames after that outlast it.
			for (int i = 0; i < 50; i++)
				Engine.Frame ();
			sounds.PlaySounds ("sndScene1BG");
			for (int i = 0; i < 500; i++)
				Engine.Frame ();
			Assert.True (music.isPlaying);
		}

		[Fact]
		public void ImageEffectsTurnOffWithoutSupport ()
		{
			Host.Run ("MainMenu", new string[0]);
			// Set before the component is added, so the first frame sees no support and turns the
			// effect off.
			SystemInfo.supportsImageEffects = false;
			ImageEffectBase effect = new GameObject ("Camera").AddComponent<ImageEffectBase> ();
			Engine.Frame ();
			Assert.False (effect.enabled);
		}
	}
}
