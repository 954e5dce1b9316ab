using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using ExcelDataReader;
using UnityEngine;

/// <summary>
/// Helpers shared by the whole game: reading the data files, number display, board and price
/// arithmetic, random picks and copies.
/// </summary>
public static class utils
{
    /// <summary>
    /// The board (gameManager.mapGrids): 5 rows of 10 columns, indexed [row][column].
    /// </summary>
    const int mapRows = 5;
    const int mapColumns = 10;

    static readonly string[] numberUnits = { "", "K", "M", "B", "T" };

    /// <summary>
    /// Reads the first sheet of an .xlsx file in the streaming assets, one list of cell strings
    /// per row. Empty cells read as "", and a row ends at its last non-empty cell, so rows differ
    /// in length and an empty row is an empty list (rows keep their places).
    /// </summary>
    public static List<List<string>> loadData(string file)
    {
        // The reader's default fallback encoding is code page 1252, which .NET only has once the
        // code page provider is registered.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        List<List<string>> rows = new List<List<string>>();
        using (FileStream stream = File.Open(Application.streamingAssetsPath + "/" + file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
        {
            while (reader.Read())
            {
                List<string> row = new List<string>();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    object value = reader.GetValue(i);
                    // Numbers are written in the current culture, the one float.Parse reads them
                    // back in.
                    row.Add(value == null ? "" : Convert.ToString(value));
                }
                // Every row comes padded to the widest row of the sheet; a stats row must not
                // end in empty cells, since each of its cells is parsed as a number.
                while (row.Count > 0 && row[row.Count - 1] == "")
                {
                    row.RemoveAt(row.Count - 1);
                }
                rows.Add(row);
            }
        }
        return rows;
    }

    /// <summary>
    /// The whole text of a file in the streaming assets (the JSON texts and the save).
    /// </summary>
    public static string ReadJsonData(string file)
    {
        return File.ReadAllText(Application.streamingAssetsPath + "/" + file);
    }

    /// <summary>
    /// A number as shown to the player. shorten writes thousands as K, millions as M and so on,
    /// with two decimals at most (1250 is "1.25K"); noDecimals drops the decimals of a number
    /// that is not shortened, otherwise it keeps two at most. Dropped digits are rounded up when
    /// roundUp is set (prices and costs, so the player never sees less than is charged) and down
    /// otherwise (gains and stacks).
    /// </summary>
    public static string floatToStr(float value, bool shorten, bool noDecimals, bool roundUp = false)
    {
        double magnitude = Math.Abs((double)value);
        int unit = 0;
        if (shorten)
        {
            while (magnitude >= 1000 && unit < numberUnits.Length - 1)
            {
                magnitude /= 1000;
                unit++;
            }
        }
        double scale = (noDecimals && unit == 0) ? 1 : 100;
        double scaled = magnitude * scale;
        // A float is only good to about 7 digits, so 0.15f * 100 is not quite 15; a slip that
        // small must not round to the next value.
        double slip = 1e-5 * Math.Max(1, scaled);
        scaled = roundUp ? Math.Ceiling(scaled - slip) : Math.Floor(scaled + slip);
        double shown = scaled / scale;
        // Rounding up can reach the next unit (999.999 shows as 1K, not 1000).
        if (shorten && shown >= 1000 && unit < numberUnits.Length - 1)
        {
            shown /= 1000;
            unit++;
        }
        string sign = (value < 0 && shown > 0) ? "-" : "";
        return sign + Math.Abs(shown).ToString("0.##") + numberUnits[unit];
    }

    /// <summary>
    /// The shop price of a runic of the given tier: (tier+1)^2, as placeableObject.calculatePrice
    /// (tier 1 costs 4, tier 2 costs 9).
    /// </summary>
    public static int calculatePrice(int tier)
    {
        return (tier + 1) * (tier + 1);
    }

    /// <summary>
    /// Picks a tier from a roll of 0 to 99 and the per-tier chances in percent (tier 1 first):
    /// the roll falls in the tier whose running total of chances first passes it. Tiers count
    /// from 1; when the chances add up to less than the roll, the result is chance.Length + 1,
    /// which the callers treat as an error.
    /// </summary>
    public static int decideTier(int roll, float[] chance)
    {
        float reached = 0;
        for (int i = 0; i < chance.Length; i++)
        {
            reached += chance[i];
            if (roll < reached)
            {
                return i + 1;
            }
        }
        return chance.Length + 1;
    }

    /// <summary>
    /// The board cell at offset {dx, dy} from the cell {x, y}, as {row, column} for
    /// gameManager.mapGrids[row][column]; {-1, -1} when it is off the board.
    /// </summary>
    public static int[] calculateEffectGrid(int[] offset, int[] current)
    {
        int column = current[0] + offset[0];
        int row = current[1] + offset[1];
        if (row < 0 || row >= mapRows || column < 0 || column >= mapColumns)
        {
            return new int[] { -1, -1 };
        }
        return new int[] { row, column };
    }

    /// <summary>
    /// Distance on the board's plane: depth (z) is left out, as pieces, shots and enemies sit at
    /// different depths.
    /// </summary>
    public static float distanceFrom(Vector3 a, Vector3 b)
    {
        float dx = a.x - b.x;
        float dy = a.y - b.y;
        return (float)Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// The point of the board's plane (z = 0) under a screen position.
    /// </summary>
    public static Vector3 mouse2World(Camera camera, Vector3 screenPosition)
    {
        Vector3 world = camera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, -camera.transform.position.z));
        world.z = 0;
        return world;
    }

