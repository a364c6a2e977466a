/*
 * Checks items and props by scripted runs: projectiles, pickup spawners, stars and their marks,
 * Ch, the shot tree and quads on Map5, sinking trees, and a body driven by keys and touch. Each
 * run's printed text is read back through the helpers of Play, so expected strings follow its
 * two-decimal format exactly.
 */
using Xunit;
using static Play;

public class Items
{
	[Fact]
	public void ProjectilesFlyAndGo()
	{
		string o = Run("Op", Map2 + "press E;frames 1;click 10 10;frames 2;show Bullet;frames 62;show Bullet");
		// Two frames after the click, the Bullet is one unit out at z -49. Sixty-two frames later
		// it must be gone.
		Assert.Contains("Bullet active=True tag=Untagged pos=(0.00, 1.00, -49.00)", o);
		Assert.Contains("no object Bullet", o);
		o = Run("Op", Map2 + "move HC 0 1 0;frames 260;show Bul;press Escape;frames 50;show Bul");
		// The expected line is built from the first printed Bul pos, so a count of two means the
		// show after Escape and 50 frames printed the same place. The Replace ends each Bul line
		// right after its scale.
		Assert.Equal(2, Count(o.Replace("  Bul: startPs", "\n"), Val(o, "Bul", "pos").Insert(0, "Bul active=True tag=BUL pos=") + " rot=(0.00, 180.00, 0.00) scale=(1.00, 1.00, 1.00)"));
		// A Bul lifted to (0, 50, -10) must still exist after 230 frames and be gone 20 frames
		// later.
		o = Run("Op", Map2 + "move HC 0 1 0;frames 252;move Bul 0 50 -10;frames 230;show Bul;frames 20;show Bul");
		Assert.Contains("Bul active=True", o);
		Assert.Contains("no object Bul", o);
	}

	[Fact]
	public void SpawnerMakesItsPickupAfterFiveSecondsAndAgain300AfterItIsTaken()
	{
		string o = Run("Op", Map2 + "frames 248;show Heal1");
		Assert.Contains("no object Heal1", o);
		// The pickup is absent at frame 248 and present at (100, 0.5, -300) by frame 251. Walking
		// onto it sets SpH1 timeLeft to 300 and removes Heal1, and its glow rises to about y 3.1
		// before it goes.
		o = Run("Op", Map2 + "frames 251;show Heal1;show HealGlow1;move Player 100 1 -300;frames 1;show SpH1;show Heal1;frames 100;show HealGlow1");
		Assert.Equal("(100.00, 0.50, -300.00)", Val(o, "Heal1", "pos"));
		Assert.Equal("True", Val(o, "HealGlow1", "destroy"));
		Assert.Equal(3.1f, Vec(o, "HealGlow1", "pos")[1], 1);
		Assert.Equal(300, Num(o, "SpH1", "timeLeft"));
		Assert.Contains("no object Heal1", o.Substring(o.IndexOf("SpH1 active")));
		Assert.Contains("no object HealGlow1", Run("Op", Map2 + "frames 251;move Player 100 1 -300;frames 252;show HealGlow1"));
		// The pickup must come back at the same place after 15002 frames away from it.
		o = Run("Op", Map2 + "frames 251;move Player 100 1 -300;frames 1;move Player 0 1 -50;frames 15002;show Heal1");
		Assert.Equal("(100.00, 0.50, -300.00)", Val(o, "Heal1", "pos"));
	}

	[Fact]
	public void StarsMarkSpaceAndCoinAndReleaseTheirParticle()
	{
		// SpaceGlow exists 24 frames after NP and is gone by frame 26.
		string o = Run("Op", Map2 + "send Star1 NP;frames 24;show SpaceGlow;frames 2;show SpaceGlow");
		Assert.Contains("SpaceGlow active=True", o);
		Assert.Contains("no object SpaceGlow", o);
		// Walking over (-100, 1, -300) and then (-120, 1, -300) must show all four marks and
		// remove Star1, and the ChM load must show the matching Map2 marks.
		o = Run("Op", Map2 + "move Player -100 1 -300;frames 1;move Player -120 1 -300;frames 1;show SpaceMark;show CoinMark;show TGSpace;show TGCoin;show Star1;load ChM;frames 1;show M2B;show Space2;show M2C;show Coin2");
		Assert.True(Active(o, "SpaceMark") && Active(o, "CoinMark") && Active(o, "TGSpace") && Active(o, "TGCoin"));
		Assert.Contains("no object Star1", o);
		Assert.True(Active(o, "M2B") && Active(o, "Space2") && Active(o, "M2C") && Active(o, "Coin2"));
	}

