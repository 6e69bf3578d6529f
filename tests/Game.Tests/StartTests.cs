/*
 * Plays the example level, gathering every reported line, then checks six lines, the enemy gone,
 * four gold, fifteen experience and an enemyDead report.
 */
using System.Collections.Generic;
using Xunit;

public class StartTests
{
    [Fact]
    public void S1_ExampleLevelKillsTheEnemyAndCollectsTheCoins()
    {
        var lines = new List<string>();
        var l = Program.Play(lines.Add);
        Assert.Equal(6, lines.Count);
        Assert.True(l.enemy == null);
        Assert.Equal(4, l.stats.gold);
        Assert.Equal(15, l.stats.currentExp);
        Assert.Contains("enemyDead", string.Join(" ", lines));
    }
}
