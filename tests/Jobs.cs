using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job through the example's scenes and the engine stand-in's host side.
public class Jobs {

	/// <summary>
	/// Load clears objects and coroutines but not PlayerPrefs, timeScale or the quit flag, which an
	/// earlier test may have changed, so each of these is reset here.
	/// </summary>
	public Jobs()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.quit = false;
		Engine.builder = Scenes.Build;
	}

	/// <summary>
	/// First throws when no active object has the name, which fails the test at that point.
	/// </summary>
	static GameObject Find(string name)
	{
		return Engine.objects.First(o => o.name == name && o.activeInHierarchy);
	}

	static bool Shown(string name)
	{
		return Engine.objects.Any(o => o.name == name && o.activeInHierarchy);
	}

	static void Faces(Transform target)
	{
		Transform arrow = Find("Arrow").transform;
		// Exact equality, which holds when the arrow's last rotation came from LookAt on the
		// target from where the arrow now stands.
		Assert.Equal(Quaternion.LookRotation(target.position - arrow.position), arrow.rotation);
	}

	// Next stores the shown vehicle under "Auto" and loads the episode selection.
	static void GoesOnWith(int auto)
	{
		Engine.Tap("Next");
		Engine.Frame(0.1f);
		Assert.Equal(auto, PlayerPrefs.GetInt("Auto"));
		Assert.Equal("EpisodeSelection", Engine.scene);
	}

	[Fact]
	public void MenuPlaysAndQuitsOnTheSecondPress()
	{
		Engine.Load("Menu");
		Engine.Tap("Game_Quit");
		Assert.False(Engine.quit);
		Engine.Tap("Game_Quit");
		Assert.True(Engine.quit);
		Engine.Tap("Play_Button");
		Engine.Frame(0.1f);
		Assert.Equal("Garage", Engine.scene);
	}

	[Fact]
	public void GarageStepsAndBuysWithEarnings()
	{
		Engine.Load("Garage");
		Assert.Equal(3000, PlayerPrefs.GetInt("CostAutoMobile1"));
		Assert.Equal(3000, PlayerPrefs.GetInt("CostAutoMobile2"));
		Assert.Equal(1, PlayerPrefs.GetInt("AutoMobile00"));
		Button next = Find("_Next").GetComponent<Button>();
		Engine.Tap("N");
		// Stepping to an unowned vehicle shows the buy button and switches Next off.
		Assert.True(Shown("AutoMobile1") && !Shown("AutoMobile0") && Shown("_Buy"));
		Assert.False(next.interactable);
		Engine.Tap("N");
		Engine.Tap("N");
		// Two more N presses from AutoMobile1 leave AutoMobile2 shown, and three P presses from
		// there leave AutoMobile0, so stepping stops at both ends.
		Assert.True(Shown("AutoMobile2"));
		for(int i = 0; i < 3; i ++)
		{
			Engine.Tap("P");
		}
		Assert.True(Shown("AutoMobile0") && !Shown("AutoMobile1"));
		Engine.Tap("N");
		Engine.Tap("_Buy_Auto");
		// With no earnings the purchase is refused and AutoMobile1 stays unowned.
		Assert.Equal(0, PlayerPrefs.GetInt("AutoMobile11"));
		Assert.True(Shown("_Buy"));
		for(int i = 0; i < 6; i ++)
		{
			Engine.Tap("WatchThis");
		}
		// Six taps bring the shown total to the 3000 price, which buying then takes down to 0.
		Assert.Equal("3000", Find("_TotalEarning").GetComponent<Text>().text);
		Engine.Tap("_Buy_Auto");
		Assert.Equal(0, PlayerPrefs.GetInt("TotalEarning"));
		Assert.Equal(1, PlayerPrefs.GetInt("AutoMobile11"));
		Assert.True(next.interactable && !Shown("_Buy"));
		GoesOnWith(1);
		Engine.Load("Garage");
		Assert.Equal(3000, PlayerPrefs.GetInt("CostAutoMobile1"));
	}

	[Fact]
	public void SelectionStopsAtTheEndsAndStoresTheChoice()
	{
		Engine.Load("Selection");
		Engine.Tap("PreviousButton");
		Assert.True(Shown("AutoMobile0"));
		for(int i = 0; i < 3; i ++)
		{
			Engine.Tap("NextButton");
		}
		Assert.True(Shown("AutoMobile2") && !Shown("AutoMobile1"));
		GoesOnWith(2);
	}

	[Fact]
	public void EpisodeSelectionOpensTheFirstAndLoadsTheChosen()
	{
		Engine.Load("EpisodeSelection");
		// With no UnlockedEpisodes stored, only Episode1 is switched on.
		Assert.Equal(new[] { "Episode1" }, Engine.objects.Where(o => o.GetComponent<Button>()?.interactable == true).Select(o => o.name));
		Engine.Tap("Load_Episode_Clicked", "Episode20");
		Assert.Equal(20, PlayerPrefs.GetInt("CurrentEpisode"));
		Engine.Tap("Load_Episode_Clicked", "Episode3");
		Engine.Frame(0.1f);
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentEpisode"));
		// The chosen number is stored, and on the next frame the only episode scene built,
		// Episode1, is loaded.
		Assert.Equal("Episode1", Engine.scene);
	}

	[Fact]
	public void EpisodeStartsAtASpawnWithThePickupStop()
	{
		PlayerPrefs.SetInt("Auto", 1);
		Engine.Load("Episode1");
		Engine.Frame(0.1f);
		Transform limos = Find("_Limos").transform, vehicle = limos.GetChild(1);
		Assert.True(vehicle.gameObject.activeInHierarchy && !limos.GetChild(0).gameObject.activeInHierarchy);
		// The active vehicle must stand exactly on one of the spawn points, children 3 to 5, in
		// both position and rotation.
		Assert.Contains((vehicle.position, vehicle.rotation), new[] { 3, 4, 5 }.Select(i => (limos.GetChild(i).position, limos.GetChild(i).rotation)));
		Transform stop = Find("_Pickup_Stops").transform.GetChild(0);
		Assert.True(stop.gameObject.activeInHierarchy);
		Faces(stop.GetChild(3));
	}

	[Fact]
	public void PauseStopsTimeAndShowsOneAd()
	{
		Engine.Load("Episode1");
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Engine.Tap("_Pause");
		Engine.Wait(2);
		Assert.True(Shown("_Pause_Screen"));
		TimeScript countdown = Find("Countdown").GetComponent<TimeScript>();
		// Two seconds of frames while paused leave the countdown untouched at 120.
		Assert.Equal(120, countdown.time);
		Assert.Single(output.ToString().Split('\n'), line => line.Contains("interstitial"));
		Engine.Tap("_Continue");
		Engine.Wait(1);
		Assert.False(Shown("_Pause_Screen"));
		Assert.True(countdown.time < 119.5f);
	}

	[Fact]
	public void PickupParksAddsTimeThenDrivesOnToADropStop()
	{
		Engine.Load("Episode1");
		Engine.Frame(0.1f);
		TimeScript countdown = Find("Countdown").GetComponent<TimeScript>();
		float left = countdown.time;
		Transform vehicle = Find("_Limos").transform.GetChild(0), pose = Find("ParkingPose").transform;
		Rotation spinner = Find("Hud").GetComponent<Rotation>();
		Engine.Enter("Parking");
		Assert.True(vehicle.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(pose.position, vehicle.position);
		Assert.False(Shown("Controls") || Shown("Map") || Shown("Traffic") || spinner.enabled);
		// Parking adds exactly 80 seconds to the countdown.
		Assert.Equal(left + 80, countdown.time);
		// After four seconds the vehicle is released, the hidden controls return and 500 has been
		// paid.
		Engine.Wait(4);
		Assert.False(vehicle.GetComponent<Rigidbody>().isKinematic);
		Assert.True(Shown("Controls") && Shown("Map") && Shown("Traffic") && spinner.enabled);
		Assert.Equal(500, PlayerPrefs.GetInt("TotalEarning"));
		Transform drop = Find("ParkingDrop").transform.parent;
		// Exactly one drop stop is active after the pickup.
		Assert.Single(Engine.objects, o => o.name == "ParkingDrop" && o.activeInHierarchy);
		Engine.Frame(0.1f);
		Faces(drop.GetChild(3));
		left = countdown.time;
		// Entering the pickup trigger again changes neither the countdown nor the vehicle.
		Engine.Enter("Parking");
		Assert.Equal(left, countdown.time);
		Assert.False(vehicle.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void DropCompletesTheEpisodeAndUnlocksTheNext()
	{
		PlayerPrefs.SetInt("UnlockedEpisodes", 1);
		PlayerPrefs.SetInt("CurrentEpisode", 1);
		Engine.Load("Episode1");
		Engine.Enter("Parking");
		Engine.Wait(4);
		Engine.Enter("ParkingDrop");
		// After 1.4 seconds the scene is still Episode1, and the next 0.1 second frame loads
		// GameOver.
		Engine.Wait(1.4f);
		Assert.Equal("Episode1", Engine.scene);
		Engine.Wait(0.1f);
		Assert.Equal("GameOver", Engine.scene);
		Assert.True(Shown("_Episode_Completed") && !Shown("_Episode_Failed"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedEpisodes"));
		Assert.True(Find("Next").GetComponent<Button>().interactable);
	}

	[Fact]
	public void CrashFailsTheEpisodeAndPaysNothing()
	{
		PlayerPrefs.SetInt("TotalEarning", 700);
		Engine.Load("Episode1");
		// Entering the boundary trigger queues GameOver, which the following frame loads.
		Engine.Enter("LimitOut");
		Engine.Frame(0.1f);
		Assert.Equal("GameOver", Engine.scene);
		Assert.True(Shown("_Episode_Failed") && !Shown("_Episode_Completed"));
		Assert.Equal("0", Find("Earning").GetComponent<Text>().text);
		Assert.Equal(700, PlayerPrefs.GetInt("TotalEarning"));
	}

	[Fact]
	public void CountdownRunningOutFailsTheEpisode()
	{
		Engine.Load("Episode1");
		// Frames totalling 119.5 seconds leave the countdown about half a second above zero, and
		// one more second runs it out.
		Engine.Wait(119.5f);
		Assert.Equal("Episode1", Engine.scene);
		Engine.Wait(1);
		Assert.Equal("GameOver", Engine.scene);
		Assert.True(Shown("_Episode_Failed"));
	}

	static void Completed(int unlocked, int current)
	{
		PlayerPrefs.SetInt("UnlockedEpisodes", unlocked);
		PlayerPrefs.SetInt("CurrentEpisode", current);
		PlayerPrefs.SetString("GameOver", "MissionCompleted");
		Engine.Load("GameOver");
	}

	[Fact]
	public void ResultsGoOnToTheNextEpisodeWithoutUnlockingOnReplayOrPastTheLast()
	{
		Completed(3, 1);
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedEpisodes"));
		Assert.True(Find("Next").GetComponent<Button>().interactable);
		Engine.Tap("_Next_Episode");
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentEpisode"));
		// The next episode loads after about five seconds: 4.9 seconds is not enough, but 0.2 more
		// is.
		Engine.Wait(4.9f);
		Assert.Equal("GameOver", Engine.scene);
		Engine.Wait(0.2f);
		Assert.Equal("Episode1", Engine.scene);
		Completed(20, 20);
		Assert.Equal(20, PlayerPrefs.GetInt("UnlockedEpisodes"));
		// At episode 20 of 20 nothing more is unlocked and Next stays off.
		Assert.False(Find("Next").GetComponent<Button>().interactable);
	}
}
