/*
 * Drives the menu scenes through Play.Run command scripts and checks the printed output: scene
 * loads, quit, banner lines, and active flags or rotations read from the last show block of each
 * object. Preferences saved with pref before the first frame decide which maps, spaces and coins
 * the map choice and collection screens reveal.
 */
using Xunit;
using static Play;

public class Menus
{
	[Fact]
	public void OpeningScreenLoadsMainAfterOneSecond()
	{
		// The Main load must be absent after 49 frames and present after 52, which pins its timing
		// to that window.
		string o = Run("Op", "frames 49");
		Assert.DoesNotContain("load Main", o);
		o = Run("Op", "frames 52");
		Assert.Contains("load Main", o);
	}

	[Fact]
	public void MainMenuEscapeTogglesQuitPanelAndButtonsLoadOrQuit()
	{
		string o = Run("Main", "frames 1;press Escape;frames 1;show BM;show BQ");
		Assert.False(Active(o, "BM"));
		Assert.True(Active(o, "BQ"));
		// A second Escape closes the quit panel and brings the main buttons back.
		o = Run("Main", "frames 1;press Escape;frames 1;press Escape;frames 1;show BM;show BQ");
		Assert.True(Active(o, "BM"));
		Assert.False(Active(o, "BQ"));
		Assert.EndsWith("load ChM\n", Run("Main", "frames 1;click LEF;frames 1"));
		// A touch that begins at 453,360 has the same effect as a click on LEF.
		Assert.EndsWith("load ChM\n", Run("Main", "frames 1;touch 0 453 360 Began;frames 1"));
		// Even with LMN saved as 4, RIG loads Ho, and picking MAP01 from ChM then loads Map1.
		o = Run("Main", "pref LMN 4;frames 1;click RIG;frames 1;load ChM;click MAP01;frames 1");
		Assert.Contains("load Ho", o);
		Assert.Contains("load Map1", o);
		Assert.EndsWith("quit\n", Run("Main", "frames 1;press Escape;frames 1;click FIRE;frames 1;frames 5"));
	}

	[Fact]
	public void BannerAdIsRequestedOnceAtTheBottom()
	{
		string o = Run("Main", "frames 3");
		// Count matches whole trimmed lines, so over three frames there is exactly one request and
		// one load report.
		Assert.Equal(1, Count(o, "banner YOUR_AD_UNIT_ID 320x50 Bottom"));
		Assert.Equal(1, Count(o, "banner request loaded for YOUR_AD_UNIT_ID: no ad served"));
	}

	[Fact]
	public void MapChoiceShowsProgressAndOpensMapsUpToMax()
	{
		// MCMN 2 with Map1, Map2, Space3 and Coin1 saved is the state behind every run in this
		// test.
		string s = "pref MCMN 2;pref Map1 1;pref Map2 1;pref Space3 1;pref Coin1 1;frames 1;";
		string o = Run("ChM", s + "show Ax3;show Ax4;show M2A;show M3A;show M3B;show Sphere001;show Tube001;show Space1;show M1C;show Coin1;show Coin2");
		Assert.False(Active(o, "Ax3"));
		Assert.True(Active(o, "Ax4"));
		Assert.True(Active(o, "M2A"));
		Assert.False(Active(o, "M3A"));
		Assert.True(Active(o, "M3B") && Active(o, "Sphere001") && Active(o, "Tube001"));
		Assert.False(Active(o, "Space1"));
		Assert.True(Active(o, "M1C") && Active(o, "Coin1"));
		Assert.False(Active(o, "Coin2"));
		// Removing the scene's own load ChM turns any other load text into a failure, so MAP04
		// must stay locked under MCMN 2.
		Assert.DoesNotContain("load", Run("ChM", s + "click MAP04;frames 2").Replace("load ChM", ""));
		o = Run("ChM", s + "click MAP03;frames 1;load Loader;frames 1");
		Assert.EndsWith("load Map3\n", o);
	}

	[Fact]
	public void MapCarouselTurnsAndHidesArrowAtEitherEnd()
	{
		string o = Run("ChM", "frames 1;click Lef;frames 1;show Carousel;show Lef;show Rig");
		// One Lef step turns the carousel to 288 degrees on y, checked to one decimal place, and
		// hides Lef; a second Lef below leaves it at 288, so turning stops at that end.
		Assert.Equal(288, Vec(o, "Carousel", "rot")[1], 1);
		Assert.False(Active(o, "Lef"));
		o = Run("ChM", "frames 1;click Rig;frames 1;show Carousel;show Lef;show Rig");
		Assert.Equal(72, Vec(o, "Carousel", "rot")[1], 1);
		Assert.True(Active(o, "Lef"));
		Assert.False(Active(o, "Rig"));
		o = Run("ChM", "frames 1;click Lef;frames 1;click Lef;frames 1;show Carousel");
		Assert.Equal(288, Vec(o, "Carousel", "rot")[1], 1);
		Assert.EndsWith("load Main\n", Run("ChM", "frames 1;press Escape;frames 1"));
	}

	[Fact]
	public void CollectionShowsSavedSpacesAndSwitchesPanels()
	{
		string o = Run("Collection", "pref Space3 1;pref Space25 1;frames 50;show Sphere001;show Tube001;show Space25;show Space1;show CoCo;show CoSt");
		Assert.True(Active(o, "Sphere001") && Active(o, "Tube001") && Active(o, "Space25"));
		Assert.False(Active(o, "Space1"));
		Assert.False(Active(o, "CoCo"));
		Assert.Equal(10, Vec(o, "CoSt", "rot")[1], 1);
		o = Run("Collection", "frames 1;click BUC;frames 1;show CoCo;show CoSt");
		Assert.True(Active(o, "CoCo"));
		Assert.False(Active(o, "CoSt"));
		// Going from the CoCo panel through BUB and then BUS brings CoSt back with CoCo hidden.
		o = Run("Collection", "frames 1;click BUC;frames 1;click BUB;frames 1;show CoCo;click BUS;frames 1;show CoSt;show CoCo");
		Assert.True(Active(o, "CoSt"));
		Assert.False(Active(o, "CoCo"));
	}

	[Fact]
	public void LevelLoaderLoadsTheSavedMap()
	{
		// Loader takes the map number from the saved LMN, here 4.
		Assert.EndsWith("load Map4\n", Run("Loader", "pref LMN 4;frames 1"));
	}
}