    /// <summary>
    /// Destroys every child of parent (at the end of the frame, as Destroy does).
    /// </summary>
    public static void destroyChildren(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Up to count elements of source at distinct places, in random order; source is left as it
    /// is.
    /// </summary>
    public static List<T> GetRandomElements<T>(List<T> source, int count)
    {
        List<T> left = new List<T>(source);
        List<T> picked = new List<T>();
        while (picked.Count < count && left.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, left.Count);
            picked.Add(left[index]);
            left.RemoveAt(index);
        }
        return picked;
    }

    /// <summary>
    /// A copy of original that shares no changeable state with it: lists, arrays and plain
    /// objects are copied all the way down. Unity objects it points at (a power's source, a
    /// card's runicData, sprites) stay shared, as in Unity's own copies; a ScriptableObject passed
    /// itself (a power) is copied through Instantiate.
    /// </summary>
    public static T DeepCopy<T>(T original)
    {
        return (T)copyOf(original, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), true);
    }

    static object copyOf(object value, Dictionary<object, object> copies, bool isRoot)
    {
        if (value is null)
        {
            return null;
        }
        Type type = value.GetType();
        if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate || value is Type || isComparer(type))
        {
            return value;
        }
        object copy;
        if (copies.TryGetValue(value, out copy))
        {
            return copy;
        }
        if (value is UnityEngine.Object)
        {
            if (!isRoot || !(value is ScriptableObject))
            {
                return value;
            }
            copy = UnityEngine.Object.Instantiate((UnityEngine.Object)value);
            copies[value] = copy;
            // Only the game's own fields are copied; the engine keeps its own bookkeeping.
            copyFields(value, copy, copies, true);
            return copy;
        }
        if (type.IsArray)
        {
            Array array = (Array)value;
            Array arrayCopy = (Array)array.Clone();
            copies[value] = arrayCopy;
            if (!type.GetElementType().IsPrimitive)
            {
                int[] index = new int[array.Rank];
                for (int i = 0; i < array.Length; i++)
                {
                    int rest = i;
                    for (int d = array.Rank - 1; d >= 0; d--)
                    {
                        index[d] = array.GetLowerBound(d) + rest % array.GetLength(d);
                        rest /= array.GetLength(d);
                    }
                    arrayCopy.SetValue(copyOf(array.GetValue(index), copies, false), index);
                }
            }
            return arrayCopy;
        }
        copy = RuntimeHelpers.GetUninitializedObject(type);
        if (!type.IsValueType)
        {
            copies[value] = copy;
        }
        copyFields(value, copy, copies, false);
        return copy;
    }

    static void copyFields(object from, object to, Dictionary<object, object> copies, bool gameFieldsOnly)
    {
        for (Type t = from.GetType(); t != null; t = t.BaseType)
        {
            if (gameFieldsOnly && t.Assembly == typeof(UnityEngine.Object).Assembly)
            {
                break;
            }
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                f.SetValue(to, copyOf(f.GetValue(from), copies, false));
            }
        }
    }

    /// <summary>
    /// Comparers (a dictionary's, a sorted list's) hold no state of their own and stay shared.
    /// </summary>
    static bool isComparer(Type type)
    {
        if (typeof(IEqualityComparer).IsAssignableFrom(type) || typeof(IComparer).IsAssignableFrom(type))
        {
            return true;
        }
        foreach (Type i in type.GetInterfaces())
        {
            if (i.IsGenericType && (i.GetGenericTypeDefinition() == typeof(IEqualityComparer<>) || i.GetGenericTypeDefinition() == typeof(IComparer<>)))
            {
                return true;
            }
        }
        return false;
    }
}
