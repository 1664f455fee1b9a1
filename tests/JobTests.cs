/*
 * Each fact drives the example through Program.Run and checks what it prints, along with the state
 * it leaves in PlayerPrefs, in static fields of src/ classes and on scene objects. Console is
 * pointed at the buffer before Program.Start, so the menu load and every later scene, sound, ad or
 * error line is captured. Run empties the buffer first, so a test sees only the output of its own
 * batch.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test starts the example afresh and drives its scenes with the example's own commands; the
// engine stand-in is static, so the tests of this one class run one at a time.
public class JobTests
{
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		Console.SetOut(output);
		Program.Start();
	}

	// What the commands print.
	string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
			Program.Run(command);
		return output.ToString();
	}

	/// <summary>
	/// LevelID is set before the load because each command runs a frame, and GamePlay shows the
	/// level it names from its first frame on, as the LevelID 2 test checks.
	/// </summary>
	string Play(params string[] commands) => Run(new[] { "set LevelID 1", "load GamePlay" }.Concat(commands).ToArray());

	/// <summary>
	/// Unlike GameObject.Find, this returns inactive objects too, which the asserts on hidden
	/// objects need, and it throws when nothing has the name.
	/// </summary>
	static GameObject Find(string name) => Engine.scene.First(o => o.name == name);

	[Fact]
	public void AdvertPlayNowOpensTheStoreThenLevelSelection_TryLaterGoesStraightThere()
	{
		Assert.True(Find("AdvertImage").activeSelf);
		// wait 0.26 runs round(0.26 / 0.02) = 13 frames, the loop's 12 plus the command's own, so
		// only the URL is printed so far; wait 0.04 adds the two frames in which the next scene is
		// expected.
		Assert.Equal("open " + AGameUtils.advertisement_URL + "\n", Run("click InGame_Advert advertisement_PlayNow", "wait 0.26"));
		Assert.Equal("scene LevelSelectionScene\nad admob\n", Run("wait 0.04"));
		Assert.Equal("scene MainMenuScene\nscene LevelSelectionScene\nad admob\n", Run("load MainMenuScene", "click InGame_Advert advertisement_TryLater"));
	}

	[Fact]
	public void LevelSelectionUnlocksLevelOne_SelectingItLoadsGamePlay_BackLoadsTheMenu()
	{
		Assert.Equal("scene LevelSelectionScene\nad admob\n", Run("load LevelSelectionScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelID"));
		Assert.False(Find("Lock1").activeSelf);
		Assert.True(Find("Lock2").activeSelf);
		Assert.Equal("1_2", Find("1").GetComponent<Image>().sprite.name);
		GameObject loadImage = Find("LoadImage");
		Assert.False(loadImage.activeSelf);
		Assert.Equal("sound click\nsound click\nad chartboost\nscene GamePlay\n", Run("click LevelSelectionScene SelectLevel 1"));
		Assert.True(loadImage.activeSelf);
		Assert.EndsWith("sound click\nscene MainMenuScene\n", Run("load LevelSelectionScene", "click LevelSelectionScene OnBack"));
	}

	[Fact]
	public void ALockedLevelShowsThePopupAndLoadsNothing_AnUnlockedOneIsHighlightedAlone()
	{
		Run("set UnlockedLevel 3", "load LevelSelectionScene");
		Assert.False(Find("LockPopup").activeSelf);
		Assert.Equal("sound click\n", Run("click LevelSelectionScene SelectLevel 4"));
		Assert.True(Find("LockPopup").activeSelf);
		Run("click LevelSelectionScene okBtnOnClick");
		Assert.False(Find("LockPopup").activeSelf);
		GameObject[] buttons = Enumerable.Range(1, 8).Select(i => Find(i.ToString())).ToArray();
		Run("click LevelSelectionScene SelectLevel 2");
		Assert.Equal(2, PlayerPrefs.GetInt("LevelID"));
		Assert.Equal("1_1 2_2 3_1 4_1 5_1 6_1 7_1 8_1", string.Join(" ", buttons.Select(b => b.GetComponent<Image>().sprite)));
	}

	[Fact]
	public void StoreAndSocialLinksOpenTheirUrls_RateUsFollowsAReassignedPackageName()
	{
		AGameUtils.PACKAGE_NAME = "com.example.other";
		string shown = Run("rateUsLink moreAppsLink privacy_policy facebook_open advertisement_URL_Open".Split(' ').Select(m => "click AGameUtils " + m)
			.Append("load LevelSelectionScene").Concat(Enumerable.Range(1, 4).Select(i => $"click LevelSelectionScene app_{i}_btn")).ToArray());
		// Only lines starting with "open " are compared, so scene, sound and ad lines between the
		// clicks don't matter; the first URL must carry the package name set above.
		Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.other&hl=en", AGameUtils.MORE_APPS_URL, AGameUtils.privacy_policy_URL,
			AGameUtils.facebook_URL, AGameUtils.advertisement_URL, AGameUtils.app_1_URL, AGameUtils.app_2_URL, AGameUtils.app_3_URL, AGameUtils.app_4_URL },
			shown.Split('\n').Where(l => l.StartsWith("open ")).Select(l => l.Substring(5)));
	}

	[Fact]
	public void TheLevelStartsBehindTheCageDoor_TheControlsShow1point2SecondsAfterItShuts()
	{
		Run("set LevelID 2", "load GamePlay");
		Assert.Equal(new[] { false, true, false, false, false, false, false, false }, Enumerable.Range(1, 8).Select(i => Find("Level" + i).activeSelf));
		Assert.False(Find("ParkingBar").activeSelf);
		Assert.False(Find("Camera").GetComponent<Camera>().enabled);
		Assert.True(Find("AnimalCamera").GetComponent<Camera>().enabled);
		// 1.18 s is 59 frames of 0.02 s and 0.02 is one more, so the pair pins the door's opening
		// to a single frame; the same pairing below pins the control panel after the shutting
		// click.
		Run("wait 1.18");
		Assert.False(Slide.open);
		Run("wait 0.02");
		Assert.True(Slide.open);
		Run("click Slide click", "wait 1.18");
		Assert.False(Find("ControlPanel").activeSelf);
		Run("wait 0.02");
		Assert.True(Find("ControlPanel").activeSelf);
		Assert.True(Find("Camera").GetComponent<Camera>().enabled);
		Assert.False(Find("AnimalCamera").GetComponent<Camera>().enabled);
	}

	[Fact]
	public void ParkedInBothCollidersTheBarDrainsOverWaitTimeAndTheLevelCompletes()
	{
		Play("enter StopFrontCollider", "enter StopRearCollider");
		Image bar = Find("ParkingBar").GetComponent<Image>();
		TimerPerLevel timer = Find("LevelTimer").GetComponent<TimerPerLevel>();
		GameObject car = Find("Car");
		Assert.True(bar.gameObject.activeSelf);
		// Counted from the frame both colliders are entered, the test expects half the bar left
		// after 5.5 s, no scene change by 10.4 s and the game-over scene by 11.6 s.
		Run("wait 5.5");
		Assert.Equal(0.5, bar.fillAmount, 0.01);
		Assert.DoesNotContain("scene", Run("wait 4.9"));
		Assert.Contains("scene GameOverScene", Run("wait 1.2"));
		Assert.True(car.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal("LevelComplete", PlayerPrefs.values["GameOver"]);
		// Loading GameOverScene drops LevelTimer from Engine.scene, so its time stops changing and
		// can equal the stored remainder; 120 less about 11.6 s of waits and the command frames
		// falls in 100..110.
		Assert.Equal(timer.time, TimerPerLevel.time_remaining);
		Assert.InRange(timer.time, 100, 110);
	}

	[Fact]
	public void OneStopColliderAloneLeavesTheBarHidden_LeavingTheBayStopsTheDrain()
	{
		Play("enter StopFrontCollider");
		Assert.False(Find("ParkingBar").activeSelf);
		Assert.DoesNotContain("scene", Run("enter StopRearCollider", "exit StopRearCollider", "wait 11"));
		Assert.False(Find("ParkingBar").activeSelf);
	}

	[Fact]
	public void TheJoyStickFollowsTheMouseWithinRadiusAndReturnsOnRelease()
	{
		Play("wait 1.2", "click Slide click", "wait 1.2", "press 200 100", "drag 300 100");
		GameObject knob = Find("JoyStick");
		// The stub camera maps 100 pixels to a world unit from JoyStickCamera at (0, 0, -10), so
		// press 200 100 hits the knob's collider at (2, 1) and drag 300 100 is one unit right; 1/3
		// and the stop at x 5 for pixel 900 fit a reach of three units.
		Assert.Equal("(3.00, 1.00, 0.00)", knob.transform.position.ToString());
		Assert.Equal(1 / 3f, knob.GetComponent<JoyStick>().GetPosition().x, 0.001);
		Run("drag 900 100");
		Assert.Equal("(5.00, 1.00, 0.00)", knob.transform.position.ToString());
		Assert.Equal(1, knob.GetComponent<JoyStick>().GetPosition().magnitude, 0.001);
		Run("release 900 100");
		Assert.Equal("(2.00, 1.00, 0.00)", knob.transform.position.ToString());
	}

	[Fact]
	public void OnAPhoneOnlyATouchThatBeginsOnTheKnobMovesIt()
	{
		Program.Start("Android");
		// Start runs again for Android with empty prefs; press 600 600 maps to (6, 6), outside the
		// knob's 0.5 radius at (2, 1), so the drag leaves it, while press 210 100 maps to (2.1,
		// 1), inside it.
		Play("wait 1.2", "click Slide click", "wait 1.2", "press 600 600", "drag 300 100");
		Assert.Equal("(2.00, 1.00, 0.00)", Find("JoyStick").transform.position.ToString());
		Run("release 300 100", "press 210 100", "drag 310 100");
		Assert.Equal("(3.00, 1.00, 0.00)", Find("JoyStick").transform.position.ToString());
	}
}
