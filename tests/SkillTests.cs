/*
 * Learns skill-tree nodes and skills and uses them through bound keys. Nodes spend points and need
 * their prerequisite, and the lines between them change colour. The skill list binds Z, X, C and
 * V, and each skill's effect, mana cost and cooldown are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTreeTests : Play
{
    [Fact]
    public void LearningANodeTakesPointsAndGivesStatsAndItsSkill()
    {
        Enter();
        Do("press cheatExp", "press openSkillTree", "hover warrior1");
        Assert.Equal("Slash, +10 hp", Text("warriorTreeDetailText"));
        Do("leave warrior1", "press warrior1");
        Assert.Null(Text("warriorTreeDetailText"));
        // cheatExp gave one point; learning the first warrior node spends it and raises max hp
        // from 100 to 110.
        Assert.Equal((0, 110f), (Stat.point, Stat.maxhp));
        Assert.Equal("Slash", Find<uiPlayer>().content_skillListContent.transform.GetChild(0).GetComponent<skillListButton>().skillName);
    }

    [Fact]
    public void NodesNeedPointsAndALearnedPrerequisiteAndColourTheirLines()
    {
        Enter();
        Do("press openSkillTree", "press warrior1");
        Assert.False(GameObject.FindObjectsOfType<checkLineSkill>().First().isLearn);
        Stat.addExp(500);
        Do("press warrior3");
        // Even with the points from 500 experience, the third node is refused while its
        // prerequisite is unlearned.
        Assert.False(GameObject.FindObjectsOfType<checkLineSkill>().Last().isLearn);
        var line = GameObject.FindObjectsOfType<skillTreeLine>().First().GetComponent<UnityEngine.UI.Image>();
        Do("press warrior1");
        // Red and blue are both 1 after only the first node; after the second and third, green
        // matches the 0.6 of the orange colour and blue drops to 0.
        Assert.Equal(1, line.color.r);
        Assert.Equal(1, line.color.b);
        Do("press warrior2", "press warrior3");
        Assert.Equal(new Color(1f, 0.6f, 0f, 1f).g, line.color.g);
        Assert.Equal(0, line.color.b);
        Assert.Equal(0, Stat.point);
    }
}

public class SkillTests : Play
{
    void Learn(params int[] ids)
    {
        Enter();
        foreach (var id in ids) Find<uiPlayer>().createSkillListButton(id);
        Do("press openSkillList");
    }

    /// <summary>
    /// Finds the clone of a skill's prefab under the attack bar; gives null when that skill is not
    /// bound.
    /// </summary>
    static skillSet Bound(string prefab) => Find<uiPlayer>().AttackingContent.transform.Find(prefab + "(Clone)")?.GetComponent<skillSet>();

    [Fact]
    public void SkillListBindsAndRebindsZxcvAndShowsCooldown()
    {
        Learn(1);
        Do("press Slash");
        Assert.Equal("Slash", Text("skillDetailTitle"));
        Do("press bindZ");
        Assert.Equal("z", Bound("slash_skill").keycode);
        // Binding shows the Z button's image, and moving the skill to X clears it again.
        Assert.True(Find<uiPlayer>().skillset_button_list[0].image.enabled);
        Do("press bindX");
        Assert.Equal("x", Bound("slash_skill").keycode);
        Assert.False(Find<uiPlayer>().skillset_button_list[0].image.enabled);
        Do("press closeSkillList", "key x");
        // Using the skill shows its cooldown timer, which hides after 1.1 seconds.
        Assert.NotNull(Text("skillXTime"));
        Do("wait 1.1");
        Assert.Null(Text("skillXTime"));
    }

    [Fact]
    public void EachSkillDoesItsWork()
    {
        Learn(1, 2, 3, 4, 5, 6);
        foreach (var (skill, key) in new[] { ("Slash", "Z"), ("Bomb", "X"), ("Heal", "C"), ("Dash", "V") }) Do("press " + skill, "press bind" + key);
        Do("press closeSkillList", "aim 3 0", "key z");
        Assert.NotNull(GameObject.FindObjectsOfType<forceDamage>().FirstOrDefault(f => f.name == "sword_slash(Clone)" && f.user == "Alice" && f.damage == 5));
        Do("wait 1.1", "aim 0 0", "key x", "wait 2.1");
        Assert.Equal("shake", Find<playerSetup>().cam.GetComponent<Animator>().parameters.Keys.Single());
        // The bomb aimed at the origin also hurts the player, from 100 down to 80; the heal then
        // gives back 15.
        Assert.Equal(80, Stat.currenthp);
        Do("key c");
        Assert.Equal(95, Stat.currenthp);
        Assert.NotNull(Find<keepfade>());
        Do("wait 0.3");
        // The heal's fading sprite is partly faded 0.3 seconds later.
        Assert.InRange(Find<keepfade>().GetComponent<SpriteRenderer>().color.a, 0.3f, 0.5f);
        Stat.currentMana = 100;
        Do("wait 5", "key v", "move 1 0 1");
        Assert.InRange(Find<playerSetup>().transform.position.x, 3.9f, 4.1f);
        Do("wait 2", "press openSkillList", "press Invisible", "press bindZ", "press Teleport", "press bindX", "press closeSkillList", "wait 4");
        Stat.currentMana = 100;
        Do("key z");
        // Invisible sets the sprite's alpha to 0.1 and hides the name; Teleport then moves the
        // player to the aimed x of 7.
        Assert.Equal(0.1f, Find<playerSetup>().transform.Find("sprite").GetComponent<SpriteRenderer>().color.a);
        Assert.False(Find<playerSetup>().transform.Find("nameText").gameObject.activeSelf);
        Do("aim 7 0", "key x");
        Assert.Equal(7, Find<playerSetup>().transform.position.x, 2);
        Do("key t");
        Assert.NotNull(GameObject.FindObjectsOfType<forceMove>().FirstOrDefault(f => f.name == "sword_slash(Clone)"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void NoSkillWithoutManaOrOnCooldown()
    {
        Learn(1);
        int Slashes() => GameObject.FindObjectsOfType<forceMove>().Count(f => f.name == "sword_slash(Clone)");
        Do("press Slash", "press bindZ", "press closeSkillList", "key z", "key z");
        Assert.Equal(40, Stat.currentMana);
        // The second press falls within the cooldown, so only one slash is made and one cost paid.
        Assert.Equal(1, Slashes());
        Do("wait 1.1");
        Stat.currentMana = 5;
        Do("key z");
        Assert.True(Stat.currentMana < 10);
        // With 5 mana the slash is refused, and the earlier slash is gone after its 1.1 second
        // wait, so none remain.
        Assert.Equal(0, Slashes());
    }
}
