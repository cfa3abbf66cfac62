/*
 * Checks assorted tools and helpers: the debug-only store panel, cube dragging, quad UVs logged at
 * Start, grid neighbours, direction inversion and small utilities.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ToolTests : Scene {
    [Fact]
    public void StoreTestPanelIsOnlyInTheDevelopmentBuild() {
        Assert.Null(GameObject.Find("StoreTestGui"));
        // Outside a debug build no OnGUI has recorded any label or button.
        Assert.Empty(PlayerLoop.gui);
        Debug.isDebugBuild = true;
        Host.Load();
        Assert.NotNull(GameObject.Find("StoreTestGui"));
        Assert.Contains("(Buy)", PlayerLoop.gui);
    }

    [Fact]
    public void DragTurnsTheCubeAndItsNeighbourThenBothSettle() {
        Transform cube1 = GameObject.Find("Cube1").transform, cube2 = GameObject.Find("Cube2").transform;
        Run("drag Cube1 40");
        // The dragged cube turns further about x than its neighbour, which still turns by more
        // than 0.001.
        Assert.True(cube1.rotation.x > cube2.rotation.x && cube2.rotation.x > 0.001f);
        Run("wait 2");
        // After 2 s both settle back to the identity rotation, w being 1 to four decimal places.
        Assert.Equal(1, cube1.rotation.w, 4);
        Assert.Equal(1, cube2.rotation.w, 4);
        Run("drag Cube1 -40");
        Assert.True(cube1.rotation.x < cube2.rotation.x && cube2.rotation.x < -0.001f);
    }

    [Fact]
    public void QuadUvsAreLoggedAtStart() {
        Assert.Contains("0 (0.0, 0.0)\n1 (1.0, 0.0)\n2 (0.0, 1.0)\n3 (1.0, 1.0)\n", log.ToString());
    }

    [Fact]
    public void GridNeighboursStopAtEveryEdge() {
        // In this 3 by 2 grid cells run row by row, 0 to 2 then 3 to 5, and neighbours share an
        // edge, so corners get two and cell 4 gets three.
        Grid grid = new Grid();
        grid.columns = 3;
        grid.rows = 2;
        Assert.Equal(new int[] { 1, 3 }, grid.GetNeighbors(0));
        Assert.Equal(new int[] { 5, 1 }, grid.GetNeighbors(2));
        Assert.Equal(new int[] { 0, 4 }, grid.GetNeighbors(3));
        Assert.Equal(new int[] { 2, 4 }, grid.GetNeighbors(5));
        Assert.Equal(new int[] { 1, 5, 3 }, grid.GetNeighbors(4));
        // Coord gives 1 and 2 for 3 and 5, which are 5 / 3 and 5 % 3.
        Assert.Equal(new int[] { 1, 2 }, Grid.Coord(3, 5));
    }

    [Fact]
    public void DirectionsInvert() {
        Assert.Same(Direction.S, Direction.N.Invert());
        Assert.Same(Direction.N, Direction.S.Invert());
        Assert.Same(Direction.W, Direction.E.Invert());
        Assert.Same(Direction.E, Direction.W.Invert());
    }

    [Fact]
    public void Helpers() {
        Assert.False(ArrayUtils.HasAny(new int[] { 1, 2 }, x => x > 5));
        Assert.True(ArrayUtils.HasAny(new int[] { 1, 2 }, x => x > 1));
        Assert.True(ArrayUtils.HasAny(new string[] { "a", null }, x => x == null));
        // Replace takes name and value pairs; x comes last with no value, so :x stays.
        Assert.Equal("Hi Bob :x", Utils.Replace("Hi :name :x", "name", "Bob", "x"));
        Assert.Equal("[a=1, b=]", Utils.ToString(new Dictionary<string, string> { { "a", "1" }, { "b", "" } }));
        Assert.Equal("[]", Utils.ToString(new Dictionary<string, string>()));
        Assert.Equal(-10, new Vector3(1, 2, 3).SetZ(-10).z);
        Assert.Equal(0.9f, GuiUtils.ComputeScreenRatio());
        // With the stub's 1280 by 800 screen the ratio is 0.9, and 576 is half of 1280 × 0.9.
        Assert.Equal(576, GuiUtils.GetScreenCenter(Object.FindObjectOfType(typeof(UIRoot)) as UIRoot).x);

        GameObject root = GameObject.Find("UI Root");
        Utils.CleanUp(root);
        // No frame runs in between, so CleanUp has removed the root's children at once;
        // enumerating a Transform yields its children.
        Assert.Empty(root.transform);
    }
}
