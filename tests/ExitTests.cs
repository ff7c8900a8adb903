/*
 * Tests for the exit screen, scene 2, which check what a run prints: the feedback mail link in the
 * chosen language, the ad picture, quitting and the analytics session.
 */
using System;
using System.IO;
using Xunit;

public class ExitTests : Playing
{
	[Fact]
	public void SendCommentInChosenLanguage()
	{
		Menu.language = 2;
		Game.Load(2);
		string printed = Play("wait 1", "tap 640 650");
		Assert.Contains("OpenURL: mailto:info@dicegames.example?subject=Comentarios Dados sexy&body=Eu testei o aplicativo Dados sexy e penso que:\n", printed);
		Assert.Contains("\"Mail comment\" language=por", printed);
	}

	[Fact]
	public void AdPictureOpensStorePage()
	{
		Game.Load(2);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.ratsattack\nFlurry: event \"tap ad\" name=rats interstitial\n",
			Play("wait 1", "tap 600 300"));
	}

	[Fact]
	public void ExitButtonAndBackKeyQuit()
	{
		// The menu's one-second logo passes in 60 frames. The first tap at 1200,50 hits the menu's
		// exit button and loads the exit screen, and the second tap quits. Main then stops before
		// look and sends OnApplicationQuit, which gives the second "session ended".
		Console.SetIn(new StringReader("wait 60\ntap 1200 50\nwait 1\ntap 1200 50\nlook\n"));
		Game.Main();
		string printed = Play();
		Assert.EndsWith("\"exit game\"\nFlurry: session ended\nApplication.Quit\nFlurry: session ended\n", printed);
		Game.Load(2);
		Play("wait 1");
		Assert.False(Game.Run("key escape"));
		Assert.Contains("\"exit game\"", Play());
	}

	[Fact]
	public void AnalyticsSessionFollowsTheApp()
	{
		Game.Load(2);
		Assert.Contains("session started\nFlurry: event \"exit screen\"\n", Play("wait 1"));
		SessionFollowsPauseResumeAndQuit();
	}
}
