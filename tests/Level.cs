/*
 * Checks the shooting round, energy, death, the checklist, clearing and the controls by scripted
 * runs read back through Play's helpers. Level covers shots, reloads, heals and saved progress.
 * Controls covers keys, touch, dialogs, ammo and contact damage. Numbers are checked to the
 * decimals the printout gives, so a change in speeds or timings shows up here.
 */
using Xunit;
using static Play;

public class Level
{
	/// <summary>
	/// This prefix sets LMN 2, loads Map2 and runs one frame before the script.
	/// </summary>
	const string Ahead = "pref LMN 2;load Map2;frames 1;";

	[Fact]
	public void ScopeShotHitsTargetUnderCrosshairAndQReloads()
	{
		// One shot takes the magazine from 5 to 4, marks Target1 Finish, and raises both the
		// Rotary count tgn00 and the TGNu00 label to 2.
		string o = Run("Op", Ahead + "press E;frames 1;show MainCamera;click 10 10;frames 1;show Player;frames 60;show Target1;show Rotary;show TGNu00");
		Assert.False(Active(o, "MainCamera"));
		Assert.Contains("play shot at (0.00, 1.00, -50.00)", o);
		Assert.Equal("4", Val(o, "Player", "bulletNum"));
		Assert.Equal("Finish", Val(o, "Target1", "tag"));
		Assert.Equal("2", Val(o, "Rotary", "tgn00"));
		Assert.Equal("2", Val(o, "TGNu00", "text"));
		// After a shot, Q refills the magazine to 5 and takes one from the reserve, leaving 29.
		o = Run("Op", Ahead + "press E;frames 1;click 10 10;frames 70;press Q;frames 1;show Player");
		Assert.Equal("5", Val(o, "Player", "bulletNum"));
		Assert.Equal("29", Val(o, "Player", "bulletNumber"));
		Assert.Contains("play reload", o);
		// Closing the quit dialog with NO must not fire the click, so no shot sounds and the
		// magazine stays at 5.
		o = Run("Op", Ahead + "press E;frames 1;press Escape;frames 1;click NO;frames 1;show Player");
		Assert.DoesNotContain("play shot", o);
		Assert.Equal("5", Val(o, "Player", "bulletNum"));
	}

	[Fact]
	public void HealRaisesEnergyByTwentyUpToHundred()
	{
		string o = Run("Op", Map2 + "move Player 250 1 -300;frames 260;show Player;move Player 100 1 -300;frames 1;show Player;move Player 120 1 -300;frames 1;show Player;frames 1;show SpH2");
		// Two heals of 20 give 74.1 and then 94.1. The third would reach 114.1, so it is capped at
		// 100.
		Assert.Contains(" energy=74.1 ", o);
		Assert.Contains(" energy=94.1 ", o);
		Assert.Equal(100, Num(o, "Player", "energy"));
		// SpH2 restarts its 300 count when taken, checked with no decimals.
		Assert.Equal(300, Num(o, "SpH2", "timeLeft"), 0);
	}

	[Fact]
	public void EnergySpentKillsThePlayerAndTheMapStartsAgain()
	{
		// Dropped from y 600, the Player must be dead by frame 560, and Map2 must be loaded twice.
		string o = Run("Op", Map2 + "move Player 0 600 -50;frames 560;show Player;frames 55");
		Assert.Equal("True", Val(o, "Player", "isDead"));
		Assert.Equal(2, Count(o, "load Map2"));
	}

	[Fact]
	public void ChecklistCountsHitsAndClearSavesProgress()
	{
		string m1 = "pref LMN 1;load Map1;frames 1;";
		string o = Run("Op", m1 + "show TGNu00;show TG11;show TGNu11;show TG01;show CP;press E;frames 1;click 10 10;frames 2;show Rotary");
		// On Map1 the checklist starts with TGNu00 at 3, shows TG01, hides TG11, TGNu11 and CP,
		// and the E press and click turn fight on.
		Assert.Equal("3", Val(o, "TGNu00", "text"));
		Assert.False(Active(o, "TG11") || Active(o, "TGNu11"));
		Assert.True(Active(o, "TG01"));
		Assert.False(Active(o, "CP"));
		Assert.Equal("True", Val(o, "Rotary", "fight"));
		// TG 0 is sent four times and each of TG 1 to 10 once, so every count on the Map1
		// checklist is hit.
		string all = "send Rotary TG 0;send Rotary TG 0;send Rotary TG 0;send Rotary TG 0;";
		for (int n = 1; n <= 10; n++) all += "send Rotary TG " + n + ";";
		// A full checklist must show TGCh00 and CP, print one clear, and lead to Map2 through
		// NEXT. On ChM, M1A is then shown and Ax2 is hidden.
		o = Run("Op", m1 + all + "frames 3;show TGCh00;show CP;move Player -200 1 -300;frames 1;click NEXT;frames 1;load ChM;frames 1;show M1A;show Ax2");
		Assert.True(Active(o, "TGCh00"));
		Assert.True(Active(o, "CP"));
		Assert.Equal(1, Count(o, "clear"));
		Assert.Contains("load Map2", o);
		Assert.True(Active(o, "M1A"));
		Assert.False(Active(o, "Ax2"));
	}

