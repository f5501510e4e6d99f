/*
 * Covers helper utilities: shortest paths on the tower editor grid, the colour-tag wrapping a
 * label applies to its text, grid cleanup and button sprites, and a viewport camera fitted to a
 * framed part of the screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests
{
    static List<MagicTowerEditorItem> Grid(System.Func<int, int, bool> wall)
    {
        // Items are added row by row, so item (x, y) sits at index y·TowerWidth + x; the predicate
        // marks walls.
        var grid = new List<MagicTowerEditorItem>();
        for (int y = 0; y < MagicTowerUtils.TowerHeight; y++)
            for (int x = 0; x < MagicTowerUtils.TowerWidth; x++)
                grid.Add(new MagicTowerEditorItem { x = x, y = y, canMoveTo = !wall(x, y) });
        return grid;
    }

    [Fact]
    public void TowerPathGoesAroundAWallAndNoneReachesAWalledOffSquare()
    {
        // a wall down column 5 with one gap at the bottom row
        var grid = Grid((x, y) => x == 5 && y < 10);
        // The path must end at the target, step only on open squares one orthogonal step at a
        // time, and pass the gap at (5, 10).
        var path = MagicTowerEditorUtils.FindingPath(grid, 0, 0, 10, 0);
        Assert.Equal((10, 0), (path.Last().x, path.Last().y));
        Assert.All(path, p => Assert.True(p.canMoveTo));
        Assert.Contains(path, p => p.x == 5 && p.y == 10);
        for (int i = 1; i < path.Count; i++)
            Assert.Equal(1, System.Math.Abs(path[i].x - path[i - 1].x) + System.Math.Abs(path[i].y - path[i - 1].y));

        // the shortest way round a wall down column 2 and a block at (4, 0) takes 9 steps
        var bend = Grid((x, y) => x == 2 && y >= 1 && y <= 6 || x == 4 && y == 0);
        // 9 is the Manhattan distance 3 + 6, through the gap at (2, 0): (1,0), (2,0), (3,0), then
        // (3,1) to (3,6), so the list holds the target but not the start.
        Assert.Equal(9, MagicTowerEditorUtils.FindingPath(bend, 0, 0, 3, 6).Count);

        var closed = Grid((x, y) => x == 5);
        Assert.Empty(MagicTowerEditorUtils.FindingPath(closed, 0, 0, 10, 0));
        Assert.NotEmpty(MagicTowerEditorUtils.GenerateAllRoads(grid, 0, 0, 10, 0));
    }

    [Fact]
    public void LabelTextPassesThroughTheColourTagParser()
    {
        World.Start();
        var label = new GameObject("label").AddComponent<UILabel>();
        label.text = "[FF0000]red[-] x";
        Assert.Equal("[c][FF0000]red[-][/c] x", label.text);
        // nested colours get one pair; an open colour is closed at the end
        label.text = "[FF0000]a[00FF00AA]b[-]c[-]";
        Assert.Equal("[c][FF0000]a[00FF00AA]b[-]c[-][/c]", label.text);
        label.text = "[00FF00]open";
        Assert.Equal("[c][00FF00]open[/c]", label.text);
        // Text already passed through IgnoreColorTint still ends with a single [c] pair.
        label.text = NguiUtils.IgnoreColorTint("[FF0000]x[-]");
        Assert.Equal("[c][FF0000]x[-][/c]", label.text);
    }

    [Fact]
    public void GridCleaningAndButtonSprites()
    {
        var grid = new GameObject("grid");
        for (int i = 0; i < 3; i++) new GameObject("cell" + i).transform.parent = grid.transform;
        NguiUtils.CleanGrid(grid);
        NguiUtils.CleanGrid(null);
        Assert.Equal(0, grid.transform.childCount);

        var button = new GameObject("button").AddComponent<UIButton>();
        NguiUtils.SetButtonSprite(button, "ok");
        Assert.Equal(new[] { "ok", "ok", "ok", "ok" }, new[] { button.normalSprite, button.hoverSprite, button.pressedSprite, button.disabledSprite });
    }

    [Fact]
    public void ViewportFitsTheFramedScreenAreaAndTurnsOffWhenItsMarkerHides()
    {
        // Screen size is static, so it is restored in finally for later tests.
        int w = Screen.width, h = Screen.height;
        Screen.width = 400;
        Screen.height = 800;
        try
        {
            var view = new GameObject("view").AddComponent<UIViewport>();
            view.sourceCamera = null;
            var ui = new GameObject("Camera-UI").AddComponent<Camera>();
            view.topLeft.position = new Vector3(-100, 100, 0);
            view.bottomRight.position = new Vector3(100, -200, 0);
            view.fullSize = 2f;
            Loop.RunFrame();
            Camera cam = view.GetComponent<Camera>();
            // After one frame the null source camera has been replaced by the Camera-UI camera.
            Assert.Same(ui, view.sourceCamera);
            // On a 400 × 800 screen the markers map one unit per pixel about the centre: x from
            // -100 to 100 is pixels 100 to 300, giving 0.25 and 0.5 of the width; y from -200 to
            // 100 is pixels 200 to 500, giving 0.25 and 0.375 of the height. The orthographic size
            // is fullSize 2 × 0.375 = 0.75.
            Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.375f), cam.rect);
            Assert.Equal(0.75f, cam.orthographicSize);
            view.topLeft.gameObject.SetActive(false);
            Loop.RunFrame();
            Assert.False(cam.enabled);
            Object.Destroy(view.gameObject);
            Object.Destroy(ui.gameObject);
        }
        finally
        {
            Screen.width = w;
            Screen.height = h;
        }
    }
}