	[Fact]
	public void ChTurnsAndGoesAfterThreeSeconds()
	{
		string o = Run("Op", Map2 + "frames 49;show Ch");
		// Ch must have turned to 120 about y by frame 49 and be gone by frame 151.
		Assert.Equal(120, Vec(o, "Ch", "rot")[1], 1);
		Assert.Contains("no object Ch", Run("Op", Map2 + "frames 151;show Ch"));
	}

	[Fact]
	public void FireMapShotTreeSetsFireAndStopsTheQuads()
	{
		// Target1 is moved far off so that a click at 10 10 can reach the Tree or the Bush.
		string m5 = "pref LMN 5;load Map5;move Target1 -500 1 -500;frames 1;";
		string o = Run("Op", m5 + "send QuadM MK;frames 81;show Quad;show SmokeCloud");
		Assert.Equal("(52.34, 1.00, -72.50)", Val(o, "Quad", "pos"));
		Assert.Equal("(-50.00, 2.00, -300.00)", Val(o, "SmokeCloud", "pos"));
		Assert.Contains("no object Quad", Run("Op", m5 + "send QuadM MK;frames 180;show Quad"));
		// A shot with the Tree at z -30 puts the FireZone at (-300, 0, -300), removes the Tree,
		// and leaves QuadM without an Animator in its printout.
		o = Run("Op", m5 + "move Tree 0 1 -30;move Bush 2 1 -30;press E;frames 1;click 10 10;frames 2;show FireZone;show Tree;show QuadM");
		Assert.Equal("(-300.00, 0.00, -300.00)", Val(o, "FireZone", "pos"));
		Assert.Contains("no object Tree", o);
		Assert.DoesNotContain("Animator", o.Substring(o.IndexOf("QuadM active")));
		// With only the Bush in line, the FireZone must land on the Bush itself, at (0, 1, -30).
		o = Run("Op", m5 + "move Bush 0 1 -30;press E;frames 1;click 10 10;frames 2;show FireZone;show Bush");
		Assert.Equal("(0.00, 1.00, -30.00)", Val(o, "FireZone", "pos"));
		Assert.Contains("no object Bush", o);
	}

	[Fact]
	public void TreeSinksWhenHitOnOtherMapsAndIsTakenByWalkingOnMap4()
	{
		// A hit Tree on Map2 must sink below y 1 within 20 frames and be gone 40 frames later. On
		// Map4 the walk to (-300, 1, -300) removes it instead.
		string o = Run("Op", Map2 + "move Tree 0 1 -30;press E;frames 1;click 10 10;frames 20;show Tree;frames 40;show Tree");
		Assert.True(Vec(o, "Tree", "pos")[1] < 1);
		Assert.Contains("no object Tree", o);
		o = Run("Op", "pref LMN 4;load Map4;frames 1;move Player -300 1 -300;frames 2;show Tree");
		Assert.Contains("no object Tree", o);
	}

	[Fact]
	public void CharacterControllerWalksTurnsAndJumps()
	{
		// W held for 51 frames must carry the Body to z 5. S with A for 10 frames turns it 20
		// degrees and backs it to between -0.4 and -0.3.
		string o = Run("Body", "hold W;frames 51;show Body");
		Assert.Equal(5, Vec(o, "Body", "pos")[2], 1);
		o = Run("Body", "hold S;hold A;frames 10;show Body");
		Assert.Equal(20, Vec(o, "Body", "rot")[1], 1);
		Assert.InRange(Vec(o, "Body", "pos")[2], -0.4f, -0.3f);
		o = Run("Body", "frames 2;press Space;frames 10;show Body");
		Assert.True(Vec(o, "Body", "pos")[1] > 1.5f);
		// A touch dragged down from y 360 to 560 on Android, held for 50 frames and then ended,
		// must move the Body to about z 0.5.
		o = Run("Body", "platform Android;touch 0 640 360 Began;frames 1;touch 0 640 560 Moved;frames 1;frames 49;touch 0 640 560 Ended;frames 50;show Body");
		Assert.InRange(Vec(o, "Body", "pos")[2], 0.4f, 0.6f);
	}
}
