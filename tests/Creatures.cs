/*
 * Checks creature behaviour by running semicolon-separated scripts through Run and reading back
 * the printed state with Val, Vec, Num, Count and Active. The behaviours covered are closing in,
 * holding still, falling and removal after a hit, burning, fight mode, shooting, flying, throwing
 * and dodging. Expected strings must match the printed format exactly, with two decimals. Each Run
 * gets its whole script, so a test repeats its setup instead of carrying on from an earlier run.
 */
using Xunit;
using static Play;

public class Creatures
{
	[Fact]
	public void GroundCreatureInSightClosesInAndHoldsStillWhileNotPlaying()
	{
		// HU is put 10 units short of (0, 1, -50). The test requires that point as its target and
		// a z below -45 after 400 frames.
		string o = Run("Op", Map2 + "move HU 0 1 -40;frames 400;show HU");
		Assert.Equal("(0.00, 1.00, -50.00)", Val(o, "HU", "target"));
		Assert.True(Vec(o, "HU", "pos")[2] < -45);
		// Chaser must stop one unit short, at z -49, and face 180 degrees about y.
		o = Run("Op", Map2 + "move Chaser 0 1 -40;frames 600;show Chaser");
		Assert.Equal("(0.00, 1.00, -49.00) rot=(0.00, 180.00, 0.00)", Val(o, "Chaser", "pos") + " rot=" + Val(o, "Chaser", "rot"));
		// With Escape pressed a frame before the move, HU must stay exactly where it was put after
		// 400 frames.
		o = Run("Op", Map2 + "press Escape;frames 1;move HU 0 1 -40;frames 400;show HU");
		Assert.Equal("(0.00, 1.00, -40.00)", Val(o, "HU", "pos"));
		o = Run("Op", Map2 + "frames 300;show Target2");
		// The test only requires that Target2 has left its start pose, so pos and rot are joined
		// into one string and compared with NotEqual.
		Assert.NotEqual("(-300.00, 1.00, 300.00) rot=(0.00, 0.00, 0.00)", Val(o, "Target2", "pos") + " rot=" + Val(o, "Target2", "rot"));
	}

	[Fact]
	public void HitCreaturesFallAfterDistanceOver800AndGoFiveSecondsAfterTheHit()
	{
		// Every creature gets the same Destroy 400 message. The frame counts that follow bracket
		// each change from both sides: 24 against 26 for the fall, and 248 against 253 for
		// removal.
		string hit = "send Target2 Destroy 400;send Target90 Destroy 400;send Target180 Destroy 400;send Frog Destroy 400;send Chaser Destroy 400;";
		string show = "show Target2;show Target90;show Target180;show Frog;show Chaser;";
		string o = Run("Op", Map2 + hit + "frames 24;" + show);
		Assert.Equal("Finish", Val(o, "Frog", "tag"));
		// At frame 24 the Frog is already tagged Finish, but Target180 has not yet turned.
		Assert.Equal("(0.00, 0.00, 0.00)", Val(o, "Target180", "rot"));
		o = Run("Op", Map2 + hit + "frames 26;" + show);
		// By frame 26 the fall shows as a turn of 270 or 180 degrees about x or z, depending on
		// the creature, checked to one decimal.
		Assert.Equal(270, Vec(o, "Target2", "rot")[0], 1);
		Assert.Equal(270, Vec(o, "Chaser", "rot")[0], 1);
		Assert.Equal(270, Vec(o, "Target90", "rot")[2], 1);
		Assert.Equal(180, Vec(o, "Target180", "rot")[2], 1);
		Assert.Equal(180, Vec(o, "Frog", "rot")[2], 1);
		o = Run("Op", Map2 + hit + "frames 248;" + show);
		Assert.DoesNotContain("no object", o);
		o = Run("Op", Map2 + hit + "frames 253;" + show);
		// Each "no object " becomes an x, so a count of five means all five shown creatures are
		// gone.
		Assert.Equal(5, Count(o.Replace("no object ", "x\n"), "x"));
	}

	[Fact]
	public void CreatureStandingInFireBurnsDown()
	{
		// HK left at (250, 1, -300) still has tag TG05 after 1000 frames, and is Finish and dead
		// five frames later.
		string o = Run("Op", Map2 + "move HK 250 1 -300;frames 1000;show HK");
		Assert.Equal("TG05", Val(o, "HK", "tag"));
		o = Run("Op", Map2 + "move HK 250 1 -300;frames 1005;show HK");
		Assert.Equal("Finish", Val(o, "HK", "tag"));
		Assert.Equal("True", Val(o, "HK", "isDead"));
	}

	[Fact]
	public void FightModeOnMap1BringsTargetsFromAnywhere()
	{
		// With LMN 1 on Map1, the E press and click must give Target2 and Frog the target (0, 1,
		// -50) and leave HU without one. The last run repeats this with LMN 2 on Map2 and expects
		// no target.
		string o = Run("Op", "pref LMN 1;load Map1;frames 1;press E;frames 1;click 10 10;frames 3;show Target2;show Frog;show HU");
		Assert.Equal("(0.00, 1.00, -50.00)", Val(o, "Target2", "target"));
		Assert.Equal("(0.00, 1.00, -50.00)", Val(o, "Frog", "target"));
		Assert.Equal("False", Val(o, "HU", "hasTarget"));
		// Near (0, 1, -48) the Frog must print Attack:True at some point. Moved out to z -80, its
		// values must read Attack:False.
		o = Run("Op", "pref LMN 1;load Map1;frames 1;send Rotary TG 0;move Frog 0 1 -48;frames 101;show Frog;move Frog 0 1 -80;frames 100;show Frog");
		Assert.Contains("Attack:True", o);
		Assert.Contains("Attack:False", Val(o, "Frog", "values"));
		o = Run("Op", "pref LMN 2;load Map2;frames 1;press E;frames 1;click 10 10;frames 3;show Target2");
		Assert.Equal("False", Val(o, "Target2", "hasTarget"));
	}

