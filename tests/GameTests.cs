/*
 * Tests for the dice screen, scene 1, built by Game.Load(1). They read faces and pictures through
 * the die objects' named children, drive rolls by tap or shake, and check the results text,
 * sounds, navigation, ads, background size and analytics. 400 frames is about 6.7 seconds at 60
 * frames a second, the time allowed for dice to land.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests : Playing
{
	/// <summary>
	/// Follows die, then imageN, then its renderer's "_MainTex" texture, and returns that texture's
	/// name.
	/// </summary>
	static string Image(string die, int side) => Find(die).transform.FindChild("image" + side).renderer.material.GetTexture("_MainTex").name;

	static string Results() => (Find("results").GetComponent(typeof(GUIText)) as GUIText).text;

	[Fact]
	public void FacesAreSixDifferentFromEachPoolAndEveryActionShows()
	{
		Menu.language = 2;
		var shown = new HashSet<string>();
		// Each visit shows 6 of the 11 actions, so over 40 visits every action is expected to
		// appear at least once.
		for (int visit = 0; visit < 40; visit++)
		{
			Game.Load(1);
			Play("wait 1");
			var die1 = Enumerable.Range(1, 6).Select(side => Face("die1", side)).ToList();
			var die2 = Enumerable.Range(1, 6).Select(side => Face("die2", side)).ToList();
			Assert.Equal(6, die1.Distinct().Count());
			Assert.Equal(6, die2.Distinct().Count());
			for (int side = 1; side <= 6; side++)
			{
				// A face's text must be its picture's name with the word swapped, which ties each
				// text to its picture by the same number.
				Assert.Equal(Image("die1", side).Replace("action", "ação"), Face("die1", side));
				Assert.Equal(Image("die2", side).Replace("place", "lugar"), Face("die2", side));
			}
			shown.UnionWith(die1);
		}
		Assert.Equal(11, shown.Count);
	}

	[Fact]
	public void CustomFacesKeepMenuTextsOnEveryRoll()
	{
		Menu.customize = true;
		Menu.texts1 = new[] { "a1", "a2", "a3", "a4", "a5", "a6" };
		Menu.texts2 = new[] { "p1", "p2", "p3", "p4", "p5", "p6" };
		Game.Load(1);
		Assert.Contains("\"Dice landed\" die1=custom die2=custom", Play("wait 1", "tap 1000 100", "wait 400"));
		for (int side = 1; side <= 6; side++)
		{
			Assert.Equal("a" + side, Face("die1", side));
			Assert.Equal("p" + side, Face("die2", side));
			Assert.Equal("emptyTex", Image("die1", side));
			Assert.Equal("logoTex", Image("die2", side));
		}
	}

	[Fact]
	public void RollButtonThrowsDiceUntilTheyLand()
	{
		Game.Load(1);
		string rolled = Play("wait 1", "tap 1000 100", "wait 1");
		Assert.Contains("\"Roll Dice\" method=button", rolled);
		Assert.Contains("dice roller plays sound", rolled);
		Assert.False(Drawn("rollBtnEn"));
		Assert.Equal(" ", Results());
		Match landed = Regex.Match(Play("wait 400"), "\"Dice landed\" die1=(.*) die2=(.*)\n");
		Assert.True(landed.Success);
		Assert.Equal(landed.Groups[1].Value + " " + landed.Groups[2].Value, Results());
		Assert.True(Drawn("rollBtnEn"));
	}

	[Fact]
	public void LandingReadsTheFaceClosestToStraightUp()
	{
		Game.Load(1);
		Play("wait 1");
		// Turning right, (1,0,0), by 80 degrees around z gives about (0.17, 0.98, 0), 10 degrees
		// from straight up. Turning up by 170 degrees around x gives about (0, -0.98, 0.17), so
		// -up points 10 degrees from up.
		Find("die1").transform.Rotate(new Vector3(0, 0, 1), 80);
		Find("die2").transform.Rotate(new Vector3(1, 0, 0), 170);
		(Find("dice roller").GetComponent(typeof(DiceRoller)) as DiceRoller).landing();
		Play("wait 1");
		// die1's right side and die2's underside (-up) now face up: text2 and text4.
		Assert.Equal(Face("die1", 2) + " " + Face("die2", 4), Results());
	}

	[Fact]
	public void ShakeRollsOnlyWhileDiceRest()
	{
		Game.Load(1);
		Assert.DoesNotContain("Roll Dice", Play("wait 30"));
		// The first shake rolls. The second comes 10 frames later while the dice are still moving,
		// so exactly one roll is logged.
		Assert.Equal(1, Count(Play("shake", "wait 10", "shake"), "\"Roll Dice\" method=shake"));
	}

	[Fact]
	public void DieSoundPlaysWhenDieHitsTable()
	{
		Game.Load(1);
		string printed = Play("wait 1", "tap 1000 100", "wait 400");
		Assert.Contains("die1 plays sound", printed);
		Assert.Contains("die2 plays sound", printed);
	}

	[Fact]
	public void HomeButtonAndBackKeyReturnToMenu()
	{
		Game.Load(1);
		// The tap at 100,100 is the home button.
		Assert.Contains("\"back to menu\"\nFlurry: session ended\nApplication.LoadLevel: 0\n", Play("wait 1", "tap 100 100"));
		Assert.NotNull(Find("menu"));
		Game.Load(1);
		Play("wait 1", "key escape");
		Assert.NotNull(Find("menu"));
	}

	[Fact]
	public void AdsOpenStorePagesAndShare()
	{
		Menu.language = 2;
		Game.Load(1);
		string printed = Play("wait 1", "tap 100 650", "tap 780 650");
		Assert.Matches("OpenURL: https://play.google.com/store/apps/details\\?id=[\\w.]+ratsattack\nFlurry: event \"tap ad\" name=Rats Attack location=game screen\n", printed);
		Assert.Contains("OpenURL: whatsapp://send?text=Eu%20estou", printed);
		Assert.Contains("\"tap ad\" name=whatsapp location=game screen", printed);
	}

	[Fact]
	public void BackgroundFollowsScreenSize()
	{
		Game.Load(1);
		Play("wait 1", "screen 640 1280");
		// At 640x1280, x is minus half the width, which keeps the image centred.
		Assert.Equal(80, Background().pixelInset.width);
		Assert.Equal(-40, Background().pixelInset.x);
	}

	[Fact]
	public void AnalyticsSessionFollowsTheApp()
	{
		Game.Load(1);
		Assert.Contains("session started\nFlurry: event \"Game Screen\"\n", Play("wait 1"));
		SessionFollowsPauseResumeAndQuit();
	}
}
