/*
 * Drives the gun-selection scene with clicks and waits. It checks the scene's texts, the saved
 * money and purchase flags, and which pages are active. Each test starts from a fresh Selection
 * run made by the constructor.
 */
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep their state in statics, as Unity does, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SelectionTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so this runs before each one.
	/// </summary>
	public SelectionTests()
	{
		Program.Start("Selection", 0);
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<GUIText>().text;
	}

	[Fact]
	public void OpenShowsTheFirstGunAndTheSavedMoney()
	{
		PlayerPrefs.SetInt("TotalAmount", 7000);
		PlayerPrefs.SetInt("NoOfGold", 3);
		// Load rather than Start, which would delete the values just saved.
		Program.Load("Selection");
		Assert.Equal("AI L96", Text("GunName"));
		Assert.Equal("7000", Text("MoneyText"));
		Assert.Equal("3", Text("GoldText"));
		Assert.True(GameObject.Find("Gun1") && GameObject.Find("FadePageSytle2(Clone)") && GameObject.Find("MenuBg(Clone)"));
		Assert.Equal(214, GameObject.Find("Next").GetComponent<GUITexture>().pixelInset.width);
	}

	[Fact]
	public void BrowseStopsAtTheEndsAndMarksOwnedGuns()
	{
		PlayerPrefs.SetString("isGunPurchase5", "true");
		// Five Next clicks go from the first gun to the last, Gun5, and the saved purchase flag
		// shows it as Equipped; five Previous clicks come back.
		Program.Run("click Next", "click Next", "click Next", "click Next", "click Next");
		Assert.Equal("M-200", Text("GunName"));
		Assert.True(GameObject.Find("Equipped") && !GameObject.Find("Purchase") && GameObject.Find("Gun5"));
		Program.Run("click Previous", "click Previous", "click Previous", "click Previous", "click Previous");
		Assert.Equal("AI L96", Text("GunName"));
		Assert.Equal("purchase1", GameObject.Find("Purchase").GetComponent<GUITexture>().texture.name);
		Assert.False(GameObject.Find("Equipped") || GameObject.Find("Gun5"));
	}

	[Fact]
	public void BuyWithEnoughMoneyDeductsThePriceOnce()
	{
		PlayerPrefs.SetInt("TotalAmount", 30000);
		// From 30000 the first buy leaves 5000, so the gun costs 25000, and the second click takes
		// nothing more.
		Program.Run("click Next", "click Purchase", "click Purchase");
		Assert.Equal(5000, PlayerPrefs.GetInt("TotalAmount"));
		Assert.Equal("true", PlayerPrefs.GetString("isGunPurchase2"));
		Assert.Equal("5000", Text("MoneyText"));
		Assert.True(GameObject.Find("Equipped"));
	}

	[Fact]
	public void BuyWithoutEnoughMoneyOpensTheStoreAfterTheFade()
	{
		PlayerPrefs.SetInt("TotalAmount", 24999);
		// 24999 is one short: the fade page shows at 2.4 seconds, and the store has replaced the
		// menu by 2.6, with nothing charged.
		Program.Run("click Next", "click Purchase", "wait 2.4");
		Assert.True(GameObject.Find("Menu") && GameObject.Find("FadePage(Clone)"));
		Program.Run("wait 0.2");
		Assert.True(!GameObject.Find("Menu") && GameObject.Find("StorePage"));
		Assert.Equal(24999, PlayerPrefs.GetInt("TotalAmount"));
		Assert.Equal("", PlayerPrefs.GetString("isGunPurchase2"));
	}

	[Fact]
	public void PlusOpensTheStoreAndCloseBringsTheMenuBack()
	{
		Program.Run("click Plus", "wait 2.6");
		Assert.True(!GameObject.Find("Menu") && GameObject.Find("StorePage"));
		Program.Run("click Close", "wait 2.6");
		Assert.True(GameObject.Find("Menu") && !GameObject.Find("StorePage"));
	}

	[Fact]
	public void BackSavesWhereItCameFromAndLoadsTheMenu()
	{
		Program.Run("click Back");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("Selection", PlayerPrefs.GetString("ComeTo"));
	}

	[Fact]
	public void ButtonsDoNothingWhileAnotherPageShows()
	{
		MoreGameAction.ismoreGameShowing = true;
		Program.Run("click Next");
		MoreGameAction.ismoreGameShowing = false;
		// An active object named MoreGameP blocks the click just as the flag did.
		new GameObject("MoreGameP");
		Program.Run("click Next");
		Assert.Equal("AI L96", Text("GunName"));
	}
}