	[Fact]
	public void ClearNeverLowersMcmnNorRaisesItPast25()
	{
		string clear = "load Map2;frames 1;move Player -200 1 -300;frames 2;load ChM;frames 1;show Ax4;show Ax5";
		// With MCMN 3 stored, clearing at LMN 2 or 26 must still show Ax5, and clearing at LMN 4
		// must hide it.
		string o = Run("Op", "pref MCMN 3;pref LMN 2;" + clear);
		Assert.False(Active(o, "Ax4"));
		Assert.True(Active(o, "Ax5"));
		o = Run("Op", "pref MCMN 3;pref LMN 26;" + clear);
		Assert.True(Active(o, "Ax5"));
		o = Run("Op", "pref MCMN 3;pref LMN 4;" + clear);
		Assert.False(Active(o, "Ax5"));
	}
}

/// <summary>
/// Controls checks keys, touch, dialogs, ammo and contact damage on Map2.
/// </summary>
public class Controls
{
	[Fact]
	public void KeysMoveTurnJumpTiltAndZoom()
	{
		// W held for 50 frames moves the Player 4 units, from z -50 to -46.
		string o = Run("Op", Map2 + "hold W;frames 50;show Player");
		Assert.Equal(-46, Vec(o, "Player", "pos")[2], 2);
		o = Run("Op", Map2 + "hold D;frames 10;show Player");
		Assert.Equal(20, Vec(o, "Player", "rot")[1], 1);
		o = Run("Op", Map2 + "press Space;frames 5;show Player");
		Assert.True(Vec(o, "Player", "pos")[1] > 1.2f);
		// While T is held, W must not move the Player, and the camera tilts to 358.9 about x.
		o = Run("Op", Map2 + "hold T;frames 1;hold W;frames 10;show Player;show MainCamera");
		Assert.Equal(-50, Vec(o, "Player", "pos")[2], 2);
		Assert.Equal(358.9f, Vec(o, "MainCamera", "rot")[0], 1);
		o = Run("Op", Map2 + "press E;frames 1;hold R;frames 10;show Player");
		Assert.Equal(9, Num(o, "Player", "zoom"), 2);
	}

	[Fact]
	public void JumpOnlyFromTheGround()
	{
		// Holding Space while 30 units up must not jump, so the y velocity stays negative.
		string o = Run("Op", Map2 + "move Player 0 30 -50;frames 1;hold Space;frames 10;show Player");
		Assert.True(Vec(o, "Player", "velocity")[1] < 0);
	}

	[Fact]
	public void TouchControlsToggleTheScopeAndFire()
	{
		// The touch at (1108, 547) must toggle the scope and the one at (1108, 173) must fire,
		// taking the magazine to 4. With the quit dialog open, a touch at (484, 204) must close
		// it.
		string o = Run("Op", Map2 + "touch 0 1108 547 Began;frames 1;touch 0 1108 547 Ended;frames 1;touch 0 1108 173 Began;frames 1;show Player;show Bullet");
		Assert.Equal("True", Val(o, "Player", "isZoomed"));
		Assert.Equal("4", Val(o, "Player", "bulletNum"));
		Assert.False(Active(Run("Op", Map2 + "press Escape;frames 1;touch 0 484 204 Began;frames 1;show QuitDialog"), "QuitDialog"));
	}

