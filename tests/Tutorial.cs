/*
 * Plays the Ho scene through Play.Run scripts and checks the tutorial player's printed fields: the
 * ready prompt, firing and refilling, the quit dialog, the clear banners and the Rotary panel.
 * Seeds fix the random target index tc, so the expected number and link objects can be derived
 * from it.
 */
using Xunit;
using static Play;

public class Tutorial
{
	[Fact]
	public void ReadyShowsAChickThenTheScopeFiresAndRefills()
	{
		string o = Run("Ho", "seed 3;frames 3;show Player;show 1;show 2;show 3;show 4;show 5;show 6;show 7;show 8;show 9;show Link1;show Link2;show Link3;press E;frames 1;show MainCamera;click 10 10;frames 1;show TGNu00;show Player");
		int tc = (int)Num(o, "Player", "tc");
		// Only the number object equal to tc is active, and Link n is active for n = (tc + 2) / 3,
		// so tc 5 gives Link2 and tc 9 gives Link3.
		for (int n = 1; n <= 9; n++) Assert.Equal(n == tc, Active(o, "" + n));
		for (int n = 1; n <= 3; n++) Assert.Equal(n == (tc + 2) / 3, Active(o, "Link" + n));
		Assert.Equal("False", Val(o, "Player", "ready"));
		Assert.False(Active(o, "MainCamera"));
		Assert.Equal("1", Val(o, "TGNu00", "text"));
		// After E and one click, ready is False, MainCamera is hidden, the TGNu00 counter reads 1
		// and bulletNum reads 4.
		Assert.Equal("4", Val(o, "Player", "bulletNum"));
		o = Run("Ho", "frames 3;press E;frames 1;click 10 10;frames 26;show Player");
		// Twenty-six frames after a shot, bulletNum rises from 4 to 5, and bulletNumber reads 30.
		Assert.Equal("5", Val(o, "Player", "bulletNum"));
		Assert.Equal("30", Val(o, "Player", "bulletNumber"));
	}

	[Fact]
	public void ScopeWhileReadyOnlyForFourAndNine()
	{
		// E pressed before any frame has run leaves isZoomed False.
		Assert.Contains("isZoomed=False", Run("Ho", "press E;frames 1;show Player"));
		string o = Run("Ho", "seed 5;frames 5;show Player;show RotaryDown");
		Assert.Equal("4", Val(o, "Player", "tc"));
		Assert.False(Active(o, "RotaryDown"));
	}

	[Fact]
	public void QuitDialogResumesOrLeaves()
	{
		Assert.False(Active(Run("Ho", "frames 3;show QuitDialog"), "QuitDialog"));
		string o = Run("Ho", "frames 3;press Escape;frames 1;click NO;frames 1;show Player;show QuitDialog;press Escape;frames 3;show QuitDialog");
		Assert.Equal("False", Val(o, "Player", "isWate"));
		// Active reads only the last show block, so the hidden state after NO is checked as raw
		// text.
		Assert.Contains("\nQuitDialog active=False", o);
		Assert.True(Active(o, "QuitDialog"));
		string walk = ";frames 3;hold W;frames 10;show Player";
		o = Run("Ho", "frames 3;press Escape;frames 1;click RELOAD;frames 6" + walk);
		// Two Ho loads here: the first run plus the reload.
		Assert.Equal(2, Count(o, "load Ho"));
		// Ten frames of walking end at z -49.2 both after RELOAD and after the YES, Main, RIG
		// path.
		Assert.Equal(-49.2f, Vec(o, "Player", "pos")[2], 2);
		o = Run("Ho", "frames 3;press Escape;frames 1;click YES;frames 1;click RIG;frames 1" + walk);
		Assert.Contains("load Main", o);
		Assert.Equal(2, Count(o, "load Ho"));
		Assert.Equal(-49.2f, Vec(o, "Player", "pos")[2], 2);
		Assert.EndsWith("load ChM\n", Run("Ho", "frames 3;press Escape;frames 1;click MEN;frames 1"));
	}

	[Fact]
	public void ClearPlaysTheBanners()
	{
		string o = Run("Ho", "frames 3;move Player -200 1 -300;frames 2;show Clear1;show Player;show CLEAR;show RotaryDown");
		Assert.Equal("True", Val(o, "Player", "cle"));
		Assert.Equal(4, Vec(o, "Clear1", "scale")[0]);
		Assert.Contains("no object CLEAR", o);
		Assert.False(Active(o, "RotaryDown"));
	}

	[Fact]
	public void RotaryDownLowersThePanelAndRaisesAgain()
	{
		string o = Run("Ho", "frames 3;click RotaryDown;frames 60;show Rotary;show Player;show RotaryDown");
		// Sixty frames after RotaryDown the panel sits at y -1000 with tar True; after RotaryUp
		// and another sixty frames it reads -998.3 with tar False.
		Assert.Equal(-1000, Vec(o, "Rotary", "pos")[1]);
		Assert.False(Active(o, "RotaryDown"));
		Assert.Equal("True", Val(o, "Player", "tar"));
		o = Run("Ho", "frames 3;click RotaryDown;frames 60;click RotaryUp;frames 60;show Rotary;show Player");
		Assert.Equal(-998.3f, Vec(o, "Rotary", "pos")[1], 2);
		Assert.Equal("False", Val(o, "Player", "tar"));
	}
}
