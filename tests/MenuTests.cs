/*
 * Checks the menu scene. Class and race buttons show their boards on hover and record the choice
 * on press. Start needs a class, a race and a name before it connects and loads the world, and the
 * background cycles its pictures.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void ClassAndRaceButtonsChooseAndShowTheirBoards()
    {
        Do("hover Mage");
        Assert.StartsWith("Mage:", Text("content"));
        Do("leave Mage", "hover Orc");
        Assert.StartsWith("Orc:", Text("content"));
        Do("leave Orc");
        Assert.Null(Text("content"));
        Do("press Mage", "press Elf");
        Assert.Equal(("Mage", "Elf"), (Find<roomManager>()._className, Find<roomManager>()._raceName));
    }

    [Fact]
    public void StartConnectsAndLoadsTheWorld()
    {
        Do("press Warrior", "press Human", "type name Alice", "press start");
        Assert.Equal("Connecting...", Text("connectingText"));
        Do("wait 0.3");
        Assert.Equal("Alice", Text("nameText"));
        Assert.Equal(("Warrior", "Human"), (gameManagerServer._className, gameManagerServer._raceName));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void NoStartWithoutClassRaceOrName()
    {
        // Each pass reboots and leaves out one of the three steps, so start must fail every time.
        foreach (var missing in new[] { "press Warrior", "press Human", "type name Alice" })
        {
            Game.Boot();
            foreach (var step in new[] { "press Warrior", "press Human", "type name Alice" })
                if (step != missing) Do(step);
            Do("press start", "wait 0.3");
            Assert.Null(Find<playerSetup>());
            Assert.Null(Text("connectingText"));
        }
    }

    [Fact]
    public void BackgroundPicturesChange()
    {
        var bg = Find<bgAnimationChangePicture>().GetComponent<SpriteRenderer>();
        // After 3.1 seconds the background shows wall2, and 6 seconds later it is back at wall1.
        Do("wait 3.1");
        Assert.Equal("wall2", bg.sprite.name);
        Do("wait 6");
        Assert.Equal("wall1", bg.sprite.name);
    }
}
