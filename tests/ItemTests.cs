using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ItemTests
{
    static string Selected()
    {
        return GameObject.Find("ItemNameText").GetComponent<Text>().text;
    }

    [Fact]
    public void InventoryOpensShowsTheSelectionAndClosesForThreeEnergyAfterTheFirstMove()
    {
        Start();
        player.inventory.AddRange(new[] { gm.allWeapons[1], gm.allMisc[0] });
        char under = At(new Vector3(8, 7));
        Scene.Do("i");
        Assert.True(gm.UIObject.isInventoryActive);
        Assert.Contains("Axe\nSweeps the three squares in front.\n", Engine.View(15, 11));
        Assert.Equal(('>', 'h', '_'), (At(new Vector3(7, 7)), At(new Vector3(8, 7)), At(new Vector3(9, 7))));
        Scene.Do("right");
        Assert.Equal("Health Potion", Selected());
        Scene.Do("i");
        Assert.Equal((false, 3, "", under), (gm.UIObject.isInventoryActive, gm.playerEnergyPoints, Selected(), At(new Vector3(8, 7))));

        Scene.Do("i");
        Input.Press("escape");
        Engine.Frame();
        Assert.Equal((false, 0), (gm.UIObject.isInventoryActive, gm.playerEnergyPoints));
    }

    [Fact]
    public void SelectionWrapsAlongARowAndScrollsPastTwentyFiveItems()
    {
        Start();
        List<Item> items = gm.allWeapons.Concat(gm.allArmour).Concat(gm.allMisc).ToList();
        for (int i = 0; i < 30; i++)
        {
            player.inventory.Add(items[i % 12]);
        }
        Scene.Do("i");
        Scene.Do("a");
        Assert.Equal(items[4].itemName, Selected());
        foreach (string key in new[] { "s", "s", "s", "down" })
        {
            Scene.Do(key);
        }
        Assert.Equal((items[24 % 12].itemName, 0), (Selected(), gm.UIObject.scroll));
        Scene.Do("s");
        Scene.Do("s");
        Assert.Equal((items[29 % 12].itemName, 1), (Selected(), gm.UIObject.scroll));
        Scene.Do("d");
        Assert.Equal(items[25 % 12].itemName, Selected());
        for (int i = 0; i < 5; i++)
        {
            Scene.Do("w");
        }
        Assert.Equal((items[0].itemName, 0), (Selected(), gm.UIObject.scroll));
    }

    [Fact]
    public void ReturnWearsTheSelectedWeaponAndPutsTheWornOneInItsPlace()
    {
        Start();
        player.inventory.Add(gm.allWeapons[1]);
        Scene.Do("i");
        Scene.Do("return");
        Assert.Same(gm.allWeapons[1], player.weapon);
        Assert.Same(gm.startWeapon, player.inventory.Single());
        Assert.Equal(('T', "Sword"), (At(new Vector3(5, 7)), Selected()));
        Scene.Do("i");
        Assert.Equal('T', Board()[10][9]);
    }

    [Fact]
    public void EachArmourTypeSwapsWithItsOwnSlot()
    {
        Start();
        Armour legs = Engine.Prefab("Chain Legs").AddComponent<Armour>();
        (legs.itemType, legs.armourType, legs.itemSprite) = ("Armour", "Legs", gm.allArmour[2].itemSprite);
        Item[] pieces = { gm.allArmour[6], gm.allArmour[4], legs, gm.allArmour[5] };
        player.inventory.AddRange(pieces);
        Scene.Do("i");
        for (int slot = 0; slot < 4; slot++)
        {
            Scene.Do("space");
            Assert.Same(pieces[slot], player.armour[slot]);
            Assert.Same(gm.startArmour[slot], player.inventory[slot]);
            Scene.Do("d");
        }
    }

    [Fact]
    public void WithAnEmptyArmourSlotMovesCostEnergyAndTheGapLeftInTheInventorySwapsNothing()
    {
        Scene.Load(1, false);
        gm.startArmour.RemoveAt(3);
        gm.startInvent.Add(gm.allArmour[5]);
        Scene.Do("Start");
        Assert.Null(player.armour[3]);
        Scene.Do(KeyTo('.'));
        Assert.Equal(2, gm.playerEnergyPoints);

        Scene.Do("i");
        Scene.Do("return");
        Assert.Same(gm.allArmour[5], player.armour[3]);
        Assert.Null(player.inventory[0]);
        List<Item> inventory = player.inventory;
        Assert.Same(inventory, gm.UIObject.swapItem(inventory, player.weapon, player.armour, out Weapon weapon, out List<Armour> armour));
        Assert.Same(inventory, gm.UIObject.swapItemHot(inventory, player.miscItems, out List<MiscItem> misc, 0));
    }

    [Fact]
    public void APotionGoesOnAHotbarSlotAndIsDrunkFromIt()
    {
        Start();
        player.inventory.Add(gm.allMisc[0]);
        Scene.Do("i");
        Scene.Do("2");
        Assert.Same(gm.allMisc[0], player.miscItems[1]);
        Assert.Empty(player.inventory);
        Scene.Do("i");
        Assert.Equal('h', Board()[10][12]);
        player.hp = 1;
        Assert.Contains("Sound: potion", Scene.Do("2"));
        Assert.Equal((3, 1, null, '('), (player.hp, gm.playerEnergyPoints, player.miscItems[1], Board()[10][12]));
    }

    [Fact]
    public void HotbarTakesAPotionIntoAnEmptySlotTradesItInAFullOneAndRefusesAWeapon()
    {
        Start();
        player.inventory.AddRange(new[] { gm.allMisc[0], gm.allMisc[1], gm.allWeapons[1] });
        Scene.Do("i");
        Scene.Do("1");
        Assert.Equal(new[] { gm.allMisc[1], gm.allWeapons[1] }, player.inventory);
        Scene.Do("1");
        Assert.Same(gm.allMisc[1], player.miscItems[0]);
        Assert.Equal(new[] { gm.allMisc[0], gm.allWeapons[1] }, player.inventory);
        Scene.Do("d");
        Scene.Do("3");
        Assert.Null(player.miscItems[2]);
        Assert.Equal(2, player.inventory.Count);
    }

    [Fact]
    public void EachPotionTypeRestoresInItsOwnWay()
    {
        Start();
        //potion, hp and energy before, hp and energy after
        int[,] cases = { { 0, 1, 3, 3, 1 }, { 1, 1, 1, 1, 3 }, { 2, 1, 1, 2, 2 }, { 2, 3, 3, 3, 3 } };
        for (int i = 0; i < cases.GetLength(0); i++)
        {
            MiscItem potion = (MiscItem)gm.allMisc[cases[i, 0]];
            potion.itemCount = 1;
            player.miscItems[0] = potion;
            (player.hp, gm.playerEnergyPoints) = (cases[i, 1], cases[i, 2]);
            potion.activate();
            Assert.Equal((cases[i, 3], cases[i, 4], null), (player.hp, gm.playerEnergyPoints, player.miscItems[0]));
        }
    }

    [Fact]
    public void ArmourHealsAtARoomStartAndWardsOffBlowsOnlyByChance()
    {
        Start();
        int heals = 0;
        for (int i = 0; i < 240; i++)
        {
            if (i == 40)
            {
                Assert.Equal(0, heals);
                player.armour[0] = (Armour)gm.allArmour[6];
            }
            player.hp = 2;
            gm.currentRoom = 1;
            player.Restart();
            Engine.Frame();
            heals += player.hp - 2;
        }
        Assert.InRange(heals, 2, 25);

        player.armour[1] = (Armour)gm.allArmour[4];
        player.hp = 5000;
        for (int i = 0; i < 1000; i++)
        {
            player.TakeDamage(1);
        }
        Assert.InRange(5000 - player.hp, 880, 960);
    }

    [Fact]
    public void EachArmourGivesItsChanceOnItsOwnEventAndWornChancesAddUp()
    {
        Start();
        string[] events = { "EnemyAttack", "EnergyUsed", "StartRoom" };
        System.Func<string, int> count = e => Enumerable.Range(0, 2000).Count(i => player.activateArmour(e));
        Assert.All(events, e => Assert.Equal(0, count(e)));
        (player.armour[0], player.armour[1], player.armour[2], player.armour[3]) =
            ((Armour)gm.allArmour[6], (Armour)gm.allArmour[4], (Armour)gm.allArmour[4], (Armour)gm.allArmour[5]);
        Assert.InRange(count("EnemyAttack"), 260, 380);
        Assert.InRange(count("EnergyUsed"), 30, 90);
        Assert.InRange(count("StartRoom"), 60, 140);
    }
}
