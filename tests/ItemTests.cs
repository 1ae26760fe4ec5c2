/*
 * Drives pickup, inventory and shop through player commands. Walking the item row fills slots, and
 * slots show name and stack size. Items are used or dragged onto equipment places, and the shop
 * buys and sells against the coin total and the slot stacks.
 */
using UnityEngine;
using Xunit;

public class InventoryTests : Play
{
    // Walks the row of items at y -3 from x 2 to x 8: apple, apple, potion, stone, helmet, armor, sword.
    void PickUpTheRow() => Do("move 0 -1 1.5", "move 1 0 4");

    [Fact]
    public void PicksUpStacksShowsUsesAndEquips()
    {
        Enter();
        PickUpTheRow();
        Do("press openInventory");
        Assert.Equal(("Apple", "x2", "Sword"), (Text("slot0Name"), Text("slot0Amount"), Text("slot5Name")));
        // Lowering hp to 50 lets the apple be eaten: it restores 20, giving 70, and leaves one
        // apple, whose amount label is then hidden.
        Stat.currenthp = 50;
        Do("press slot0");
        Assert.Equal(("Apple", "Type : Food", "Eat"), (Text("itemDetailName"), Text("itemDetailType"), Text("useItemLabel")));
        Do("press useItem");
        Assert.Equal(70, Stat.currenthp);
        Assert.Null(Text("slot0Amount"));
        // The helmet fills the head place; the armor dragged after it does not replace it and
        // stays in slot 4.
        Do("drag slot3 head", "drag slot4 head");
        Assert.Equal(("Helmet", 20f), (Text("headName"), Stat.hp_wear));
        Assert.Equal("Armor", Text("slot4Name"));
        Do("drag head slot3");
        Assert.Equal(0, Stat.hp_wear);
        // The short wait lets the weapon change show on the attacking component.
        Do("drag slot5 weapon", "wait 0.1");
        Assert.Equal("sword_attack", Find<attacking>().whichAttack.name);
        Assert.Equal(10, Find<attacking>().damage_use);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void DroppingOnTheDialogLeavesTheItemInItsSlot()
    {
        Enter();
        Do("move 0 -1 1.5", "move 1 0 1", "move -1 0 1", "move 0 1 1.5", "move -1 0 1.5", "key space", "wait 0.5");
        // Dropping an apple on the open dialog's image must neither move nor remove it.
        Do("press openInventory", "drag slot0 talkerImg");
        Assert.Equal(("Apple", 0), (Text("slot0Name"), Engine.Errors));
    }

    [Fact]
    public void NothingIsUsedAtFullHp()
    {
        Enter();
        PickUpTheRow();
        Do("press openInventory", "press slot1", "press useItem");
        // At full hp the potion is kept, and the button keeps its plain Use label.
        Assert.Equal(("Use", "Potion"), (Text("useItemLabel"), Text("slot1Name")));
    }

    [Fact]
    public void AFullInventoryRefusesNewItemsButStacksKnownOnes()
    {
        Enter();
        Do("move 0 -1 1.5", "move 1 0 4.6");
        // An eighth kind of item fills the last slot.
        Find<inventory>().putItemIntoInventory(4);
        Do("move -1 0 6.1", "move 0 -1 0.5", "key space", "press shop0", "press buySell");
        // The apple still stacks on the full inventory: 1000 coins less 50 is 950, and slot 0 goes
        // from 2 apples to 3.
        Assert.Equal((950, 3), (Stat.currentMoney, Find<inventory>().slots[0].amount));
        Do("press shop3", "press buySell");
        // With no free slot the fourth shop item is refused, and no coins are taken.
        Assert.Equal(950, Stat.currentMoney);
    }
}

public class ShopTests : Play
{
    void OpenShop()
    {
        Enter();
        Do("move 0 -1 2", "move -1 0 1.5", "key space");
    }

    [Fact]
    public void BuysAndSellsThroughTheTabs()
    {
        OpenShop();
        Assert.Equal(("Apple", "x5", "50c"), (Text("shop0Name"), Text("shop0Amount"), Text("shop0Price")));
        Do("move 1 0 1");
        // While the shop is open the player does not walk.
        Assert.Equal(-3, Find<playerSetup>().transform.position.x, 2);
        Do("press shop0");
        Assert.Equal(("Apple", "Buy"), (Text("shopDetailName"), Text("buySellLabel")));
        Do("press buySell");
        Assert.Equal((950, "x4"), (Stat.currentMoney, Text("shop0Amount")));
        Assert.Equal(1, Find<inventory>().slots[0].item_id);
        Do("press inventoryTab", "press shop0");
        Assert.Equal("Sell", Text("buySellLabel"));
        Do("press buySell");
        // Selling the apple back returns its 50 coins and empties slot 0.
        Assert.Equal((1000, 0), (Stat.currentMoney, Find<inventory>().slots[0].item_id));
        Do("press closeShop", "move 1 0 1");
        Assert.Equal(-1, Find<playerSetup>().transform.position.x, 2);
    }

    [Fact]
    public void NoBuyingWithoutEnoughCoins()
    {
        OpenShop();
        Stat.currentMoney = 30;
        Do("press shop0", "press buySell");
        Assert.Equal((30, "x5", 0), (Stat.currentMoney, Text("shop0Amount"), Find<inventory>().slots[0].item_id));
    }
}
