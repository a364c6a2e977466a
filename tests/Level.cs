using Xunit;
using static Play;

public class Level
{
	const string Map2 = "pref LMN 2;load Map2;frames 1;";

	[Fact]
	public void ScopeShotHitsTargetUnderCrosshairAndQReloads()
	{
		string o = Run("Op", Map2 + "press E;frames 1;show MainCamera;click 10 10;frames 1;show Player;frames 60;show Target1;show Rotary;show TGNu00");
		Assert.False(Active(o, "MainCamera"));
		Assert.Contains("play shot at (0.00, 1.00, -50.00)", o);
		Assert.Equal("4", Val(o, "Player", "bulletNum"));
		Assert.Equal("Finish", Val(o, "Target1", "tag"));
		Assert.Equal("2", Val(o, "Rotary", "tgn00"));
		Assert.Equal("2", Val(o, "TGNu00", "text"));
		o = Run("Op", Map2 + "press E;frames 1;click 10 10;frames 70;press Q;frames 1;show Player");
		Assert.Equal("5", Val(o, "Player", "bulletNum"));
		Assert.Equal("29", Val(o, "Player", "bulletNumber"));
		Assert.Contains("play reload", o);
	}

	[Fact]
	public void HealRaisesEnergyByTwentyUpToHundred()
	{
		string o = Run("Op", Map2 + "move Player 250 1 -300;frames 260;show Player;move Player 100 1 -300;frames 1;show Player;move Player 120 1 -300;frames 1;show Player;frames 1;show SpH2");
		Assert.Contains(" energy=74.1 ", o);
		Assert.Contains(" energy=94.1 ", o);
		Assert.Equal(100, Num(o, "Player", "energy"));
		Assert.Equal(300, Num(o, "SpH2", "timeLeft"), 0);
	}

	[Fact]
	public void EnergySpentKillsThePlayerAndTheMapStartsAgain()
	{
		string o = Run("Op", Map2 + "move Player 0 600 -50;frames 560;show Player;frames 55");
		Assert.Equal("True", Val(o, "Player", "isDead"));
		Assert.Equal(2, Count(o, "load Map2"));
	}

	[Fact]
	public void ChecklistCountsHitsAndClearSavesProgress()
	{
		string m1 = "pref LMN 1;load Map1;frames 1;";
		string o = Run("Op", m1 + "show TGNu00;show TG11;show TGNu11;show TG01;show CP;press E;frames 1;click 10 10;frames 2;show Rotary");
		Assert.Equal("3", Val(o, "TGNu00", "text"));
		Assert.False(Active(o, "TG11") || Active(o, "TGNu11"));
		Assert.True(Active(o, "TG01"));
		Assert.False(Active(o, "CP"));
		Assert.Equal("True", Val(o, "Rotary", "fight"));
		string all = "send Rotary TG 0;send Rotary TG 0;send Rotary TG 0;send Rotary TG 0;";
		for (int n = 1; n <= 10; n++) all += "send Rotary TG " + n + ";";
		o = Run("Op", m1 + all + "frames 3;show TGCh00;show CP;move Player -200 1 -300;frames 1;click NEXT;frames 1;load ChM;frames 1;show M1A;show Ax2");
		Assert.True(Active(o, "TGCh00"));
		Assert.True(Active(o, "CP"));
		Assert.Equal(1, Count(o, "clear"));
		Assert.Contains("load Map2", o);
		Assert.True(Active(o, "M1A"));
		Assert.False(Active(o, "Ax2"));
	}
}
