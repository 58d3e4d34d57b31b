/*
 * Builds the menu scene and the board scene from code and registers them with the host by name.
 * Each builder only creates objects and fills their fields; the host runs Awake after the builder
 * returns and Start on the next RunStarts or Frame, so every field set here is in place before a
 * game script reads it. UI objects come from Ui, which adds an Image and a Handlers whose
 * delegates the shell calls on press and hover. Prefabs sit under an inactive root, and their
 * one-letter names are the glyphs that the shell prints for their clones.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The event wiring that a scene file gives a UI object or a prefab: what a press, a pointer
/// entering and a pointer leaving call. Each handler is handed the object, so a clone calls its own
/// components.
/// </summary>
public class Handlers : MonoBehaviour
{
    /// <summary>
    /// Any delegate may be null, and then Shell.Call does nothing for that event. The delegate is
    /// given the object it is called on, not the one it was written for, so a prefab's handlers
    /// work unchanged on each clone, because Clone copies these public fields.
    /// </summary>
    public Action<GameObject> press, enter, leave;
}

/// <summary>
/// Builds the scenes in code, every object, field, tag and prefab as a Unity scene file would give
/// them (see ../shared/SCENE.md). No game rule lives here.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("sc_Main", BuildMain);
        // Both game modes build the same board scene; only the scene name differs.
        Host.RegisterScene("sc_Absolute", BuildBoard);
        Host.RegisterScene("sc_QuickGame", BuildBoard);
    }

    private static void BuildMain()
    {
        BuildCamera();
        new GameObject("Menu", typeof(scr_Menu));
        // The menu component is looked up when the button is pressed, so the lambda holds no
        // reference into a scene that may since have been destroyed.
        Ui("Absolute", press: g => UnityEngine.Object.FindObjectOfType<scr_Menu>().LoadAbsolute());
        Ui("QuickGame", press: g => UnityEngine.Object.FindObjectOfType<scr_Menu>().LoadQuickGame());
    }

    private static void BuildCamera()
    {
        // With the 1200×800 screen that Shell.Start sets, Job03 expects this target to give a
        // camera rect of height 0.84375 at y 0.078125.
        new GameObject("Camera", typeof(Camera), typeof(CameraAspectRatio)).GetComponent<CameraAspectRatio>()._TargetAspect = new Vector2(16, 9);
    }

    private static void BuildBoard()
    {
        BuildCamera();
        // The board object also carries the three spawners, whose prefab fields BuildBoard and
        // BuildPrefabs fill below.
        GameObject boardObject = new GameObject("Board", typeof(scr_Board), typeof(scr_SpawnBases), typeof(scr_SpawnMountain), typeof(scr_SpawnBoard)) { tag = "Board" };
        scr_Board board = boardObject.GetComponent<scr_Board>();
        board.Canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
        board.ColoredCanvas = new GameObject("ColoredCanvas", typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();

        // Each map canvas starts inactive, and FindWithTag only sees active objects, so the tag
        // goes on an always active holder and the map is its first child. "CommandMapWhite" gets a
        // child named "CommandWhiteLayer"; "Special" gets "SpecialMap".
        foreach (string tag in new[] { "Special", "CommandMapWhite", "CommandMapBlack", "VictoryMapWhite", "VictoryMapBlack" })
        {
            GameObject map = new GameObject(tag == "Special" ? "SpecialMap" : tag.Replace("Map", "") + "Layer", typeof(RectTransform), typeof(Canvas));
            map.transform.SetParent(new GameObject(tag + "Holder") { tag = tag }.transform);
            map.SetActive(false);
        }
        // Each legend shows a map while hovered: "CommandWhite" becomes ToFind "CommandMapWhite",
        // the tag of the matching holder made above.
        foreach (string legend in new[] { "CommandWhite", "CommandBlack", "VictoryWhite", "VictoryBlack" })
            Ui("Show" + legend, null, g => g.GetComponent<ActiveOnMouseover>().Active(), g => g.GetComponent<ActiveOnMouseover>().Desactive(), typeof(ActiveOnMouseover))
                .GetComponent<ActiveOnMouseover>().ToFind = legend.Replace("White", "MapWhite").Replace("Black", "MapBlack");

        // The formation buttons are children of "Formation", so showing or hiding that one object
        // shows or hides all fourteen; each button carries its own formation type, which its
        // handlers look up as a FormationParent.
        GameObject formation = Ui("Formation");
        foreach (Type type in new[] { typeof(Unit), typeof(SquadH), typeof(SquadV), typeof(CompanyH), typeof(CompanyV), typeof(BataillonH), typeof(BataillonV),
            typeof(BrigadeH), typeof(BrigadeV), typeof(FrontlineH), typeof(FrontlineV), typeof(Diamond), typeof(Turtle), typeof(Cross) })
        {
            GameObject button = Ui(type.Name, g => g.GetComponent<FormationParent>().SelectFormation(),
                g => g.GetComponent<FormationParent>().SetOpaque(), g => g.GetComponent<FormationParent>().SetTransparent(), type);
            // Fully transparent, yet still listed on the printed UI line while the menu is shown,
            // since Print only checks for an Image.
            button.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            button.transform.SetParent(formation.transform);
        }
        // The direction index follows this array: 0 Down, 1 Up, 2 Right, 3 Left.
        string[] directions = { "Down", "Up", "Right", "Left" };
        for (int i = 0; i < 4; i++)
            Ui(directions[i], g => g.GetComponent<DirectionFormation>().OnClicked(), null, null, typeof(DirectionFormation)).GetComponent<DirectionFormation>().direction = i;

        Data data = new GameObject("Data", typeof(Data)).GetComponent<Data>();
        // Each line button is named after its enum value without the leading character, and that
        // name must match a public field of Data, which the reflection call fills; with no such
        // field GetField returns null and SetValue throws.
        foreach (ParentPion.EFormation line in new[] { ParentPion.EFormation.eDiagonalAscendant, ParentPion.EFormation.eHorizontal, ParentPion.EFormation.eDiagonalDescendant, ParentPion.EFormation.eVertical })
        {
            string name = line.ToString().Substring(1);
            GameObject button = Ui(name, g => g.GetComponent<SelfFormation>().SendFormation(), null, null, typeof(SelfFormation));
            button.GetComponent<SelfFormation>().formation = line;
            button.transform.SetParent(data.transform);
            // Set after parenting while Data still sits at the origin, so this is also the offset
            // from Data: 40 pixels per enum step, shifted 1.5 steps left, at y 40.
            // Data.SetFormationPosition later moves the whole row with its parent.
            button.transform.position = new Vector2(40 * ((int)line - 1.5f), 40);
            button.SetActive(false);
            typeof(Data).GetField(name).SetValue(data, button);
        }

        board.Turn = new[] { Ui("TurnWhite"), Ui("TurnBlack") };
        board.VictoryScreen = new[] { Ui("WhiteWins"), Ui("BlackWins") };
        board.Alert = Ui("Alert");
        // Only TurnWhite starts visible; TurnBlack and both victory screens stay hidden until the
        // board shows them.
        foreach (GameObject hidden in board.Turn.Skip(1).Concat(board.VictoryScreen))
            hidden.SetActive(false);

        Vector2[] whiteBases = { new Vector2(1, 14), new Vector2(4, 12), new Vector2(7, 14), new Vector2(20, 14), new Vector2(23, 12), new Vector2(26, 14) };
        // The black bases mirror the white ones through the board centre, (x, y) to (27 - x, 17 -
        // y), so (4,12) pairs with (23,5); PosBases holds the six white positions first, then
        // their mirrors in the same order.
        boardObject.GetComponent<scr_SpawnBases>().PosBases = whiteBases.Concat(whiteBases.Select(p => new Vector2(27 - p.x, 17 - p.y))).ToArray();
        BuildPrefabs(board);
    }

    private static void BuildPrefabs(scr_Board board)
    {
        Transform root = new GameObject("Prefabs").transform;
        // The inactive root keeps every prefab out of Awake, Start, Update and every Find call.
        // Clones made by Instantiate get no parent, so they start active.
        root.gameObject.SetActive(false);
        GameObject Prefab(string name, string tag, params Type[] types)
        {
            GameObject prefab = new GameObject(name, types) { tag = tag };
            prefab.transform.SetParent(root);
            return prefab;
        }

        // A mark's name is the glyph printed as a cell's second character; a clone's name only
        // appends "(Clone)", so its first character stays the glyph.
        board.OrangeIntense = Prefab("+", "Mark");
        board.OrangeLight = Prefab(".", "Mark");
        board.Red = Prefab("x", "Mark");
        board.Black = Prefab("*", "Mark");
        board.ColorFormation = Prefab("~", "Mark");
        board.SalveObject = Prefab("$", "Mark");
        // Only the blue mark reacts to hovering, showing the "Special" map while the pointer is on
        // it; it has no Image, so it never appears on the UI line.
        board.Blue = Prefab("@", "Mark", typeof(Handlers), typeof(ActiveOnMouseover));
        board.Blue.GetComponent<ActiveOnMouseover>().ToFind = "Special";
        board.Blue.GetComponent<Handlers>().enter = g => g.GetComponent<ActiveOnMouseover>().Active();
        board.Blue.GetComponent<Handlers>().leave = g => g.GetComponent<ActiveOnMouseover>().Desactive();
        board.Command = new[] { Prefab("c", "CommandWhite"), Prefab("c", "CommandBlack") };
        board.Victory = new[] { Prefab("v", "VictoryWhite"), Prefab("v", "VictoryBlack") };

        scr_SpawnBases bases = board.GetComponent<scr_SpawnBases>();
        for (int i = 0; i < 6; i++)
        {
            // Base i takes letter i of "AEIOUY" as its glyph and value i as its type, so the
            // string and the enum must stay in the same order.
            bases.BasePrefab[i] = Prefab("AEIOUY"[i].ToString(), "Untagged", typeof(RectTransform), typeof(Image), typeof(ParentBase));
            bases.BasePrefab[i].GetComponent<ParentBase>().eType = (ParentBase.ETypeBase)i;
        }
        board.GetComponent<scr_SpawnMountain>().Mountain = Prefab("#", "Untagged", typeof(RectTransform), typeof(Image));

        Type[] pieces = { typeof(Pawn), typeof(JumperPiece), typeof(Knight), typeof(FormationPiece), typeof(CommandingPiece), typeof(Queen),
            typeof(Rook), typeof(SalvoPiece), typeof(RadialPiece), typeof(Bomb), typeof(FlagPiece), typeof(Neutralizer) };
        scr_SpawnBoard spawn = board.GetComponent<scr_SpawnBoard>();
        // Prefabs 0 to 11 are white with upper-case glyphs and 12 to 23 black with lower-case
        // ones; i % 12 picks the same type and letter for both, so P is Pawn and p its black twin.
        // The tests' Piece enum indexes this array in that order.
        for (int i = 0; i < 24; i++)
        {
            string name = "PJNFKQRSDBGZ"[i % 12].ToString();
            spawn.PionPrefab[i] = Prefab(i < 12 ? name : name.ToLower(), "Untagged", typeof(RectTransform), typeof(Image), pieces[i % 12], typeof(scr_Sprites));
            ParentPion piece = spawn.PionPrefab[i].GetComponent<ParentPion>();
            piece.IsWhite = i < 12;
            // Queens, Bombs and Neutralizers are flagged independent; every other type keeps the
            // prefab default.
            piece.isIndependant = piece is Queen || piece is Bomb || piece is Neutralizer;
        }
    }

    /// <summary>A UI object: an Image on a RectTransform, with the handlers that its events call.</summary>
    private static GameObject Ui(string name, Action<GameObject> press = null, Action<GameObject> enter = null, Action<GameObject> leave = null, params Type[] types)
    {
        // Every Ui object has an Image and a Handlers, which is what Shell.Print checks to list it
        // on the UI line while it is active.
        GameObject ui = new GameObject(name, new[] { typeof(RectTransform), typeof(Image), typeof(Handlers) }.Concat(types).ToArray());
        Handlers handlers = ui.GetComponent<Handlers>();
        handlers.press = press;
        handlers.enter = enter;
        handlers.leave = leave;
        return ui;
    }
}
