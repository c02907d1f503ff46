/*
 * Starts the game once inside the test process and lets the tests reach its objects directly
 * through Engine.Find and the menus' instance fields. The static flag means only the first
 * constructed instance does the setup, since xUnit builds one instance per test. Every later test
 * in this class shares the same running scene and saved values, so Job03 closes the service menu
 * it opens.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Runs the menu scene in this process, for what no command prints or reaches. It is started once
// for the tests here, in a folder of its own.
public class InProcess
{
	static bool started;

	public InProcess()
	{
		if (started)
			return;
		started = true;
		// PlayerPrefs keeps playerprefs.txt under a relative name, so moving into a fresh Play
		// folder keeps this process's saves apart from the other tests' folders.
		Directory.SetCurrentDirectory(new Play().folder);
		// As in Play.Run, port 9 on this machine refuses the connection, so the game's analytics
		// request through WWW fails instead of reaching the network.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
		Scenes.Register();
		Engine.StartGame(0);
		Engine.RunFrame();
	}

	[Fact]
	public void Job16_ThePreviewCameraRectFollowsItsTwoCorners()
	{
		Camera preview = Engine.Find("Preview Camera").GetComponent<Camera>();
		// Bottom 0.35 plus height 0.4 puts the top edge at 0.75; after the corner moves, 0.25 plus
		// 0.5 still gives 0.75 and x stays at 1/3, so only the right and bottom edges follow the
		// moved corner.
		AssertRect(1f / 3f, 0.35f, 1f / 3f, 0.4f, preview.rect);
		Assert.Equal(0.4f, preview.orthographicSize, 3);
		Transform corner = preview.GetComponent<UIViewport>().bottomRight;
		corner.localPosition = new Vector3(1f, -0.5f, 0f);
		Engine.RunFrame();
		AssertRect(1f / 3f, 0.25f, 0.5f, 0.5f, preview.rect);
	}

	[Fact]
	public void Job03_ACarouselOfElevenItemsLaysThemOutInListOrder()
	{
		// The service menu has to be open for its carousel to be live; the Back click at the end
		// returns the shared scene to the main menu.
		Engine.Find("Service Button").SendMessage("OnClick", null);
		Engine.RunFrame();
		ItemCarousel carousel = ServiceMenu.instance.itemCarousel;
		carousel.ClearItems();
		for (int i = 0; i < 11; i++)
			carousel.AddItem("Diesel");
		carousel.ApplyAddedCarouselItems();
		Engine.RunFrame();
		// Item 2, the third added, must sit two cell widths along, which holds only if the eleven
		// items keep the order they were added in.
		Assert.Equal(2 * carousel.itemGrid.cellWidth, carousel.itemGrid.transform.FindChild("Item 2").localPosition.x);
		Engine.Find("Back Button").SendMessage("OnClick", null);
		Engine.RunFrame();
	}

	static void AssertRect(float x, float y, float width, float height, Rect rect)
	{
		Assert.Equal(x, rect.x, 3);
		Assert.Equal(y, rect.y, 3);
		Assert.Equal(width, rect.width, 3);
		Assert.Equal(height, rect.height, 3);
	}

	[Fact]
	public void OnlyAVideoWatchedToTheEndPaysAndASpendPastTheBalanceLeavesNoPoints()
	{
		// A skipped video pays nothing and a finished one adds 20, taking 100 to 120; taking 500
		// from 120 would give -380, which ends up as 0 in both the saved value and the label.
		ShopMenu.instance.credits = 100;
		Advertisement.result = ShowResult.Skipped;
		AdvertsManager.instance.ShowInterstitialAdvert();
		Assert.Equal(100, PlayerPrefs.GetInt("Credits"));
		Advertisement.result = ShowResult.Finished;
		AdvertsManager.instance.ShowInterstitialAdvert();
		Assert.Equal(120, PlayerPrefs.GetInt("Credits"));
		ShopMenu.instance.credits -= 500;
		Assert.Equal(0, PlayerPrefs.GetInt("Credits"));
		Assert.Equal("0", ShopMenu.instance.creditsLabel.text);
	}
}
