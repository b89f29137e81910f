/*
 * Checks PanelManager's sorting orders, its reuse of already open panels, close bookkeeping and a
 * panel type with no prefab. It also checks that AssetManifest rebuilds its dictionary through the
 * serialization callbacks. The sorting fact depends on CloseAll running before the OpenPanel
 * calls.
 */
using System.Collections.Generic;
using Framework.Bundle;
using Framework.UI;
using UnityEngine;
using Xunit;

public class PanelManagerTests
{
    /// <summary>
    /// An empty UIPanel subclass used as a type that has no prefab to load.
    /// </summary>
    private class PanelWithoutPrefab : UIPanel
    {
    }

    /// <summary>
    /// Reads sortingOrder from the Canvas on the panel instance of type T.
    /// </summary>
    private static int Order<T>() where T : UIPanel
    {
        return PanelManager.inst.GetPanel<T>().GetComponent<Canvas>().sortingOrder;
    }

    [Fact]
    public void PanelsSortByLayerAndOpeningOrder()
    {
        Host.Start();
        var panels = PanelManager.inst;
        // Runs CloseAll first so the layers start empty and the first panel gets the layer base.
        panels.CloseAll();
        panels.OpenPanel<PanelTask>();
        panels.OpenPanel<PanelMail>();
        ModelMessage.inst.ShowTopMessage("hi");
        // PanelTask opens first at 1000, PanelMail next in the same layer at 1010, and the top
        // message lands in the 3000 band.
        var first = Order<PanelTask>();
        Assert.Equal(1000, first);
        Assert.Equal(first + 10, Order<PanelMail>());
        Assert.Equal(3, Order<PanelMessage>() / 1000);

        var task = panels.GetPanel<PanelTask>();
        // Reopening an open panel returns the same instance and keeps it at 1000 rather than
        // stacking it above PanelMail.
        panels.OpenPanel<PanelTask>();
        Assert.Same(task, panels.GetPanel<PanelTask>());
        Assert.Equal(first, Order<PanelTask>());

        // GetPanelNeedLoadPath is null while the panel is loaded and gives the prefab path once it
        // is closed.
        Assert.Null(panels.GetPanelNeedLoadPath<PanelTask>());
        panels.ClosePanel<PanelTask>();
        Assert.False(panels.IsOpen<PanelTask>());
        Assert.True(panels.IsOpen<PanelMail>());
        Assert.Equal("Panel/PanelTask.prefab", panels.GetPanelNeedLoadPath<PanelTask>());

        panels.CloseAll();
        Assert.False(panels.IsOpen<PanelMail>());
        Assert.False(panels.IsOpen<PanelMessage>());
        // The reopened panel was counted once, so the emptied layer starts at its base again.
        panels.OpenPanel<PanelTask>();
        Assert.Equal(first, Order<PanelTask>());
        // Closes everything again so later facts don't start with PanelTask open.
        panels.CloseAll();
    }

    [Fact]
    public void PanelWithoutPrefabOpensNothing()
    {
        Host.Start();
        var opened = new List<string>();
        // onPanelOpen is subscribed only around this call, so the list captures just this attempt.
        PanelManager.inst.onPanelOpen += opened.Add;
        PanelManager.inst.OpenPanel<PanelWithoutPrefab>();
        PanelManager.inst.onPanelOpen -= opened.Add;
        Assert.Empty(opened);
        Assert.Null(PanelManager.inst.GetPanel<PanelWithoutPrefab>());
    }

    [Fact]
    public void AssetManifestRebuildsItsDictionary()
    {
        var manifest = new AssetManifest();
        manifest.assetManifestDict["a.png"] = "ui";
        manifest.assetManifestDict["b.wav"] = "audio";
        // Clearing the dictionary between the two callbacks shows that OnAfterDeserialize restores
        // both entries from what OnBeforeSerialize kept.
        manifest.OnBeforeSerialize();
        manifest.assetManifestDict.Clear();
        manifest.OnAfterDeserialize();
        Assert.Equal(new Dictionary<string, string> { ["a.png"] = "ui", ["b.wav"] = "audio" }, manifest.assetManifestDict);
    }
}
