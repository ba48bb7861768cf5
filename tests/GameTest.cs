using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays example/'s scenes; tests run one at a time, since the scripts keep static state.
public abstract class GameTest
{
    static readonly List<(FieldInfo field, object value)> Saved = new List<(FieldInfo, object)>();
    protected readonly StringWriter Log = new StringWriter();

    static GameTest()
    {
        List<Type> types = new List<Type>(typeof(Movement).Assembly.GetTypes()) { typeof(Time), typeof(Engine) };
        foreach (Type type in types)
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!type.ContainsGenericParameters && !field.IsLiteral && !field.IsInitOnly)
                    Saved.Add((field, Copy(field.GetValue(null))));
    }

    // Static fields keep their values across scene loads, so each test starts from their first values.
    protected GameTest()
    {
        foreach ((FieldInfo field, object value) in Saved)
            field.SetValue(null, Copy(value));
        Input.axes.Clear();
        Console.SetOut(Log);
    }

    static object Copy(object value) => value is Array array ? array.Clone() : value;

    protected static void Play(string scene)
    {
        Host.Begin(scene);
        Host.Frames(1);
    }

    protected static GameObject Find(string name) => Host.Find(name);

    protected static Vector3 Pos(string name) => Find(name).transform.position;

    protected static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    protected static List<GameObject> All(string name)
    {
        return Engine.objects.FindAll(g => g.name == name);
    }

    protected static void Until(Func<bool> done, int most = 600)
    {
        for (int i = 0; i < most && !done(); i++)
            Host.Frames(1);
        Assert.True(done());
    }

    // Takes every capped upgrade of the categories up to lastCategory to its cap, as Movement.Shuffle checks them.
    protected static void ReachCaps(int lastCategory)
    {
        int[,] caps = { { 1, 2, 22 }, { 1, 4, 9 }, { 1, 5, 10 }, { 1, 6, 10 }, { 2, 1, 5 }, { 2, 2, 4 }, { 2, 3, 4 }, { 2, 4, 2 }, { 3, 2, 4 }, { 3, 3, 2 }, { 3, 4, 4 }, { 3, 5, 4 } };
        for (int i = 0; i < caps.GetLength(0); i++)
            if (caps[i, 0] <= lastCategory)
                Upgrading.upg[caps[i, 0], caps[i, 1]] = caps[i, 2];
    }

    // Offers the upgrade on the first button, as a level-up does, and presses it.
    protected static void Pick(int category, int type)
    {
        Movement.UpgradeCategory1 = category;
        Movement.UpgradeType1 = type;
        Find("Upgrade1").SetActive(true);
        Host.Frames(1);
        Assert.True(Host.Click("Upgrade1"));
    }

    // Clones one of the arena's prefabs, as NdMapGenerator does.
    protected static GameObject Spawn(Func<NdMapGenerator, GameObject> prefab, float x, float y)
    {
        return UnityEngine.Object.Instantiate(prefab(Find("NdMapGenerator").GetComponent<NdMapGenerator>()), new Vector3(x, y, -0.5f), Quaternion.identity);
    }

    protected static float Distance(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, 0).magnitude;
}
