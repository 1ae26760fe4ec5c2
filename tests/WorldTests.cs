/*
 * Enters the world and checks what the choices give: the class tree, the race bonuses, and a house
 * with the next player's house set beside it. It then checks walking speed, chat that stops
 * walking and shows a bubble for two seconds, the door's teleport and the network test key.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
    [Fact]
    public void SpawnsWithTheClassTreeTheRaceAndAHouse()
    {
        Enter("Mage", "Elf");
        Assert.NotNull(Find<classController>().contentOfSkillTree.transform.Find("mageTree(Clone)"));
        Assert.Equal(1.3f, Stat.multi_magic);
        Assert.Equal(80, Stat.currenthp);
        Assert.Equal(new Vector3(0, 15), Stat.player_house_pos);
        // The next player's house goes 20 units on, and the first stays where it was placed.
        Find<houseSpawing>().spawningPlayerHouse();
        var houses = GameObject.FindObjectsOfType<Transform>().Where(t => t.name == "house(Clone)").Select(t => t.position);
        Assert.Equal(new[] { new Vector3(0, 15), new Vector3(20, 15) }, houses.OrderBy(p => p.x));
    }

    [Fact]
    public void WalksAtTheSpeedTheStatsGiveButNotWhileTyping()
    {
        Enter("Warrior", "Elf");
        var player = Find<playerSetup>().transform;
        Do("move 1 0 1");
        // Speed 10 x 1.2 for an elf, /20 x 4: 2.4 units a second.
        Assert.InRange(player.position.x, 2.3f, 2.5f);
        Do("type chat hi", "move 1 0 1");
        // Typing in the chat keeps the player where it was.
        Assert.InRange(player.position.x, 2.3f, 2.5f);
        // Focusing the chat while still walking stops the player.
        Do("press send");
        // Sets the axis directly to hold the player walking right while the chat is focused.
        Engine.Axes["Horizontal"] = 1;
        Do("wait 0.5", "type chat hi");
        Engine.Axes.Clear();
        float at = player.position.x;
        Do("wait 1");
        Assert.Equal(at, player.position.x);
    }

    [Fact]
    public void ChatShowsAboveThePlayerForTwoSeconds()
    {
        Enter();
        Do("type chat hello there", "press send");
        Assert.Equal("hello there", Text("textOnline"));
        // Sending clears the input field.
        Assert.Equal("", Find<playerSetup>().inputField.text);
        Do("wait 2.1");
        Assert.Null(Text("textOnline"));
    }

    [Fact]
    public void TheDoorTeleports()
    {
        Enter();
        Do("move 0 1 2.6");
        var at = Find<playerSetup>().transform.position;
        // Walking up through the door puts the player at x 30, with y just above 30.
        Assert.Equal(30, at.x);
        Assert.InRange(at.y, 30, 30.5f);
    }

    [Fact]
    public void NetworkTestPrintsHello()
    {
        Enter();
        Do("key b");
        Assert.Contains("Hello", printed.ToString());
    }
}
