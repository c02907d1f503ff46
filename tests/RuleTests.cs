/*
 * Checks the limits and refusals the jobs rest on: carousel ends, parts without a truck, a
 * negative saved balance, the checks before a pull, partial rewards, service and garage
 * shortfalls, and a review prompt that comes only once. Each test plays the example from a new
 * Play folder with the same step strings and Shown lookups as JobTests; ShortDrive is the shared
 * way to end a pull short of its target.
 */
using Xunit;
using static Play;

// The rules, branches and error paths the jobs rest on, played through the example as well.
public class RuleTests
{
	readonly Play play = new Play();

	/// <summary>
	/// One second of full gas, then ten seconds of coasting, so the truck stops short and the
	/// result is shown.
	/// </summary>
	const string ShortDrive = "press Gas Thumb\nslide Gas Slider 1\nwait 1\nrelease Gas Thumb\nwait 10\nshow";

	[Fact]
	public void TheItemCarouselIsHeldAtItsEndsAndHidesItsArrowsForASingleItem()
	{
		// Left at the first truck and three Rights from it end on the Farm Hauler, so the carousel
		// stops at both ends; the single item under Submenu Button 2 shows neither arrow.
		string[] o = play.Run("click Shop Button\nclick Trucks\nwait 0.5\nclick Shop Left\nshow", "click Shop Right\nclick Shop Right\nclick Shop Right\nshow", "click Submenu Button 2\nwait 0.5\nshow");
		Assert.Equal("Work Stock Truck", Shown(o[0], "Item Name"));
		Assert.Equal("Farm Hauler", Shown(o[1], "Item Name"));
		Assert.Equal("Stainless Diesel 3.0", Shown(o[2], "Item Name"));
		Assert.Null(Shown(o[2], "Shop Left"));
		Assert.Null(Shown(o[2], "Shop Right"));
	}

	[Fact]
	public void PartsWaitForATruckAndOnlyOneAtATimeIsInstalledInASubcategory()
	{
		// With no truck, pressing a part's action spends nothing, so the 500 starting points
		// remain.
		Assert.Equal("500", Shown(play.Run("click Shop Button\nclick Engine\nwait 0.5\nclick Shop Action\nshow")[0], "Credits"));
		play.Save("Credits", "int", 2000);
		// Buying the injectors while the second part is installed leaves the second part offering
		// Install again; 2000 - 400 for the truck - 200 for the injectors leaves 1400, and the 950
		// checked below puts the second part at 450.
		string[] o = play.Run(Play.BuyFirstTruck + "click Shop Button\nclick Engine\nwait 0.5\nclick Shop Right\nclick Shop Action\nclick Shop Action\nclick Shop Left\nwait 0.5\nshow",
			"click Shop Action\nclick Shop Action\nclick Shop Right\nwait 0.5\nshow");
		Assert.Equal("Stage 1 Injectors", Shown(o[0], "Item Name"));
		Assert.Equal("GraphDown", Shown(o[0], "High HP Loss"));
		Assert.Equal("Install", Shown(o[1], "Shop Action Label"));
		Assert.Equal("GraphUp", Shown(o[1], "High HP Gain"));
		Assert.Equal("950", Shown(o[1], "Credits"));
	}

	[Fact]
	public void AStoredNegativeBalanceStartsAgainAtAHundred()
	{
		// A balance below zero is reset to 100, not topped up to 50, so no points dialog opens.
		play.Save("Credits", "int", -5);
		string[] o = play.Run("click Shop Button\nshow");
		Assert.Equal("100", Shown(o[0], "Credits"));
		Assert.Null(Shown(o[0], "Points Message"));
	}

	[Fact]
	public void AnEventChecksTheTruckItsClassTheRequiredPartTheFluidsAndThePoints()
	{
		string[] o = play.Run("click Pull Button\nshow");
		Assert.Equal("Buy a truck in the shop first.", Shown(o[0], "Buy Truck Message"));
		Assert.Null(Shown(o[0], "Quick Pull Tab Label"));

		// With only the first truck, neither the second Work Stock event nor the 2.6" Turbo tab's
		// event offers an action button.
		o = play.Run(Play.BuyFirstTruck + "click Pull Button\nclick Work Stock Tab\nclick Pull Right\nshow", "click 2.6\" Turbo Tab\nshow");
		Assert.Equal("Rods Cup", Shown(o[0], "Race Name"));
		Assert.Null(Shown(o[0], "Pull Action Label"));
		Assert.Equal("Bullseye Challenge", Shown(o[1], "Race Name"));
		Assert.Null(Shown(o[1], "Pull Action Label"));

		play.Save("Credits", "int", 660);
		// After the fourth engine part is installed from 660 points, Rods Cup shows a shortfall of
		// 90, while Quick Pull's 50-point entry can still be paid.
		o = play.Run("click Shop Button\nclick Engine\nwait 0.5\nclick Submenu Button 3\nclick Shop Action\nclick Shop Action\nclick Back Button\nwait 0.5\nclick Back Button\nclick Pull Button\nclick Work Stock Tab\nclick Pull Right\nshow",
			"click Quick Pull Tab\nshow");
		Assert.Equal("-90", Shown(o[0], "Pull Action Label"));
		Assert.Equal("Enter", Shown(o[1], "Pull Action Label"));

		// Fuel at 5 turns the action into Service Truck.
		play.Save("Work Stock Truck Fuel", "int", 5);
		Assert.Equal("Service Truck", Shown(play.Run("click Pull Button\nshow")[0], "Pull Action Label"));
	}

