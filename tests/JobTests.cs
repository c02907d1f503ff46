/*
 * Plays each job of the game from a new Play, so saved values start empty for every test yet carry
 * across the Run calls inside one test. Each Run starts a fresh game process; its strings become
 * steps whose outputs come back one per array slot. Shown picks what a step's last "show" printed
 * for a name, null when that object was not shown. Save appends preferences before a start, and
 * Saved reads the last value written for a key once a run has ended.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using static Play;

// One test a job of DESIGN.md, each played through the example's scenes as a player would.
public class JobTests
{
	readonly Play play = new Play();


	[Fact]
	public void Job01_MenusOpenFromTheMainMenuAndBackLeavesAShopSubmenuFirst()
	{
		// In the fourth step Back from the Trucks category still leaves the shop open, with 500
		// points and an empty item name; only the fifth step's Back reaches the main menu.
		string[] o = play.Run("show", "click Garage Button\nshow", "click Back Button\nclick Service Button\nshow",
			"click Back Button\nclick Shop Button\nclick Trucks\nwait 0.5\nclick Back Button\nwait 0.5\nshow", "click Back Button\nshow");
		Assert.Equal("Shop", Shown(o[0], "Shop Button Label"));
		Assert.Null(Shown(o[0], "Back Button Label"));
		// A fresh folder starts with 500 points, above the 50 that brings up the top-up dialog, so
		// no points message is shown.
		Assert.Null(Shown(o[0], "Points Message"));
		Assert.Equal("No truck", Shown(o[1], "Garage Description"));
		Assert.Null(Shown(o[1], "Shop Button Label"));
		Assert.Equal("Diesel", Shown(o[2], "Service Item Name"));
		Assert.Equal("500", Shown(o[3], "Credits"));
		Assert.Equal("", Shown(o[3], "Item Name"));
		Assert.Null(Shown(o[3], "Shop Button Label"));
		Assert.Equal("Shop", Shown(o[4], "Shop Button Label"));
		Assert.Null(Shown(o[4], "Credits"));
	}

	[Fact]
	public void Job02_BelowFiftyPointsTheDialogTopsThemUpAndClosingItBringsTheMenuBack()
	{
		// 12 is below 50, so the dialog raises the balance to exactly 50 and saves it, as the last
		// assertion reads back.
		play.Save("Credits", "int", 12);
		string[] o = play.Run("show", "click Points Close\nshow", "click Garage Button\nshow");
		Assert.Equal("Your points have been topped up to 50.", Shown(o[0], "Points Message"));
		Assert.Null(Shown(o[0], "Shop Button Label"));
		Assert.Null(Shown(o[1], "Points Message"));
		Assert.Equal("Shop", Shown(o[1], "Shop Button Label"));
		Assert.Null(Shown(o[1], "Back Button Label"));
		Assert.Equal("Back", Shown(o[2], "Back Button Label"));
		Assert.Equal("50", play.Saved("Credits"));
	}

	[Fact]
	public void Job03_ACategoryListsItsSubcategoriesAndTheItemsFollowTheCarousel()
	{
		string[] o = play.Run("click Shop Button\nclick Trucks\nwait 0.5\nshow", "click Shop Right\nshow", "click Submenu Button 4\nshow", "click Engine\nwait 0.5\nclick Submenu Button 1\nshow");
		// Submenu buttons are numbered from 0, and each carries its subcategory's label.
		Assert.Contains("Submenu Button 0 [Button]\nLabel: Work Stock\n", o[0]);
		Assert.Contains("Submenu Button 4 [Button]\nLabel: RWD\n", o[0]);
		Assert.Equal("Work Stock Truck", Shown(o[0], "Item Name"));
		Assert.Equal("Cost: 400 Pts", Shown(o[0], "Item Cost"));
		Assert.Equal("Buy", Shown(o[0], "Shop Action Label"));
		Assert.Equal("GraphUp", Shown(o[0], "High HP Gain"));
		Assert.Null(Shown(o[0], "High HP Loss"));
		Assert.Equal("Farm Hauler", Shown(o[1], "Item Name"));
		// With 500 points against the Farm Hauler's 900 (as Job04's balance works out), the button
		// shows the shortfall, 500 - 900 = -400, in place of Buy.
		Assert.Equal("-400", Shown(o[1], "Shop Action Label"));
		Assert.Equal("RWD Dragster", Shown(o[2], "Item Name"));
		Assert.Equal("Tuner Chip", Shown(o[3], "Item Name"));
		// With no truck owned, a part offers Select Truck in place of Buy.
		Assert.Equal("Select Truck", Shown(o[3], "Shop Action Label"));
	}

	[Fact]
	public void Job04_TrucksAndPartsBoughtWithPointsAreSavedAndBackAfterARestart()
	{
		play.Save("Credits", "int", 2000);
		// Points go 2000 - 400 for the Work Stock Truck = 1600, - 200 for the injectors = 1400,
		// then - 900 for the Farm Hauler = 500, the figure the second Run reads back.
		string[] o = play.Run("click Shop Button\nclick Trucks\nwait 0.5\nclick Shop Action\nshow",
			"click Back Button\nwait 0.5\nclick Engine\nwait 0.5\nclick Shop Action\nshow", "click Shop Action\nshow",
			"click Back Button\nwait 0.5\nclick Trucks\nwait 0.5\nclick Shop Right\nclick Shop Action\nclick Shop Left\nshow", "click Shop Action\nshow");
		Assert.Equal("Selected", Shown(o[0], "Shop Action Label"));
		Assert.Equal("Work Stock Truck", Shown(o[0], "Current Truck"));
		Assert.Equal("1600", Shown(o[0], "Credits"));
		Assert.Equal("Stage 1 Injectors", Shown(o[1], "Item Name"));
		// The first press buys the part, and the label turns to Install; only the second press
		// installs it.
		Assert.Equal("Install", Shown(o[1], "Shop Action Label"));
		Assert.Equal("1400", Shown(o[1], "Credits"));
		Assert.Equal("Installed", Shown(o[2], "Shop Action Label"));
		// Buying the Farm Hauler makes it current, so going Left to the Work Stock Truck, owned
		// but not current, offers Select.
		Assert.Equal("Farm Hauler", Shown(o[3], "Current Truck"));
		Assert.Equal("Select", Shown(o[3], "Shop Action Label"));
		Assert.Equal("GraphDown", Shown(o[3], "High HP Loss"));
		Assert.Equal("Work Stock Truck", Shown(o[4], "Current Truck"));

		// This Run starts a new game in the same folder, so the installed part, the current truck
		// and the balance can only come back from playerprefs.txt.
		string[] again = play.Run("click Shop Button\nclick Engine\nwait 0.5\nshow", "click Back Button\nwait 0.5\nclick Trucks\nwait 0.5\nclick Shop Right\nshow");
		Assert.Equal("Installed", Shown(again[0], "Shop Action Label"));
		Assert.Equal("Work Stock Truck", Shown(again[0], "Current Truck"));
		Assert.Equal("500", Shown(again[0], "Credits"));
		Assert.Equal("Select", Shown(again[1], "Shop Action Label"));
	}

	[Fact]
	public void Job05_TheStoreRefusesAnInAppItemAndRestoreGivesNothing()
	{
		// BuyFirstTruck spends 400 of the 500 starting points, leaving the 100 that neither the
		// refused purchase nor the empty restore may change.
		string[] o = play.Run(Play.BuyFirstTruck + "click Shop Button\nclick Turbo\nwait 0.5\nclick Submenu Button 2\nclick Shop Right\nshow",
			"click Shop Action\nshow", "click IAP Close\nshow", "click Back Button\nwait 0.5\nclick Back Button\nclick Options Button\nclick Restore Purchases\nshow");
		Assert.Equal("Compound Turbo Kit", Shown(o[0], "Item Name"));
		Assert.Equal("Cost: $0.99", Shown(o[0], "Item Cost"));
		Assert.Equal("The purchase was not completed.", Shown(o[1], "IAP Message"));
		// The refusal dialog hides the item until IAP Close is pressed.
		Assert.Null(Shown(o[1], "Item Name"));
		Assert.Null(Shown(o[2], "IAP Message"));
		Assert.Equal("Buy", Shown(o[2], "Shop Action Label"));
		Assert.Contains("Store: no purchases to restore", o[3]);
		Assert.Equal("100", play.Saved("Credits"));
	}

	[Fact]
	public void Job06_TheFreeItemPaysTwentyPointsOnceTheVideoFinishes()
	{
		// The rewarded video's 20 points take the 100 left after BuyFirstTruck to 120.
		string[] o = play.Run(Play.BuyFirstTruck + "click Shop Button\nclick Points\nwait 0.5\nclick Shop Right\nshow", "click Shop Action\nshow");
		Assert.Equal("FREE", Shown(o[0], "Item Cost"));
		Assert.Equal("Cash In", Shown(o[0], "Shop Action Label"));
		Assert.Contains("Video shown: rewardedVideo", o[1]);
		Assert.Equal("120", Shown(o[1], "Credits"));
	}

	[Fact]
	public void Job07_TheGarageSetsTheHeightAndSellsRimsAndStacks()
	{
		play.Save("Credits", "int", 1000);
		// From 1000, buying the truck leaves 600, and Rims 2 and Stack 3 together use all of it,
		// so the balance ends at 0.
		string[] o = play.Run(Play.BuyFirstTruck + "click Garage Button\nslide Height Slider 0.3\nclick Rims Tab\nclick Garage Right\nshow",
			"click Garage Action\nshow", "click Stacks Tab\nclick Garage Right\nclick Garage Right\nclick Garage Action\nshow", "click Back Button\nclick Garage Button\nclick Back Button");
		Assert.Equal("Rims 2", Shown(o[0], "Garage Description"));
		Assert.Equal("Buy", Shown(o[0], "Garage Action Label"));
		Assert.Equal("Installed", Shown(o[1], "Garage Action Label"));
		Assert.Equal("Stack 3", Shown(o[2], "Garage Description"));
		Assert.Equal("Installed", Shown(o[2], "Garage Action Label"));
		Assert.Equal("2", play.Saved("Work Stock Truck Wheel Number"));
		Assert.Equal("3", play.Saved("Work Stock Truck Muffler Number"));
		Assert.Equal("0", play.Saved("Credits"));
		// Opening the garage again, in this run or the next, keeps the height.
		Assert.Equal("0.6", play.Saved("Work Stock Truck Height"));
		play.Run("click Garage Button\nclick Back Button");
		Assert.Equal("0.6", play.Saved("Work Stock Truck Height"));
	}

	[Fact]
	public void Job08_FluidsAreBoughtOrFilledFreeAndTheLightsFollowTheLevels()
	{
		play.Run(Play.BuyFirstTruck);
		play.Save("Work Stock Truck Fuel", "int", 50);
		play.Save("Work Stock Truck Engine Oil", "int", 5);
		play.Save("Work Stock Truck Gear Oil", "int", 40);
		// Fuel at 50, engine oil at 5 and gear oil at 40 give a red engine oil light and a yellow
		// gear oil light; buying fuel for 30 points fills it to 100 and takes the 100 points to
		// 70.
		string[] o = play.Run("click Service Button\nshow", "click Service Action\nshow", "click Engine Oil Tab\nclick Service Right\nclick Service Right\nshow", "click Service Action\nshow");
		Assert.Equal("Cost: 30 Pts", Shown(o[0], "Service Item Cost"));
		Assert.Equal("Buy", Shown(o[0], "Service Action Label"));
		Assert.Equal("RedLight", Shown(o[0], "Engine Oil Light"));
		Assert.Equal("YellowLight", Shown(o[0], "Gear Oil Light"));
		Assert.Equal("Full", Shown(o[1], "Service Action Label"));
		Assert.Equal("Free Engine Oil", Shown(o[2], "Service Item Name"));
		Assert.Equal("Fill Up", Shown(o[2], "Service Action Label"));
		// The free fill is paid for by a rewarded video, so the balance stays at 70 while the
		// engine oil light turns green.
		Assert.Contains("Video shown: rewardedVideo", o[3]);
		Assert.Equal("Full", Shown(o[3], "Service Action Label"));
		Assert.Equal("GreenLight", Shown(o[3], "Engine Oil Light"));
		Assert.Equal("100", play.Saved("Work Stock Truck Fuel"));
		Assert.Equal("70", play.Saved("Credits"));
	}

	[Fact]
	public void Job09_EnteringAnEventChargesTheEntryUsesTheFluidsAndLoadsThePull()
	{
		// Completion is saved by tab and event number, Quick Pull being 0 0 as Job11 saves it, so
		// 1 0 puts the trophy on the Work Stock tab's event only.
		play.Save("Pull 1 0 Completed", "string", "True");
		string[] o = play.Run(Play.BuyFirstTruck + "click Pull Button\nshow", "click Work Stock Tab\nshow", "click Quick Pull Tab\nclick Pull Action\nclick Pull Action\nwait 1\nshow");
		Assert.Equal("Quick Pull", Shown(o[0], "Race Name"));
		Assert.Equal("50 Pts", Shown(o[0], "Race Entry"));
		Assert.Equal("Enter", Shown(o[0], "Pull Action Label"));
		Assert.Null(Shown(o[0], "Trophy"));
		Assert.Equal("Trophy", Shown(o[1], "Trophy"));
		Assert.Equal("000", Shown(o[2], "Distance"));
		Assert.Contains("Background [RPMgauge02]", o[2]);
		// Entry takes 50 of the 100 points left after BuyFirstTruck, and the fluids, full at 100
		// after the purchase, drop by 6, 3 and 4.
		Assert.Equal("50", play.Saved("Credits"));
		Assert.Equal("94", play.Saved("Work Stock Truck Fuel"));
		Assert.Equal("97", play.Saved("Work Stock Truck Engine Oil"));
		Assert.Equal("96", play.Saved("Work Stock Truck Gear Oil"));
	}

	[Fact]
	public void Job10_TheCountdownRunsThenTheGasDrivesTheTruckAndTheBrakeHoldsIt()
	{
		// The countdown shows 3 at 1.8 seconds, then 2 and 1 a second apart; by 5.3 seconds the
		// pull has begun, and holding the brake with full gas keeps the distance at 000.
		string[] o = play.Run(Play.BuyFirstTruck + "click Pull Button\nclick Pull Action\nwait 1.8\nshow", "wait 1\nshow", "wait 1\nshow",
			"wait 1.5\npress Brake Pedal\npress Gas Thumb\nslide Gas Slider 1\nwait 1\nshow", "release Brake Pedal\nclick Camera Button\nwait 1\nshow", "release Gas Thumb\nwait 1");
		Assert.Equal("3", Shown(o[0], "Countdown Label"));
		Assert.Equal("2", Shown(o[1], "Countdown Label"));
		Assert.Equal("1", Shown(o[2], "Countdown Label"));
		Assert.Equal("000", Shown(o[3], "Distance"));
		// Once the brake is released, a second of full gas covers more than 20.
		Assert.True(int.Parse(Shown(o[4], "Distance")) > 20);
		Assert.DoesNotContain("Banner shown", o[4]);
		// The banner appears only in the step where the gas is released.
		Assert.Contains("Banner shown", o[5]);
		// The camera button's choice is saved, here as angle 1.
		Assert.Equal("1", play.Saved("Camera Angle"));
	}

	[Fact]
	public void Job11_AReachedTargetPaysInFullEarnsTheTrophyAndPostsTheQuickPullScore()
	{
		// EnterQuickPull leaves 50 points; full gas for 14 seconds reaches at least 180, and the
		// 150-point reward brings the balance to 200.
		string[] o = play.Run(Play.EnterQuickPull + "press Gas Thumb\nslide Gas Slider 1\nwait 5", "wait 9\nshow", "click Race Close\nwait 1\nshow");
		Assert.Contains("Banner shown", o[0]);
		Assert.StartsWith("Time : ", Shown(o[1], "Time Label"));
		// Substring(11) drops the label's first 11 characters, leaving the distance number to
		// parse.
		Assert.True(float.Parse(Shown(o[1], "Distance Label").Substring(11)) >= 180);
		Assert.Equal("Reward : 150 Pts", Shown(o[1], "Reward Label"));
		Assert.Equal("Target reached!", Shown(o[1], "Win Label"));
		Assert.Matches("Leaderboard work_stock: [0-9]+", o[1]);
		Assert.Contains("Banner hidden", o[2]);
		Assert.Equal("Shop", Shown(o[2], "Shop Button Label"));
		Assert.Equal("200", play.Saved("Credits"));
		// Reaching the target saves the quick pull's completion and counts one finished pull.
		Assert.Equal("True", play.Saved("Pull 0 0 Completed"));
		Assert.Equal("1", play.Saved("Finished Pulls"));
	}

	[Fact]
	public void Job12_TheOptionTogglesFlipShowTheirTickAndAreSaved()
	{
		string[] o = play.Run("click Options Button\nshow", "click Music Toggle\nclick Sound FX Toggle\nshow", "click Options Close\nshow");
		Assert.Equal("Checked", Shown(o[0], "Music Tick"));
		Assert.Null(Shown(o[0], "Shop Button Label"));
		Assert.Equal("Unchecked", Shown(o[1], "Music Tick"));
		Assert.Equal("Unchecked", Shown(o[1], "Sound FX Tick"));
		Assert.Equal("Shop", Shown(o[2], "Shop Button Label"));
		Assert.Null(Shown(o[2], "Back Button Label"));
		// A new start reads both toggles back as unchecked from the saved values.
		string[] again = play.Run("click Options Button\nshow");
		Assert.Equal("Unchecked", Shown(again[0], "Music Tick"));
		Assert.Equal("Unchecked", Shown(again[0], "Sound FX Tick"));
	}

	[Fact]
	public void Job13_TheAchievementsButtonOpensTheAchievementsView()
	{
		Assert.Contains("Achievements shown", play.Run("click Achievements Button")[0]);
	}

	[Fact]
	public void Job14_TheExitButtonReturnsToTheMenuThroughTheFade()
	{
		// Right after Exit the pull scene is still shown during the fade; a second later the menu
		// is back and the distance is gone.
		string[] o = play.Run(Play.EnterQuickPull + "click Exit Button\nshow", "wait 1\nshow");
		Assert.Equal("000", Shown(o[0], "Distance"));
		Assert.Equal("Shop", Shown(o[1], "Shop Button Label"));
		Assert.Null(Shown(o[1], "Distance"));
	}

	[Fact]
	public void Job15_AnAnalyticsReplyOfNoQuitsTheGameAndAnotherLetsPlayGoOn()
	{
		// A reply of NO logs an analytics error and leaves no main menu, while YES logs OK and the
		// menu appears.
		Assert.Contains("Analytics Error", Answer("NO", out string[] o));
		Assert.Null(Shown(o[0], "Shop Button Label"));
		Assert.Contains("Analytics OK", Answer("YES", out o));
		Assert.Equal("Shop", Shown(o[0], "Shop Button Label"));
	}

	// Plays with the analytics server answered from a listener on this machine.
	string Answer(string reply, out string[] output)
	{
		// Port 0 lets the system pick a free port, read back from LocalEndpoint to build the proxy
		// address.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task server = Task.Run(() => {
			// Only one connection is served: the request is read without being parsed, and a fixed
			// 200 reply carries the answer as its body.
			using (TcpClient client = listener.AcceptTcpClient())
			{
				NetworkStream stream = client.GetStream();
				// Reading at least one byte waits for the request to arrive before replying; with
				// false, a stream closed early returns instead of throwing.
				stream.ReadAtLeast(new byte[4096], 1, false);
				// Content-Length uses the string length, which equals the byte count because ASCII
				// gives one byte per character.
				byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n" + reply);
				stream.Write(response, 0, response.Length);
			}
		});
		// With http_proxy pointing at the listener, the game's analytics request arrives here
		// whatever its URL.
		output = play.RunWithProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port, "wait 1\nshow");
		// Waiting at most five seconds keeps the test from hanging if the game never connects;
		// stopping the listener frees the port.
		server.Wait(5000);
		listener.Stop();
		return output[0];
	}
}
