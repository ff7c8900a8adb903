/*
 * Tests for the menu, scene 0. They check the logo's one-second wait, the flag grid's languages,
 * custom face texts that survive a reload, the start and exit buttons, ads, the background's ratio
 * and analytics. Most taps come after wait 60, once the menu draws.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Playing
{
	[Fact]
	public void StartListsLogoThenMenu()
	{
		// Each look prints the background as "GUITexture camera". Splitting on it puts the logo
		// before the first such line, the menu's controls in looks[1], and the quit output in
		// looks[2].
		Console.SetIn(new StringReader("wait 1\nlook\nwait 70\nlook\nquit\n"));
		Game.Main();
		string[] looks = Play().Split("GUITexture camera");
		Assert.Contains("GUITexture logo logo", looks[0]);
		Assert.DoesNotContain("Button", looks[0]);
		Assert.DoesNotContain("GUITexture logo", looks[1]);
		// These places are for the default 1280x720 screen.
		Assert.Contains("Button [1152,0 128x108] exitBtn", looks[1]);
		Assert.Contains("SelectionGrid [832,72 256x360] enTexture | esTexture | ptTexture = 0", looks[1]);
		Assert.Contains("Toggle [832,432 243.2x136.8] customEn = False", looks[1]);
		Assert.Contains("Button [640,576 640x144] startEn", looks[1]);
		Assert.EndsWith("Flurry: session ended\n", looks[2]);
	}

	[Fact]
	public void LogoShowsOneSecondWhileMenuWaits()
	{
		Game.Load(0);
		// The two waits and the tap make 59 frames, so the logo still shows. No control is drawn
		// yet, so the tap does nothing. The 60th frame ends the logo.
		Assert.DoesNotContain("LoadLevel", Play("wait 1", "tap 1200 50", "wait 57"));
		Assert.NotNull(Find("logo"));
		Assert.Empty(GUI.drawn);
		Play("wait 1");
		Assert.True(Menu.logoDone);
		Assert.Null(Find("logo"));
		Assert.True(Drawn("exitBtn"));
	}

	[Fact]
	public void FlagsSwitchLanguage()
	{
		Game.Load(0);
		// The grid spans y 72 to 432. Taps at y 250 and 400 select the second and third flags, and
		// the tap at 900,500 falls inside the toggle at 832,432, 243.2x136.8.
		Play("wait 60", "tap 900 250", "tap 900 500");
		Assert.Equal(1, Menu.language);
		Assert.True(Drawn("customEs") && Drawn("startEs") && Drawn("Cancelar") && Drawn("Accion:") && Drawn("Destino:"));
		Assert.True(Drawn("Ingresa los textos que quieres para\n cada una de las caras de los dados"));
		Play("tap 900 400");
		Assert.Equal(2, Menu.language);
		Assert.True(Drawn("customPt") && Drawn("startPt") && Drawn("Ação:") && Drawn("Digite o texto que deseja para cada\numa das faces dos dados"));
	}

	[Fact]
	public void CustomFacesAreSavedAndReadBack()
	{
		Game.Load(0);
		// The action field cuts typed text to its maximum length, 10 here, so "kisses everywhere"
		// becomes "kisses eve".
		Assert.DoesNotContain("Exception", Play("wait 60", "tap 900 500", "tap 200 230", "type kisses everywhere", "tap 500 540", "type garden"));
		Assert.Equal("kisses eve", Menu.texts1[0]);
		Assert.Equal("garden", Menu.texts2[5]);
		Play("tap 600 620", "wait 1");
		Assert.False(Menu.customize);
		Assert.False(Drawn("Cancel"));
		Play("tap 900 500", "tap 1000 650");
		// With the static texts cleared, the values asserted after reloading can only come from
		// what the menu reads when it loads.
		Menu.texts1 = Menu.texts2 = null;
		Game.Load(0);
		Assert.DoesNotContain("Exception", Play("wait 1"));
		Assert.Equal("kisses eve", Menu.texts1[0]);
		Assert.Equal("garden", Menu.texts2[5]);
	}

	[Fact]
	public void StartLogsChoicesAndLoadsGame()
	{
		Game.Load(0);
		// The tap at 1000,650 falls inside the start button at 640,576, 640x144.
		Assert.Contains("event \"start game\" language=por custom=false\nFlurry: session ended\nApplication.LoadLevel: 1\n",
			Play("wait 60", "tap 900 400", "tap 1000 650"));
		Assert.NotNull(Find("dice roller"));
	}

	[Fact]
	public void AdsOpenStorePagesAndShare()
	{
		Game.Load(0);
		string printed = Play("wait 60", "tap 400 670", "tap 900 250", "tap 780 670");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.godrive\nFlurry: event \"tap ad\" name=Go Drive location=menu screen\n", printed);
		Assert.Contains("OpenURL: whatsapp://send?text=Estoy%20jugando", printed);
		Assert.Contains("\"tap ad\" name=whatsapp location=menu screen", printed);
	}

	[Fact]
	public void ExitButtonAndBackKeyLeaveForExitScreen()
	{
		Game.Load(0);
		Assert.Contains("session ended\nApplication.LoadLevel: 2\n", Play("wait 60", "tap 1200 50"));
		Assert.NotNull(Find("mail comment"));
		Game.Load(0);
		Play("wait 60", "key escape");
		Assert.NotNull(Find("mail comment"));
	}

	[Fact]
	public void BackgroundKeepsItsRatio()
	{
		Game.Load(0);
		Play("screen 1080 720");
		// At 1080x720, x is minus half the width, which centres the image.
		Assert.Equal(200, Background().pixelInset.width);
		Assert.Equal(-100, Background().pixelInset.x);
	}

	[Fact]
	public void AnalyticsLogsGameStartedOncePerProcess()
	{
		Game.Load(0);
		string first = Play("wait 1");
		Game.Load(0);
		string second = Play("wait 1");
		// The logo logs "Game Started" on each visit, the menu only on the first.
		Assert.Equal(2, Count(first, "\"Game Started\""));
		Assert.Equal(1, Count(second, "\"Game Started\""));
		Assert.Equal(1, Count(second, "\"Menu Screen\""));
		SessionFollowsPauseResumeAndQuit();
	}
}
