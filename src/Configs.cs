/*
 * Declares four config tables. Each pairs a class that holds one table's rows in static fields
 * with a row class whose properties hold one row. GameManager.LoadConfigs finds each table class
 * by its attribute and reads the row type from _itemList by reflection, and lookups go through
 * GetItem.
 */
using System.Collections.Generic;
using Framework.Config;

// Config tables, filled by ConfigLoader from the CSV files under Assets/BundleAssets/Config.

[Config(path = "Config/Hero.csv")]
public class HeroConfig
{
    /// <summary>
    /// Keyed by id and null until the table is loaded, so GetItem must not run before
    /// GameManager.LoadConfigs.
    /// </summary>
    private static Dictionary<int, HeroConfigItem> _itemDict;
    /// <summary>
    /// GameManager.LoadConfigs reads this field by name to get the row type, so renaming it or
    /// changing its List&lt;T&gt; type breaks loading.
    /// </summary>
    private static List<HeroConfigItem> _itemList;

    /// <summary>
    /// An id not in the table gives null rather than throwing, so callers must check the result.
    /// </summary>
    public static HeroConfigItem GetItem(int id)
    {
        return _itemDict.TryGetValue(id, out var item) ? item : null;
    }
}

public class HeroConfigItem
{
    public int id { get; set; }
    public string name { get; set; }
    public string anim { get; set; }
}

[Config(path = "Config/Mission.csv")]
public class MissionConfig
{
    private static Dictionary<int, MissionConfigItem> _itemDict;
    private static List<MissionConfigItem> _itemList;

    public static MissionConfigItem GetItem(int id)
    {
        return _itemDict.TryGetValue(id, out var item) ? item : null;
    }
}

public class MissionConfigItem
{
    public int id { get; set; }
    public string name { get; set; }
    public string desc { get; set; }
}

[Config(path = "Config/Value.csv")]
public class ValueConfig
{
    private static Dictionary<int, ValueConfigItem> _itemDict;
    private static List<ValueConfigItem> _itemList;

    public static ValueConfigItem GetItem(int id)
    {
        return _itemDict.TryGetValue(id, out var item) ? item : null;
    }
}

public class ValueConfigItem
{
    public int id { get; set; }
    public int[] value3 { get; set; }
}

[Config(path = "Config/Pvpmonth.csv")]
public class PvpmonthConfig
{
    private static Dictionary<int, PvpmonthConfigItem> _itemDict;
    private static List<PvpmonthConfigItem> _itemList;

    public static PvpmonthConfigItem GetItem(int id)
    {
        return _itemDict.TryGetValue(id, out var item) ? item : null;
    }
}

public class PvpmonthConfigItem
{
    public int id { get; set; }
    public int[] reward { get; set; }
}
