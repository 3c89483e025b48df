/*
 * Turns text rows into live GameObjects in two passes. The first pass makes one object per row,
 * parents it by indent, adds the listed components and stores their assignments as text. The
 * second pass applies the assignments only after every row exists, so a field can name an object
 * from a later row, such as a prefab at the end of the table. Set picks a field (private ones too,
 * up the base types) or else a public property. Parse converts the text to that member's type, and
 * Wire hooks event fields to methods. FillAssets then gives every remaining empty AudioClip or
 * Sprite field a blank asset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Builds a scene from rows that hold what a scene file would: "  -Name: Type field=value ...; Type".
/// Two spaces of indent a level make a row the child of the row above it; '-' starts the object
/// inactive and '*' makes a root row a prefab. A value is a number, a word, x:y[:z], the name of an
/// object (or of its component of the field's type), a list split by ',', or Object.Method for an
/// event. AudioClip and Sprite fields left empty get a blank asset named after the field.
/// </summary>
public static class SceneTable
{
    /// <summary>
    /// Used with DeclaredOnly while walking base types, because a private field declared in a base
    /// class is not returned when asking the derived type.
    /// </summary>
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Short type name to Component type, drawn from the engine's assembly, the game's and this
    /// one's. GroupBy keeps source order, so when two types share a name the one from the earlier
    /// assembly in that list wins.
    /// </summary>
    private static readonly Dictionary<string, Type> Types = new[] { typeof(GameObject), typeof(GameUIController), typeof(SceneTable) }
        .SelectMany(t => t.Assembly.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t))
        .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

    public static void Build(IEnumerable<string> rows)
    {
        List<GameObject> objects = new List<GameObject>();
        List<KeyValuePair<Component, string[]>> fields = new List<KeyValuePair<Component, string[]>>();
        Stack<Transform> parents = new Stack<Transform>();
        foreach (string row in rows)
        {
            // Indent depth is the leading whitespace over two: "    LoadingBar" gives 4 / 2 = 2.
            // An odd extra space rounds down.
            int depth = (row.Length - row.TrimStart().Length) / 2;
            // Splits only at the first colon, so values such as "anchoredPosition=0:-150" stay
            // whole in the component part.
            string[] parts = row.Trim().Split(new[] { ':' }, 2);
            string name = parts[0].TrimStart('-', '*');
            GameObject go = new GameObject(name);
            while (parents.Count > depth) parents.Pop();
            // After the pops the stack holds at most depth ancestors. A depth-0 row gets no parent
            // and becomes a scene root. A row indented two levels past the previous row still
            // becomes that row's child, because only existing entries can be peeked.
            if (parents.Count > 0) go.transform.parent = parents.Peek();
            parents.Push(go.transform);
            objects.Add(go);
            foreach (string spec in parts.Length > 1 ? parts[1].Split(';') : new string[0])
            {
                string[] words = spec.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // An unknown type word throws KeyNotFoundException. An empty spec, as after a
                // trailing ';', has no words and throws IndexOutOfRange.
                Type type = Types[words[0]];
                // A type that the object already has, or that is listed twice, reuses one
                // component, and its assignments all go to that component.
                Component c = go.GetComponent(type) ?? go.AddComponent(type);
                // Kept as text until every object exists, because values may name objects from
                // rows not yet read.
                fields.Add(new KeyValuePair<Component, string[]>(c, words.Skip(1).ToArray()));
            }
            // The flags are whatever TrimStart removed from the front, so "-*Name" gives "-*".
            string flags = parts[0].Substring(0, parts[0].Length - name.Length);
            // Deactivated only after its components are added; later child rows are still parented
            // to it.
            if (flags.Contains('-')) go.SetActive(false);
            if (flags.Contains('*')) EngineHost.MakePrefab(go);
        }
        foreach (KeyValuePair<Component, string[]> entry in fields)
        {
            foreach (string assignment in entry.Value)
            {
                string[] kv = assignment.Split(new[] { '=' }, 2);
                // Assignments are split at spaces, so a value can't contain one ("text=Victory!"
                // is one word). The first '=' splits name from value, and a word with no '='
                // throws on kv[1].
                Set(entry.Key, kv[0], kv[1], objects);
            }
            // Runs after the row's own assignments, so only fields still empty get blank assets.
            FillAssets(entry.Key);
        }
    }

    private static void Set(Component c, string member, string value, List<GameObject> objects)
    {
        // Fields win over properties of the same name. A name that matches no field, such as
        // Image's fillAmount, falls through to the property.
        FieldInfo field = Field(c.GetType(), member);
        if (field != null)
        {
            // An event field is not replaced: listeners are added to the event object the
            // component already holds.
            if (typeof(UnityEvent).IsAssignableFrom(field.FieldType)) Wire((UnityEvent)field.GetValue(c), value, objects);
            else field.SetValue(c, Parse(field.FieldType, value, objects));
            return;
        }
        PropertyInfo property = c.GetType().GetProperty(member);
        // Only public properties are found. A name that matches neither a field nor a public
        // property leaves property null, and this line throws.
        property.SetValue(c, Parse(property.PropertyType, value, objects));
    }

    /// <summary>"Target.Method" calls that public method on the target object's component.</summary>
    private static void Wire(UnityEvent unityEvent, string value, List<GameObject> objects)
    {
        // Splits at the last dot: "UI.OnNextClicked" gives target "UI" and method "OnNextClicked",
        // and "3.OnClick" gives target "3".
        int dot = value.LastIndexOf('.');
        string method = value.Substring(dot + 1);
        // Takes the first component, in GetComponents order, that has a public parameterless
        // method of that name. First throws when no component has one.
        Component receiver = Named(value.Substring(0, dot), objects).GetComponents<Component>()
            .First(r => r.GetType().GetMethod(method, Type.EmptyTypes) != null);
        MethodInfo call = receiver.GetType().GetMethod(method, Type.EmptyTypes);
        // The method is looked up once here, and the listener calls it on that component through
        // reflection each time the event fires.
        unityEvent.AddListener(() => call.Invoke(receiver, null));
    }

    private static object Parse(Type type, string value, List<GameObject> objects)
    {
        // A list value becomes one item per comma-separated part: "_team=Guard1,Guard2" gives two
        // items, each parsed as the element type.
        if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
        {
            Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            object[] items = value.Split(',').Select(v => Parse(item, v, objects)).ToArray();
            // Copying the object[] into an array of the element type casts each item.
            Array array = Array.CreateInstance(item, items.Length);
            Array.Copy(items, array, items.Length);
            // A List<T> is built through its IEnumerable<T> constructor from that typed array.
            return type.IsArray ? array : Activator.CreateInstance(type, array);
        }
        if (type == typeof(GameObject)) return Named(value, objects);
        // Takes the named object's component of the field's type, so
        // "_endLevelPanel=EndLevelPanel" and "_endLevelUiController=EndLevelPanel" reach one
        // object through two types.
        if (typeof(Component).IsAssignableFrom(type)) return Named(value, objects).GetComponent(type);
        // Any other asset type gets a fresh blank asset named by the text:
        // "_audioClips=eating,putSpoon" makes two clips named eating and putSpoon.
        if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return Asset(type, value);
        if (type == typeof(Vector3) || type == typeof(Vector2))
        {
            // The appended 0 fills a missing z, so "-3:0" gives v = [-3, 0, 0]. For a Vector2 the
            // extra entries are ignored.
            float[] v = value.Split(':').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).Concat(new[] { 0f }).ToArray();
            return type == typeof(Vector3) ? (object)new Vector3(v[0], v[1], v[2]) : new Vector2(v[0], v[1]);
        }
        // Numbers, words and flags go through Convert with the invariant culture, so "1.5" parses
        // the same in every locale.
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    private static void FillAssets(Component c)
    {
        // Climbs from the component's class until it reaches the engine's own classes, so only
        // game-declared fields are filled, one class level at a time so that private base fields
        // are seen.
        for (Type t = c.GetType(); t.Assembly != typeof(Component).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
            {
                // The asset is named after the field without its leading underscores, so a field
                // _x that is left empty gets an asset named x.
                if ((f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Sprite)) && f.GetValue(c) == null)
                    f.SetValue(c, Asset(f.FieldType, f.Name.TrimStart('_')));
            }
        }
    }

    private static object Asset(Type type, string name)
    {
        UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }

    private static GameObject Named(string name, List<GameObject> objects)
    {
        // Only objects from this Build call are searched, and the earliest row with the name wins.
        // A name with no row throws InvalidOperationException.
        return objects.First(o => o.name == name);
    }

    private static FieldInfo Field(Type type, string name)
    {
        // The nearest declaration wins, so a field in a derived class hides a base field of the
        // same name.
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        return null;
    }
}