	[Fact]
	public void ShooterFacesThePlayerAndFiresEveryFiveToSevenSeconds()
	{
		// HC at the origin must turn to 180 about y within 61 frames and fire nothing by frame
		// 248.
		string o = Run("Op", Map2 + "move HC 0 1 0;frames 61;show HC;frames 187");
		Assert.Equal(180, Vec(o, "HC", "rot")[1], 1);
		Assert.DoesNotContain("play gun", o);
		o = Run("Op", Map2 + "move HC 0 1 0;frames 251;show Bul;frames 150;show Player");
		Assert.Equal(1, Count(o, "play gun at (0.00, 1.00, 0.00)"));
		Assert.Equal("BUL", Val(o, "Bul", "tag"));
		// One hit takes 5 from the energy, giving 95 from the 100 that the Bush case in Controls
		// leaves untouched.
		Assert.Equal(95, Num(o, "Player", "energy"));
		o = Run("Op", Map2 + "move HC 0 1 0;frames 700");
		// In 700 frames there must be exactly two gun sounds at the origin.
		Assert.Equal(2, Count(o, "play gun at (0.00, 1.00, 0.00)"));
	}

	[Fact]
	public void ShooterNearerClosesInAndStillFires()
	{
		// HG starts at -30.5, nearer than HC, and must still take (0, 1, -50) as its target, fire,
		// and aim both itself and its Bul at 180 about y.
		string o = Run("Op", Map2 + "move HG 0 1 -30.5;frames 256;show HG;show Bul");
		Assert.Equal("(0.00, 1.00, -50.00)", Val(o, "HG", "target"));
		Assert.Contains("play gun at (0.00, 1.00, -", o);
		Assert.Equal(180, Vec(o, "HG", "rot")[1], 1);
		Assert.Equal(180, Vec(o, "Bul", "rot")[1], 1);
		o = Run("Op", Map2 + "move Target2 0 1 -30;frames 50;show Target2");
		Assert.Equal(180, Vec(o, "Target2", "rot")[1], 1);
	}

	[Fact]
	public void EagleFliesAndCirclesThenFallsWhenHit()
	{
		string o = Run("Op", Map2 + "show Eagle;frames 50;show Eagle");
		float speed = Num(o, "Eagle", "speed");
		float[] p = Vec(o, "Eagle", "pos");
		Assert.InRange(speed, 3, 5);
		// The horizontal distance from (540, 300) must equal the printed speed times 1.02 to one
		// decimal. For example, speed 4 gives 4.08.
		Assert.Equal(speed * 1.02f, System.MathF.Sqrt((p[0] - 540) * (p[0] - 540) + (p[2] - 300) * (p[2] - 300)), 1);
		Assert.NotEqual(0, Vec(o, "Eagle", "rot")[1]);
		o = Run("Op", Map2 + "send Eagle Destroy 800;frames 53;show Eagle");
		Assert.Equal("Finish", Val(o, "Eagle", "tag"));
		Assert.Equal("True", Val(o, "Eagle", "isDead"));
		Assert.True(Vec(o, "Eagle", "pos")[1] < 20);
		// After Destroy 800, the Eagle is dead and below y 20 at frame 53, and gone by frame 252.
		Assert.Contains("no object Eagle", Run("Op", Map2 + "send Eagle Destroy 800;frames 252;show Eagle"));
	}

	[Fact]
	public void MonkeyFacesThrowsAndDodges()
	{
		string o = Run("Op", Map2 + "move Monkey 0 1 0;frames 160;show Monkey;show Coconut");
		Assert.Equal(180, Vec(o, "Monkey", "rot")[1], 1);
		Assert.Equal("COCONUT", Val(o, "Coconut", "tag"));
		o = Run("Op", Map2 + "move Monkey 0 1 0;frames 500;show Player");
		Assert.Equal(2, Count(o, "play coconut at (0.00, 2.00, -1.00)"));
		// Two coconuts cost 10 energy in total, which leaves 90.
		Assert.Equal(90, Num(o, "Player", "energy"));
		// At z -120 the Monkey must throw nothing within 60 frames.
		o = Run("Op", Map2 + "move Monkey 0 1 -120;frames 60");
		Assert.DoesNotContain("coconut", o);
		o = Run("Op", Map2 + "send Monkey Destroy 2;show Monkey;frames 6;show Monkey");
		// Val gives the first show, taken before the frames run, which is the start (510, 1, 300).
		// The later show must read x 509 after Destroy 2, and y 3 after Destroy 5.
		Assert.Equal("(510.00, 1.00, 300.00)", Val(o, "Monkey", "pos"));
		Assert.Contains("Monkey active=True tag=TG08 pos=(509.00, 1.00, 300.00)", o);
		o = Run("Op", Map2 + "send Monkey Destroy 5;show Monkey;frames 16;show Monkey");
		Assert.Contains("pos=(510.00, 3.00, 300.00)", o);
		Assert.Equal("(510.00, 1.00, 300.00)", Val(o, "Monkey", "pos"));
		// Destroy 1 must kill the Monkey within one frame, unlike the values 2 and 5 above.
		o = Run("Op", Map2 + "send Monkey Destroy 1;frames 1;show Monkey");
		Assert.Equal("Finish", Val(o, "Monkey", "tag"));
		Assert.Equal("True", Val(o, "Monkey", "isDead"));
	}
}
