using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Program.Build();
        Engine.Quit = false;
    }

    private static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
    private static Vector3 At(string name) => Find(name).transform.position;
    private static Ingredient[] Ingredients() => Engine.Objects.Select(o => o.GetComponent<Ingredient>()).Where(i => i != null).ToArray();

    [Fact]
    public void KeysAreRaisedPerPlayerAndReleaseSendsFalse()
    {
        Engine.Load(1);
        List<string> heard = new();
        InputManager input = Find("InputManager").GetComponent<InputManager>();
        input.onMove += (i, v) => heard.Add($"move {i} {v.x} {v.y}");
        input.onAction += (i, held) => heard.Add($"action {i} {held}");
        Assert.True(Program.Run("0.1 W D Keypad5"));
        Assert.True(Program.Run("0.1"));
        Assert.Equal(new[] { "move 0 1 1", "move 1 0 0", "action 1 True", "move 0 0 0", "move 1 0 0", "action 1 False" }, heard);
        Assert.False(Program.Run("soon W"));
        Assert.False(Program.Run("1 Q"));
    }

    [Fact]
    public void PlayersMoveWithTheirOwnKeysWithinTheGround()
    {
        Engine.Load(1);
        Program.Run("1 D");
        Assert.Equal(-1, At("Burger").x, 3);
        Assert.Equal(-6, At("Hotdog").x, 3);
        Program.Run("1 LeftArrow");
        Assert.Equal(-8, At("Hotdog").x, 3);
        Program.Run("3 D");
        Assert.Equal(8, At("Burger").x, 3);
    }

    [Fact]
    public void SprayConsumesTheIngredientAheadAndTellsTheOrder()
    {
        Engine.Load(1);
        StringWriter log = new();
        Console.SetOut(log);
        Program.Run("0.1");
        Ingredient food = Ingredients().Single();
        string tag = food.tag;
        food.transform.position = new Vector3(2, At("Burger").y, 0);
        Program.Run("0.1 Space");
        Assert.True(food == null && Find("Ketchup") == null);
        Assert.Contains($"Order: Ketchup on {tag} ", log.ToString());
        Program.Run("0.1 Space");
        Assert.NotNull(Find("Ketchup"));
        Program.Run("0.1");
        Assert.Null(Find("Ketchup"));
    }

    [Fact]
    public void OrderChecksEachPairOnceAndLoadsTheNextSceneWhenFull()
    {
        Engine.Load(1);
        OrdersManagement orders = Find("OrdersManagement").GetComponent<OrdersManagement>();
        orders.PutCheck("Mustard", "Tomato");
        orders.PutCheck("Ketchup", "Tomato");
        orders.PutCheck("Ketchup", "Tomato");
        Program.Run("0.1");
        Assert.Equal(1, Engine.SceneIndex);
        orders.PutCheck("Mustard", "Onion");
        Program.Run("0.1");
        Assert.Equal(2, Engine.SceneIndex);
    }

    [Fact]
    public void IngredientsSpawnInLanesAtTheUpperBoundOncePerRound()
    {
        Engine.Load(1);
        Program.Run("4.1");
        Ingredient[] spawned = Ingredients();
        Assert.Equal(new[] { "Lettuce", "Onion", "Tomato" }, spawned.Select(i => i.tag).OrderBy(t => t));
        Assert.All(spawned, i => Assert.Contains(i.transform.position.y, new[] { 3f, 2, 1, 0, -1, -2 }));
        Assert.Equal(8, spawned.Last().transform.position.x, 3);
    }

    [Fact]
    public void CollectiblesDriftLeftUntilTheRightBoundRemovesThem()
    {
        Engine.Load(1);
        Program.Run("0.1");
        Ingredient first = Ingredients().Single();
        Program.Run("1");
        Assert.Equal(6, first.transform.position.x, 3);
        Program.Run("8");
        Assert.True(first == null);
    }

    [Fact]
    public void PowerupsComeOnLevelTwoOnlyAfterRatePower()
    {
        Engine.Load(1);
        Program.Run("5.1");
        Assert.Null(Find("Powerup"));
        Engine.Load(4);
        Program.Run("5");
        Assert.Null(Find("Powerup"));
        Program.Run("0.1");
        Assert.NotNull(Find("Powerup"));
    }

    [Fact]
    public void TouchingAPowerupMakesEveryIngredientBlinkForTrapDuration()
    {
        Engine.Load(4);
        Program.Run("5.1");
        Find("Powerup").transform.position = At("Hotdog");
        Program.Run("0.1");
        Assert.Null(Find("Powerup"));
        bool[] Sprites() => Ingredients().Select(i => i.GetComponent<SpriteRenderer>().enabled).ToArray();
        bool[] before = Sprites();
        Program.Run("0.1");
        Assert.Equal(before.Select(b => !b), Sprites());
        before = Sprites();
        Program.Run("0.1");
        Assert.Equal(before, Sprites());
        Program.Run("8");
        before = Sprites();
        Program.Run("1");
        Assert.Equal(before, Sprites());
    }

    [Fact]
    public void GroundSauceDriftsAndVanishesOnHittingAPlayer()
    {
        Engine.Load(1);
        GameObject sauce = Find("GroundSauce");
        Program.Run("1");
        Assert.Equal(2, sauce.transform.position.x, 3);
        sauce.transform.position = At("Burger");
        Program.Run("0.1");
        Assert.True(sauce == null);
    }

    [Fact]
    public void MenuButtonsAndSplashesLeadFromSceneToScene()
    {
        Engine.Load(0);
        Program.Run("5");
        Program.Run("click startLvl2");
        Assert.Equal(4, Engine.SceneIndex);
        Engine.Load(0);
        Program.Run("click startLvl1");
        Assert.Equal(1, Engine.SceneIndex);
        Engine.Load(2);
        Program.Run("4");
        Assert.Equal(2, Engine.SceneIndex);
        Program.Run("0.1");
        Assert.Equal(4, Engine.SceneIndex);
        Engine.Load(0);
        Program.Run("click Exit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void GroundGivesItsBoundariesAndLaneOffsets()
    {
        Engine.Load(1);
        MainGround ground = Find("MainGround").GetComponent<MainGround>();
        Assert.Equal(-8, ground.GetLeftBoundry().x);
        Assert.Equal(8, ground.GetRightBoundaryX());
        Assert.Equal(new float[] { 0, 1, 2, 3, 4, 5 }, ground.GetSections());
    }
}
