// The start: does the Unity player's part. It builds the build's scenes in code, as the scene files
// hold them (art left out), and runs frames from the keys typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Build();
        Engine.Load(0);
        Show();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            if (Run(line))
            {
                Show();
            }
            else
            {
                Console.WriteLine("cannot read: " + line);
            }
        }
    }

    /// <summary>
    /// The build's scene list: 0 menu, 1 level 1, 2 and 3 splashes, 4 level 2.
    /// </summary>
    public static void Build()
    {
        Engine.Scenes = new List<Action> { () => Splash(1), () => Level(1, 2), () => Splash(4), () => Splash(0), () => Level(2, 3) };
    }

    /// <summary>
    /// Runs one typed command; false for a line that can't be read.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            Engine.Objects.ToList().ForEach(o => o.SendMessage(words[1]));
            Engine.Frame(0.1f);
            return true;
        }

        List<KeyCode> keys = new List<KeyCode>();
        if (words.Length == 0 || !float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            return false;
        }
        foreach (string word in words.Skip(1))
        {
            if (!Enum.TryParse(word, out KeyCode key) || !Enum.IsDefined(key))
            {
                return false;
            }
            keys.Add(key);
        }

        Engine.Held.UnionWith(keys);
        for (int frame = 0; frame < Math.Round(seconds * 10) && !Engine.Quit; frame++)
        {
            Engine.Frame(0.1f);
        }
        Engine.Held.Clear();
        return true;
    }

    private static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneIndex);
        foreach (GameObject o in Engine.Objects.Where(o => o.GetComponent<Renderer>() != null || o.GetComponent<Collider2D>() != null))
        {
            Vector3 p = o.transform.position;
            string hidden = o.GetComponent<Renderer>()?.enabled == false ? " hidden" : "";
            Console.WriteLine(FormattableString.Invariant($"  {o.name} ({p.x:0.0}, {p.y:0.0}){hidden}"));
        }
    }

    private static void Splash(int next)
    {
        Engine.Spawn("Screen", 0, 0).AddComponent<LoadScene1>().Set("sceneNumber", next);
    }

    private static void Level(int lvl, int next)
    {
        MainGround ground = Engine.Spawn("MainGround", 0, 0).AddComponent<MainGround>();
        ground.gameObject.AddComponent<SpriteRenderer>().size = new Vector3(16, 6, 0);
        GameObject upperBound = Engine.Spawn("UpperBound", 8, 3);
        GameObject lowerBound = Engine.Spawn("LowerBound", 8, -3);
        Box(Engine.Spawn("RightBound", -9, 0), 1, 8, false).gameObject.tag = "RightBound";
        InputManager input = Engine.Spawn("InputManager", 0, 0).AddComponent<InputManager>();
        Burger burger = Player<Burger, Ketchup>(0, 1, input, ground);
        Hotdog hotdog = Player<Hotdog, Mustard>(1, -1, input, ground);
        OrdersManagement orders = Engine.Spawn("OrdersManagement", 0, 0).AddComponent<OrdersManagement>()
            .Set("sauces", new List<string> { "Ketchup", "Mustard" })
            .Set("ingredients", new List<string> { "Tomato", lvl == 1 ? "Onion" : "Lettuce" })
            .Set("nextScene", next);
        List<GameObject> food = new[] { "Tomato", "Onion", "Lettuce" }
            .Select(n => Prefab<Ingredient>(n).Set("trapDuration", 3f).Set("fadingRate", 0.5f).gameObject).ToList();
        List<GameObject> powers = new List<GameObject>();
        if (lvl == 2)
        {
            powers.Add(Prefab<Powerup>("Powerup").gameObject);
        }
        Engine.Spawn("CollectibleManagement", 0, 0).AddComponent<CollectibleManagement>()
            .Set("upperBound", upperBound).Set("lowerBound", lowerBound).Set("orderManager", orders)
            .Set("numSections", 6).Set("lvl", lvl).Set("rate", 2f).Set("ratePower", 5f)
            .Set("burger", burger).Set("hotdog", hotdog).Set("food", food).Set("powers", powers);
        Box(Engine.Spawn("GroundSauce", 4, -2), 1, 1, true).gameObject.AddComponent<GroundSauce>();
    }

    /// <summary>
    /// A player at the left with a trigger box and its sauce, whose spray is tagged with the sauce's name.
    /// </summary>
    private static TPlayer Player<TPlayer, TSauce>(int index, float y, InputManager input, MainGround ground)
        where TPlayer : PlayerController, new() where TSauce : SauceController, new()
    {
        GameObject player = Engine.Spawn(typeof(TPlayer).Name, -6, y);
        Box(player, 1, 1, true);
        GameObject spray = new GameObject(typeof(TSauce).Name) { tag = typeof(TSauce).Name };
        spray.AddComponent<Renderer>();
        TSauce sauce = player.AddComponent<TSauce>().Set("sprayPrefab", spray.AddComponent<ParticleSystem>());
        return player.AddComponent<TPlayer>().Set("index", index).Set("inputManager", input).Set("sauce", sauce).Set("ground", ground);
    }

    /// <summary>
    /// A prefab, not live, tagged with its name, with a sprite and a solid box.
    /// </summary>
    private static T Prefab<T>(string name) where T : Component, new()
    {
        GameObject prefab = new GameObject(name) { tag = name };
        prefab.AddComponent<SpriteRenderer>();
        Box(prefab, 1, 1, false);
        return prefab.AddComponent<T>();
    }

    private static BoxCollider2D Box(GameObject o, float width, float height, bool trigger)
    {
        BoxCollider2D box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }
}
