/*
 * Checks config loading: the game's tables as read at start, ConfigLoader filling a throwaway type
 * from hand-written sheets, and CSVReader splitting one line.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Framework.Config;
using Xunit;

public class ConfigTests
{
    private class Item
    {
        public int id { get; set; }
        public string name { get; set; }
        public string note { get; set; }
        public int[] ints { get; set; }
        public float[] floats { get; set; }
        public string[] strings { get; set; }
    }

    /// <summary>
    /// Handed to the loader as the table type; the test reads _itemDict back by that exact name
    /// through reflection.
    /// </summary>
    private class Table
    {
        private static Dictionary<int, Item> _itemDict;
        private static List<Item> _itemList;
    }

    /// <summary>
    /// Rows for column types, field names and a blank line; each test adds a row of client or
    /// server marks before its data rows.
    /// </summary>
    private const string HEADER = "int,string,string,int[],float[],string[]\nid,name,note,ints,floats,strings\n,,,,,\n";

    private static Dictionary<int, Item> Load(string content)
    {
        ConfigLoader.Load(content, typeof(Table), typeof(Item));
        return (Dictionary<int, Item>)typeof(Table).GetField("_itemDict", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    [Fact]
    public void ConfigTablesLoadAtStartFromTheirPaths()
    {
        Host.Start();
        Assert.Equal("骑士", HeroConfig.GetItem(1001).name);
        Assert.Equal("击败{0}个敌人,获得金币", MissionConfig.GetItem(1).desc);
        Assert.Equal(new[] { 100, 200, 500, 1000 }, ValueConfig.GetItem(10025).value3);
        Assert.Null(PvpmonthConfig.GetItem(99));
    }

    [Fact]
    public void LoaderReadsClientColumnsAndSkipsBadRows()
    {
        // A locale with a decimal comma still reads the sheet's dot decimals.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // Traced: the first row gives id 1 with 1|2 split on the bar; bad is dropped, the second
        // id 1 leaves name a in place, the blank row is skipped, and the server column note stays
        // null.
        var items = Load(HEADER + "client,client,server,client,client,client\n"
            + "1,a,x,1|2,1.5|2,p|q\n"
            + "bad,b,,,,\n"
            + "1,again,,,,\n"
            + ",,,,,\n"
            + "2,c,,,,\n");

        Assert.Equal(new[] { 1, 2 }, items.Keys);
        Assert.Equal("a", items[1].name);
        Assert.Null(items[1].note);
        Assert.Equal(new[] { 1, 2 }, items[1].ints);
        Assert.Equal(new[] { 1.5f, 2f }, items[1].floats);
        Assert.Equal(new[] { "p", "q" }, items[1].strings);
        Assert.Equal("c", items[2].name);

        // Without a read id column the first row stops the load.
        Assert.Empty(Load(HEADER + "server,client,,,,\n1,a,,,,\n"));
    }

    [Fact]
    public void CsvQuotedCellsHoldCommasAndQuotes()
    {
        var cells = new List<string> { "kept" };
        // The final comma gives an empty last cell, and kept shows that cells are appended to the
        // list, not put in place of it.
        CSVReader.ParseLine("a,\"b,c\",\"say \"\"hi\"\"\",", cells);
        Assert.Equal(new[] { "kept", "a", "b,c", "say \"hi\"", "" }, cells);
    }
}
