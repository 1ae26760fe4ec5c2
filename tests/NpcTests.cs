/*
 * Walks to the villager and the gacha keeper. It checks that talking runs line by line and freezes
 * the player, and that rolls play the video before showing cards and adding the drawn skills. It
 * also checks that pity counters reset at their maximum and that the menu buttons open and close
 * their boards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NpcTests : Play
{
    [Fact]
    public void VillagerTalksLineByLine()
    {
        Enter();
        Do("move -1 0 1.5");
        Assert.Equal("< Press Space For Talking >", Text("hintText"));
        Do("key space", "wait 0.5");
        Assert.Equal("Villager", Text("NameText"));
        Assert.StartsWith("Welcome", Text("ContentText"));
        Do("move 1 0 1", "key space", "wait 2", "key space");
        Assert.Equal("Good luck.", Text("ContentText"));
        // The move during the talk left x at -3, so the player cannot walk until the dialog
        // closes.
        Assert.Equal(-3, Find<playerSetup>().transform.position.x, 2);
        Do("key space");
        Assert.Null(Text("NameText"));
        Assert.True(Find<uiPlayer>().skillSetSystem.activeSelf);
        Do("move 1 0 1");
        Assert.Equal(-1, Find<playerSetup>().transform.position.x, 2);
    }

    [Fact]
    public void GachaRollsShowTheVideoThenCardsAndGiveSkills()
    {
        Enter();
        Do("move 0 1 2", "move -1 0 1.5", "key space", "press rollX1");
        Assert.Equal("1 / 200", Find<gachaSystem>().legendPointText.text);
        Assert.True(Find<gachaSystem>().VideoPlayerControl.isPlaying);
        Do("wait 6.5");
        // After the 6.5 second wait the video is over and one card is shown, its skill first in
        // the skill list.
        Assert.Single(Find<gachaSystem>().gachaResultFrame.Cast<Transform>());
        Assert.Equal(Text("cardName"), Find<uiPlayer>().content_skillListContent.transform.GetChild(0).GetComponent<skillListButton>().skillName);
        Do("press gachaOk", "press rollX10", "wait 9");
        Assert.Equal(10, Find<gachaSystem>().gachaResultFrame.childCount);
        // One single roll and one tenfold roll add 11 points to the luxurious counter.
        Assert.Equal("11 / 500", Find<gachaSystem>().luxPointText.text);
        Do("press gachaOk", "press closeGacha", "move 1 0 1");
        Assert.Equal(-1, Find<playerSetup>().transform.position.x, 2);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void PityCountersResetAtTheirMax()
    {
        Enter();
        var gacha = Find<gachaSystem>();
        (gacha.currentLegendPoint, gacha.currentLuxPoint) = (199, 499);
        // With both counters one short of their maxima of 200 and 500, this one roll reaches both
        // guarantees.
        Do("move 0 1 2", "move -1 0 1.5", "key space", "press rollX1");
        Assert.Contains("you guaranteen <color='yellow'>Legendary</color>", printed.ToString());
        Assert.Contains("you guaranteen <color='green'>Luxurious</color>", printed.ToString());
        Assert.Equal((0, 0), (gacha.currentLegendPoint, gacha.currentLuxPoint));
    }

    [Fact]
    public void MenusOpenAndCloseTheBoardsAndTheAdditionBoardSlides()
    {
        Enter();
        var ui = Find<uiPlayer>();
        Do("press openInventory");
        Assert.True(ui.inventoryBoard.activeSelf);
        Assert.False(ui.MenuButton.activeSelf);
        Assert.True(Find<sound_effect>().button_click_burp.isPlaying);
        Do("press closeInventory", "press openSkillList");
        Assert.Equal((false, true, true), (ui.inventoryBoard.activeSelf, ui.skilListBoard.activeSelf, ui.MenuButton.activeSelf == false));
        Do("press closeSkillList", "press slideBoard", "wait 1");
        Assert.True(ui.anim_additionBoard.parameters.ContainsKey("down"));
        // Sliding the board sets the animator's down parameter and turns the arrow to 180 degrees.
        Assert.Equal(180, ui.arrowDownAdditionBoard.transform.eulerAngles.z, 0);
    }
}