	[Fact]
	public void QuitDialogAndClearScreenButtons()
	{
		// With the dialog open, W must not move the Player. After NO, ten frames of W carry it 0.8
		// units, to z -49.2.
		string o = Run("Op", Map2 + "press Escape;frames 1;show QuitDialog;hold W;frames 10;show Player;click NO;frames 1;show QuitDialog;frames 10;show Player");
		Assert.Contains("QuitDialog active=True", o);
		Assert.False(Active(o, "QuitDialog"));
		Assert.Contains("Player active=True tag=Player pos=(0.00, 1.00, -50.00)", o);
		Assert.Equal(-49.2f, Vec(o, "Player", "pos")[2], 2);
		Assert.EndsWith("load ChM\n", Run("Op", Map2 + "press Escape;frames 1;click YES;frames 1"));
		string clear = "move Player -200 1 -300;frames 2;";
		Assert.EndsWith("load Map2\n", Run("Op", Map2 + clear + "click RELOAD;frames 1"));
		Assert.EndsWith("load ChM\n", Run("Op", Map2 + clear + "click MEN;frames 1"));
	}

	[Fact]
	public void RotaryDownStopsThePlayerUntilRaised()
	{
		// After RotaryDown, the Rotary sits at y -1000 and W does nothing. After RotaryUp, W moves
		// the Player again while the Rotary shows y -998.3.
		string o = Run("Op", Map2 + "click RotaryDown;frames 60;hold W;frames 10;show Player;show Rotary");
		Assert.Equal(-50, Vec(o, "Player", "pos")[2], 2);
		Assert.Equal(-1000, Vec(o, "Rotary", "pos")[1]);
		o = Run("Op", Map2 + "click RotaryDown;frames 60;click RotaryUp;frames 60;hold W;frames 10;show Player;show Rotary");
		Assert.Equal(-49.2f, Vec(o, "Player", "pos")[2], 2);
		Assert.Equal(-998.3f, Vec(o, "Rotary", "pos")[1], 2);
	}

	[Fact]
	public void QReloadMovesOnlyWhatTheReserveHolds()
	{
		string c = Map2 + "press E;frames 1;";
		// Each pass fires once and reloads one round. Starting from the 30 that the first Level
		// run implies, the reserve is at 2 after 28 passes.
		for (int n = 0; n < 28; n++) c += "click 10 10;frames 60;press Q;frames 1;";
		string o = Run("Op", c + "show Player");
		Assert.Equal("5", Val(o, "Player", "bulletNum"));
		Assert.Equal("2", Val(o, "Player", "bulletNumber"));
		// Three more shots leave 2 rounds, and Q can move only the 2 held in reserve, which gives
		// 4 in the magazine and 0 in reserve.
		o = Run("Op", c + "click 10 10;frames 60;click 10 10;frames 60;click 10 10;frames 60;press Q;frames 1;show Player");
		Assert.Equal("4", Val(o, "Player", "bulletNum"));
		Assert.Equal("0", Val(o, "Player", "bulletNumber"));
	}

	[Fact]
	public void TouchingCreaturesHurtsButNotTypes13To15()
	{
		// Touching HK for 50 frames leaves 95.1 energy. The Bush, of the types the test name
		// exempts, leaves 100.
		string o = Run("Op", Map2 + "move HK 0 1 -49.5;frames 50;show Player");
		Assert.Equal(95.1f, Num(o, "Player", "energy"), 2);
		o = Run("Op", Map2 + "move Bush 0 1 -49.5;frames 50;show Player");
		Assert.Equal(100, Num(o, "Player", "energy"));
	}

	[Fact]
	public void AmmoPickupAddsTwentyToTheReserve()
	{
		// The reserve goes from 30 to 50 after the ammo pickup.
		string o = Run("Op", Map2 + "frames 251;move Player 160 1 -300;frames 1;show Player");
		Assert.Equal("50", Val(o, "Player", "bulletNumber"));
	}

	[Fact]
	public void OnLevelsOneAndThreeTheMonkeyCountsOneShotInFive()
	{
		string shot = "move Monkey 0 1 -30;press E;frames 1;click 10 10;frames 2;show Monkey;show Rotary";
		// Seed 1 fixes the roll that Monkey prints as randomX. A roll of 1 must leave tgn08 at 0,
		// and any other roll raises it to 1.
		string o = Run("Op", "seed 1;pref LMN 1;load Map1;move Target1 -500 1 -500;frames 1;" + shot);
		string roll = Val(o, "Monkey", "randomX");
		Assert.Equal(roll == "1" ? "0" : "1", Val(o, "Rotary", "tgn08"));
		// On Map2 the same shot must never count, so tgn08 stays at 0.
		o = Run("Op", Map2 + shot);
		Assert.Equal("0", Val(o, "Rotary", "tgn08"));
	}
}
