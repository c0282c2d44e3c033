/*
 * Builds CTableView tables in code and checks the rows they show, the pictures they load, the rows
 * they save for the next start and the friend buttons. Table creates the camera, an inactive cell
 * prefab, and the view with its delegate, then calls Init. Rows come as a JSON array of string
 * fields made by Row: one with a picture that loads, one with an empty picture and one with a
 * missing picture.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TableViewTests : EngineTest
{
    /// <summary>
    /// A file URI of blank.png beside the test assembly, so the first row's picture can load.
    /// </summary>
    static readonly string Blank = new Uri(Path.Combine(AppContext.BaseDirectory, "blank.png")).AbsoluteUri;

    static readonly string Rows = "[" + Row("Ann", "30", "1", "u1", Blank) + "," + Row("Ben", "20", "2", "u2", "")
        + "," + Row("Cy", "10", "3", "u3", "file:///missing.png") + "]";

    static string Row(string name, string score, string rank, string userId, string picture)
    {
        // Values are pasted in without escaping, so none may contain a quote or a backslash.
        return "{\"Name\":\"" + name + "\",\"Score\":\"" + score + "\",\"Rank\":\"" + rank + "\",\"Message\":\"hi " + name
            + "\",\"UserId\":\"" + userId + "\",\"Picture\":\"" + picture + "\"}";
    }

    static GameObject Child(GameObject parent, string name, float x)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, 0, 0);
        return child;
    }

    // A table as a scene would hold it: its camera, a cell prefab with texts, a picture and
    // buttons, the table view and its delegate, which restores saved rows on Init.
    static CTableViewDelegate Table<T>() where T : CCell, new()
    {
        GameObject cam = new GameObject("TableCam");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        GameObject prefab = new GameObject("Cell");
        // With the prefab inactive, AddComponent on it and on its children calls no Awake, and
        // Find and FindObjectsOfType skip it; Instantiate makes each cell active.
        prefab.SetActive(false);
        T cell = prefab.AddComponent<T>();
        cell._Textfield1 = Child(prefab, "Text1", 0).AddComponent<TextMesh>();
        cell._Textfield2 = Child(prefab, "Text2", 0).AddComponent<TextMesh>();
        cell._Textfield3 = Child(prefab, "Text3", 0).AddComponent<TextMesh>();
        cell._ImageField1 = Child(prefab, "Picture", 0);
        // Each button's box collider takes its size from the default scale of 1, so it is a unit
        // box one unit right or left of the cell's centre.
        Child(prefab, "AcceptBtn", 1).AddComponent<BoxCollider>();
        Child(prefab, "InviteBtn", -1).AddComponent<BoxCollider>();
        GameObject table = new GameObject("Table");
        CTableView view = table.AddComponent<CTableView>();
        view._CellData = new CellDataStruct { _CellPrefab = prefab, _CellSize = new Vector2(4, 1), _CellSpacingTop = 0.5f, _CellSpacingBottom = 0.5f, _Offset = new Vector3(0, 3, 0) };
        view._TableViewCam = cam;
        CTableViewDelegate tableDelegate = table.AddComponent<CTableViewDelegate>();
        tableDelegate._StorageName = "Friends";
        tableDelegate._OfflineCapability = true;
        tableDelegate.Init();
        return tableDelegate;
    }

    [Fact]
    public void EachRowShowsItsScoreDataAndLoadsItsPicture()
    {
        CTableViewDelegate table = Table<CFBCell>();
        table.FillTableViewWithData(Rows, 0);
        CFBCell[] cells = table.GetComponentsInChildren<CFBCell>();
        Assert.Equal(new[] { "Ann", "Ben", "Cy" }, cells.Select(c => c._Textfield1.text));
        // The score is shown with a Score: prefix and the rank with a leading space.
        Assert.Equal(new[] { "Score:30", " 1", "u1" }, new[] { cells[0]._Textfield2.text, cells[0]._Textfield3.text, cells[0]._CellUserId });
        Assert.True(cells[1].transform.position.y < cells[0].transform.position.y);
        Assert.True(Engine.RunUntil(() => cells[0]._ImageField1.renderer.material.mainTexture != null, 5));
        Assert.Equal(50, cells[0]._ImageField1.renderer.material.mainTexture.width);
        // A further 0.2 gives the empty and the missing picture time to load; both must still have
        // no texture.
        Engine.RunUntil(() => false, 0.2f);
        Assert.Null(cells[1]._ImageField1.renderer.material.mainTexture);
        Assert.Null(cells[2]._ImageField1.renderer.material.mainTexture);
    }

    [Fact]
    public void SavedRowsAreShownAgainOnTheNextStartUntilCleared()
    {
        Table<CFBCell>().FillTableViewWithData(Rows, 0);
        // Reset leaves PlayerPrefs in place, so the new table's Init restores the three saved
        // rows.
        Engine.Reset();
        CTableViewDelegate table = Table<CFBCell>();
        Assert.Equal(3, table.GetComponentsInChildren<CFBCell>().Length);
        table.FillTableViewWithData("", 0);
        table.FillTableViewWithData(null, 0);
        Assert.Equal(3, table.GetComponentsInChildren<CFBCell>().Length);
        table.Clear();
        Assert.Empty(table.GetComponentsInChildren<CFBCell>());
    }

    [Theory]
    [InlineData("AcceptBtn")]
    [InlineData("InviteBtn")]
    public void AFriendRowsButtonPrintsThatRowsUserId(string button)
    {
        CTableViewDelegate table = Table<CFBFriendListCell>();
        table.FillTableViewWithData(Rows, 0);
        CFBFriendListCell row = table.GetComponentsInChildren<CFBFriendListCell>()[1];
        // Row 1 is Ben: a friend cell shows the message in its second text and keeps the empty
        // picture URL as it is.
        Assert.Equal(new[] { "Ben", "hi Ben", "u2", "" }, new[] { row._Textfield1.text, row._Textfield2.text, row._CellUserId, row._CellUserImgUrl });
        StringWriter printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        // The button's world position is turned into a screen point and clicked, so the tap goes
        // through the camera's ray and the ray cast to reach that collider.
        Input.Click(row._TableViewCam.camera.WorldToScreenPoint(row.GetComponentsInChildren<BoxCollider>().First(b => b.name == button).transform.position));
        Engine.Frame();
        Console.SetOut(console);
        // Only printed lines starting with u are checked, so other output does not matter, and
        // exactly one, u2, is expected.
        Assert.Equal(new[] { "u2" }, printed.ToString().Split(Environment.NewLine).Where(line => line.StartsWith("u")));
    }
}
