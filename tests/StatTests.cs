using Xunit;

public class StatTests : Play
{
    [Fact]
    public void AddExpRaisesLevelsAndCarriesTheRest()
    {
        Enter();
        // The table starts at 100 and grows by 10% a level: 100, 110, 121.
        Stat.addExp(250);
        Assert.Equal(2, Stat.level);
        Assert.Equal(2, Stat.point);
        Assert.Equal(40, Stat.currentExp);
    }
}