	[Fact]
	public void APullShortOfItsTargetPaysHalfForAQuickPullAndNothingForAClassPull()
	{
		// Short of its target, the quick pull pays half of 150, 75, taking the 50 left after entry
		// to 125; it still posts the score but saves no completion.
		string[] o = play.Run(Play.EnterQuickPull + ShortDrive);
		Assert.Equal("Reward : 75 Pts", Shown(o[0], "Reward Label"));
		Assert.Null(Shown(o[0], "Win Label"));
		Assert.Contains("Leaderboard work_stock: ", o[0]);
		Assert.Equal("125", play.Saved("Credits"));
		Assert.DoesNotContain("Pull 0 0 Completed", System.IO.File.ReadAllText(play.folder + "/playerprefs.txt"));

		// A new Play starts from a fresh folder; its class pull pays 0 and posts nothing, and the
		// final 0 means its entry took all 100 points left after BuyFirstTruck.
		Play classPull = new Play();
		o = classPull.Run(Play.BuyFirstTruck + "click Pull Button\nclick Work Stock Tab\nclick Pull Action\nwait 5\n" + ShortDrive);
		Assert.Equal("Reward : 0 Pts", Shown(o[0], "Reward Label"));
		Assert.DoesNotContain("Leaderboard", o[0]);
		Assert.Equal("0", classPull.Saved("Credits"));
	}

	[Fact]
	public void TheServiceShowsFullAndTheShortfallAndSellsNothingThen()
	{
		// A new truck is full, so fuel shows Full and the item two steps right sells nothing
		// either.
		string[] o = play.Run(Play.BuyFirstTruck + "click Service Button\nshow", "click Service Right\nclick Service Right\nclick Service Action\nshow");
		Assert.Equal("Full", Shown(o[0], "Service Action Label"));
		Assert.Equal("Full", Shown(o[1], "Service Action Label"));
		Assert.DoesNotContain("Rewarded video shown", o[1]);

		play.Save("Credits", "int", 60);
		play.Save("Work Stock Truck Fuel", "int", 40);
		// With 60 points and fuel at 40, the item one step right shows -20, a balance of 60
		// against an 80-point cost, and the fuel stays at 40.
		o = play.Run("click Service Button\nclick Service Right\nclick Service Action\nshow");
		Assert.Equal("-20", Shown(o[0], "Service Action Label"));
		Assert.Equal("40", play.Saved("Work Stock Truck Fuel"));
	}

	[Fact]
	public void TheGarageShowsTheShortfallAndTheInstalledItemCostsNothing()
	{
		string[] o = play.Run(Play.BuyFirstTruck + "click Garage Button\nclick Rims Tab\nclick Garage Right\nclick Garage Action\nshow", "click Garage Left\nclick Garage Left\nclick Garage Action\nshow\nclick Back Button");
		// 100 points against Rims 2 leave a 200 shortfall, putting Rims 2 at 300; Rims 1 comes
		// with the truck, so taking it again charges nothing and the balance stays 100.
		Assert.Equal("-200", Shown(o[0], "Garage Action Label"));
		Assert.Equal("Rims 1", Shown(o[1], "Garage Description"));
		Assert.Equal("Installed", Shown(o[1], "Garage Action Label"));
		Assert.Equal("1", play.Saved("Work Stock Truck Wheel Number"));
		Assert.Equal("100", play.Saved("Credits"));
	}

	[Fact]
	public void TheReviewIsAskedForOnceAtTheFifthFinishedPull()
	{
		// From 4 finished pulls, the first run's pull is the fifth and opens the store page; the
		// second run's pull is the sixth and opens nothing.
		play.Save("Finished Pulls", "int", 4);
		play.Save("Credits", "int", 1000);
		string pull = "click Pull Button\nclick Pull Action\nwait 5\nslide Gas Slider 1\nwait 12\nclick Race Close\nwait 1\n";
		string[] o = play.Run(Play.BuyFirstTruck + pull, pull);
		Assert.Contains("Open URL: YOUR_STORE_PAGE_URL", o[0]);
		Assert.DoesNotContain("Open URL", o[1]);
		Assert.Equal("6", play.Saved("Finished Pulls"));
	}
}
