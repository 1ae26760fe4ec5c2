/*
 * Enters the world and checks that attacks reach enemies: a click on the dummy lowers its hp and
 * floats a number that then fades. A sword equipped from the inventory hits with the wielder's
 * melee stat but spares the wielder. Slimes spawn, chase and hurt the player, then die and
 * respawn.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CombatTests : Play
{
    [Fact]
    public void BasicAttackDamagesTheDummyWithAFloatingNumber()
    {
        Enter();
        Do("wait 2.5", "aim 2 1.5", "click", "wait 0.3");
        // One blow of 5, as the log shows, leaves the dummy at 995.
        Assert.Equal(995, Find<enemyHealth>().currentHp);
        Assert.Contains("dummy took damage : 5", printed.ToString());
        Assert.Equal("5.0", Text("showingDamageTextPrefab(Clone)"));
        Do("wait 1.2");
        // After 1.2 more seconds the floating number is gone, so Text finds no enabled text of
        // that name.
        Assert.Null(Text("showingDamageTextPrefab(Clone)"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void ASwordOfHitboxesHitsByTheWieldersMeleeAndNeverTheWielder()
    {
        Enter();
        Do("move 0 -1 1.5", "move 1 0 4", "press openInventory", "drag slot5 weapon", "press closeInventory",
           "move -1 0 2.5", "move 0 1 1.5", "aim 2 1.5", "click", "wait 0.4");
        Assert.Equal(10, Stat.apply_melee);
        Assert.Equal(980, Find<enemyHealth>().currentHp);
        Assert.Equal(100, Stat.currenthp);
    }

    [Fact]
    public void EnemiesSpawnChaseHitDieAndComeBack()
    {
        Enter();
        Do("wait 12");
        Assert.Equal(2, GameObject.FindObjectsOfType<Enemy>().Length);
        var slime = Find<Enemy>();
        var enemy = slime.transform.position;
        // The walk lasts (x - 3) / 2 seconds, which stops the player short of the slime; the wait
        // then gives the slime time to hit.
        Do($"move 1 0 {(enemy.x - 3) / 2}", "wait 3");
        Assert.True(Stat.currenthp < 100);
        Assert.Contains(Engine.Drawn, d => d.StartsWith("box"));
        // The health bar's texture is made once while the player stays near, not every frame.
        var bar = typeof(Enemy).GetField("redTexture", BindingFlags.NonPublic | BindingFlags.Instance);
        var texture = bar.GetValue(slime);
        Do("wait 0.1");
        Assert.NotNull(texture);
        Assert.Same(texture, bar.GetValue(slime));
        var player = Find<playerSetup>().transform.position;
        for (int i = 0; i < 8; i++) Do($"aim {player.x + 1} {player.y}", "click", "wait 0.5");
        Assert.Contains("deathAnimationLength", printed.ToString());
        Do("wait 1");
        // After the death fewer than two slimes remain, and ten more seconds bring the count back
        // to two.
        Assert.True(GameObject.FindObjectsOfType<Enemy>().Length < 2);
        Do("wait 10");
        Assert.Equal(2, GameObject.FindObjectsOfType<Enemy>().Length);
    }
}
