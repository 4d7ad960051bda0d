/*
 * Plays the Wanted and Mission scenes through Program.Start and Program.Run. It then checks the
 * game's statics, saved values and which objects are active at given game times. Statics such as
 * GameManager.enemyCount are set directly where a test needs a state without playing to it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static bool Shown(string name)
	{
		// Find returns only objects active in the hierarchy, and Object's truth test turns the
		// result to bool, so a missing or hidden object reads false.
		return GameObject.Find(name);
	}

	[Fact]
	public void ContractStartsWithTheHelpAndHidesTheGunMeanwhile()
	{
		Program.Start("Wanted", 3);
		Assert.Equal(2, GameManager.noOfEnemyToKill);
		Assert.True(Shown("Level3") && !Shown("Level1"));
		// After 4.5 seconds the help is still in and the gun and controller are hidden; by 12.5
		// seconds the help is back at x -8 and both are shown.
		Program.Run("wait 4.5");
		Assert.False(Shown("Gun") || Shown("Controller"));
		Assert.Equal(-0.25f, GameObject.Find("Help").transform.position.x, 3);
		Program.Run("wait 8");
		Assert.True(Shown("Gun") && Shown("Controller"));
		Assert.Equal(-8, GameObject.Find("Help").transform.position.x, 3);
		// No saved level counts as level 1.
		Program.Start("Wanted", 0);
		// Start saved 0, which the game's first frame turned into 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.True(Shown("Level1"));
	}

	[Fact]
	public void MissionStartFindsTheController()
	{
		Program.Start("Mission", 2);
		Assert.Equal(9, GameManager.noOfEnemyToKill);
		// Assert.Same needs the very object, and BuildLevel gives it to the manager only for
		// Wanted.
		Assert.Same(GameObject.Find("Controller"), GameObject.Find("GameManager").GetComponent<GameManager>().ControlObj);
	}

	[Fact]
	public void LevelsFailWhenTheirTimeRunsOut()
	{
		Program.Start("Wanted", 1);
		// Wanted level 1 has not failed at 71.9 seconds but has at 72.1, and the result scene is
		// loaded 7 seconds later.
		Program.Run("wait 71.9");
		Assert.Equal("", GameManager.reasontoFail);
		Program.Run("wait 0.2");
		Assert.Equal("Your Fail To Complete \nThe Contract On Time.", GameManager.reasontoFail);
		Program.Run("wait 7");
		Assert.Equal("ResultFailed", Application.loadedLevelName);
		Program.Start("Mission", 1);
		Program.Run("wait 189.9");
		Assert.Equal("", GameManager.reasontoFail);
		Program.Run("wait 7.2");
		Assert.Equal("Your Team Are Destroyed \nBy Opponent.", GameManager.reasontoFail);
		Assert.Equal("ResultFailed", Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTimeOnceAndResumeBringsTheGunBack()
	{
		Program.Start("Mission", 2);
		// Clicking the pause button and pressing Escape must still leave one pause page; at time
		// scale 0 the wait advances no game time.
		Program.Run("click PauseBtn(Clone)", "key Escape", "wait 1");
		Assert.Single(Host.objects, o => o.name == "PausePage(Clone)");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("Gun") || Shown("Controller"));
		Program.Run("resume", "wait 0.2");
		Assert.False(Shown("Gun") || Shown("PausePage(Clone)"));
		Program.Run("wait 0.1");
		Assert.True(Shown("Gun") && Shown("Controller"));
	}

	[Fact]
	public void SlowMotionShotKillsTheEnemyOnceAndCompletesTheContract()
	{
		Program.Start("Wanted", 1);
		float height = SlowMotionCam.height;
		Program.Run("aim Enemy1", "send GameManager EnableSlowMotionCam", "wait 1");
		Vector3 bullet = GameObject.Find("Bullet(Clone)").transform.position;
		Assert.Equal(SlowMotionCam.distance, Vector3.Distance(GameObject.Find("SlowMotionCam").transform.position - new Vector3(0, SlowMotionCam.height, 0), bullet), 3);
		Program.Run("wait 10.6");
		Assert.Equal(1, GameManager.enemyCount);
		Assert.True(SlowMotionCam.height < height);
		Vector3 enemy = GameObject.Find("Enemy1").transform.position;
		// Enemy1's forward stays (0, 0, 1), so the camera's rule gives its position plus (0,
		// height, -distance).
		Assert.Equal(enemy + new Vector3(0, SlowMotionCam.height, -SlowMotionCam.distance), GameObject.Find("SlowMotionCam").transform.position);
		Assert.Single(Host.objects, o => o.name == "WhiteBlood(Clone)");
		GameObject splat = Assert.Single(Host.objects, o => o.name == "BloodSplat(Clone)");
		Assert.Equal(enemy + new Vector3(0, -1, 0), splat.transform.position);
		Assert.Equal(160, splat.transform.localScale.x, 3);
		Program.Run("wait 1");
		Assert.Equal("ResultContract", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("ContractLockNo"));
	}

	[Fact]
	public void LevelCompleteNeedsTheTargetAndNeverLowersTheLock()
	{
		Program.Start("Mission", 1);
		// Mission 1 with 5 kills is still loaded after 7.1 seconds, while 6 kills load the result.
		GameManager.enemyCount = 5;
		Program.Run("send GameManager CheckLevelComplete", "wait 7.1");
		Assert.Equal("Mission", Application.loadedLevelName);
		GameManager.enemyCount = 6;
		Program.Run("send GameManager CheckLevelComplete", "wait 7.1");
		Assert.Equal("ResultMission", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("MissionLockNo"));
		Program.Start("Wanted", 1);
		// A saved lock above the completed level is kept, not set back to 2.
		PlayerPrefs.SetInt("ContractLockNo", 5);
		GameManager.enemyCount = 1;
		Program.Run("send GameManager CheckLevelComplete");
		Assert.Equal(5, PlayerPrefs.GetInt("ContractLockNo"));
	}

	[Fact]
	public void ShotWithNoHitPointPutsTheCameraBack()
	{
		Program.Start("Wanted", 1);
		// With no hit point the shot is dropped: no bullet, the zoom flag is cleared and the
		// camera is back where BuildLevel put it.
		SlowMotionCam.hitPointObj = null;
		GameManager.stopZoomingGui = true;
		Program.Run("send GameManager EnableSlowMotionCam", "wait 0.5");
		Assert.False(Shown("Bullet(Clone)") || GameManager.stopZoomingGui);
		Assert.Equal(new Vector3(0, 2, -3), GameObject.Find("SlowMotionCam").transform.position);
	}

	[Fact]
	public void PlainDeathLeavesBloodAtTheHips()
	{
		Program.Start("Mission", 1);
		Program.Run("aim Enemy2", "send GameManager CallODFSB", "send GameManager CallODFFB", "wait 1.4");
		Assert.False(Shown("BloodSplat(Clone)"));
		Program.Run("wait 0.2");
		Vector3 hips = GameObject.Find("Enemy2").transform.FindChild("mixamorig:Hips").position;
		Assert.Equal(new[] { new Vector3(hips.x, 0, hips.z), new Vector3(hips.x, 0, hips.z) },
		             Host.objects.Where(o => o.name == "BloodSplat(Clone)").Select(o => o.transform.position));
	}

	[Fact]
	public void StartRequestsAFullScreenAd()
	{
		StringWriter log = new StringWriter();
		// Debug.Log writes to Console, so the redirected writer catches the ad request logged
		// while Program.Start runs.
		Console.SetOut(log);
		Program.Start("Mission", 1);
		Assert.Contains("Full-screen ad requested", log.ToString());
	}
}
