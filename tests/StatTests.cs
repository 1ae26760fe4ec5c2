/*
 * Checks level-ups from experience and the HUD: level, points, experience, coins, the hp formula
 * and mana regeneration. It also checks that taking damage holds off hp regeneration while the
 * player is in battle.
 */
using Xunit;

public class StatTests : Play
{
    [Fact]
    public void AddExpRaisesLevelsAndCarriesTheRest()
    {
        Enter();
        // The table starts at 100 and grows by 10% a level: 100, 110, 121.
        Stat.addExp(250);
        // 250 pays 100 and then 110, for two levels and two points, and the 40 left is less than
        // the next 121.
        Assert.Equal(2, Stat.level);
        Assert.Equal(2, Stat.point);
        Assert.Equal(40, Stat.currentExp);
    }
}

public class HudTests : Play
{
    [Fact]
    public void CheatExpLevelsUpAndTheHudShowsStatsAndRegen()
    {
        Enter();
        Do("press cheatExp");
        Assert.Equal(("Lv : 1", "Point : 1", "50 / 110", "Coin : 1000"), (Text("levelText"), Text("pointText"), Text("expText"), Text("coinText")));
        Do("press openInventory");
        Assert.Equal("HP : 100 ((100 + 0) x 1)", Text("hpStat"));
        Do("wait 1.1");
        Assert.Equal("53.0 / 100.0", Text("manaText"));
    }

    [Fact]
    public void ABlowStartsBattleWhichHoldsOffHpRegenUntilItEnds()
    {
        Enter();
        Stat.takeDamage(10);
        Assert.Equal("In battle", Text("battleText"));
        Do("wait 1.1");
        float held = Stat.currenthp;
        Do("wait 1.4");
        // Hp is held while the battle lasts; about 5 seconds after the blow the battle ends and
        // regeneration resumes.
        Assert.Equal(held, Stat.currenthp);
        Do("wait 2.6");
        Assert.Null(Text("battleText"));
        Assert.True(Stat.currenthp > held);
    }
}
