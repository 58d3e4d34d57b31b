/*
 * Drives the game from typed commands and draws it as text. Start sets a 1200×800 screen and an
 * optional seed, registers and loads the menu and runs its Starts; Run turns each command into
 * input or a UI event for one Host.Frame, then runs pending Starts so that a scene loaded at the
 * end of the frame is ready to print. At and Cell map a board square to the objects drawn on it,
 * and Print renders the 30×20 grid with the visible UI names and the camera rect.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's input and screen: turns a typed command into one frame's input or UI event, and
/// prints the screen as text (see ../shared/SCENE.md).
/// </summary>
public static class Shell
{
    /// <summary>
    /// Kept between commands so that the next hover first sends this object leave; cleared on Start
    /// because it belongs to the scene that Start replaces.
    /// </summary>
    private static GameObject hovered;

    public static void Start(int? seed)
    {
        Screen.SetResolution(1200, 800, false);
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        Scenes.Register();
        hovered = null;
        Host.LoadScene("sc_Main");
        Host.RunStarts();
    }

    /// <summary>Runs one command (click X Y, press NAME, hover NAME, hover X Y, key NAME) as one frame.</summary>
    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Action uiEvent = null;
        // A one-word command falls to default and throws, since every case reads words[1].
        switch (words.Length > 1 ? words[0] : "")
        {
            case "click":
                scr_Board board = UnityEngine.Object.FindObjectOfType<scr_Board>();
                // A click names board square X Y, which the board turns into a screen point; on
                // the menu, with no board, the mouse goes down at (0,0).
                Host.Click(board ? board.FindPos(Square(words)) : new Vector2());
                break;
            case "press":
                // UI events run inside the frame, after pending Starts and before the Updates, so
                // the Updates of that same frame already see their effect.
                uiEvent = () => Call(GameObject.Find(words[1]), h => h.press);
                break;
            case "hover":
                uiEvent = () =>
                {
                    Call(hovered, h => h.leave);
                    // With X Y the target is the mark on that square, or null if it has none, in
                    // which case the previous object gets leave and nothing gets enter.
                    hovered = words.Length > 2 ? At(Square(words)).mark : GameObject.Find(words[1]);
                    Call(hovered, h => h.enter);
                };
                break;
            case "key":
                Host.Key(words[1]);
                break;
            default:
                throw new ArgumentException("unknown command: " + command);
        }
        Host.Frame(uiEvent);
        Host.RunStarts();
    }

    private static Vector2 Square(string[] words) => new Vector2(int.Parse(words[1]), int.Parse(words[2]));

    private static void Call(GameObject target, Func<Handlers, Action<GameObject>> handler)
    {
        Handlers handlers = target ? target.GetComponent<Handlers>() : null;
        // Objects without Handlers, objects inactive in the hierarchy and null delegates all
        // ignore the event.
        if (handlers && handlers.gameObject.activeInHierarchy)
            handler(handlers)?.Invoke(target);
    }

    /// <summary>
    /// The topmost active object on "Canvas" and the topmost active mark on any other canvas or map
    /// at board square X,Y (screen cell X+1,Y+1).
    /// </summary>
    public static (GameObject piece, GameObject mark) At(Vector2 square)
    {
        GameObject piece = null, mark = null;
        // Every active object with a Canvas counts, the map layers as well as the board canvases;
        // children are checked in order and later ones overwrite, so the last match is the
        // topmost.
        foreach (GameObject canvas in Host.Objects.Where(g => g.activeInHierarchy && g.GetComponent<Canvas>()).ToArray())
            for (int i = 0; i < canvas.transform.childCount; i++)
            {
                GameObject item = canvas.transform.GetChild(i).gameObject;
                if (!item.activeInHierarchy || Cell(item.transform.position) != square + new Vector2(1, 1)) continue;
                if (canvas.name == "Canvas") piece = item;
                else mark = item;
            }
        return (piece, mark);
    }

    /// <summary>The two characters that the screen prints for board square X,Y.</summary>
    public static string Cell(int x, int y)
    {
        (GameObject piece, GameObject mark) = At(new Vector2(x, y));
        return $"{(piece ? piece.name[0] : ' ')}{(mark ? mark.name[0] : ' ')}";
    }

    /// <summary>
    /// At 1200×800 a cell is 40×40 pixels, rows counted from the top: pixel (100, 700) gives cell
    /// (2, 2), which is board square (1, 1).
    /// </summary>
    private static Vector2 Cell(Vector2 pixel) =>
        new Vector2(Mathf.Floor(pixel.x / (Screen.width / 30f)), Mathf.Floor((Screen.height - pixel.y) / (Screen.height / 20f)));

    /// <summary>
    /// Board squares 0 to 27 by 0 to 17 sit one cell in from the 30×20 grid, so the outer ring is
    /// printed without labels; the five-space header matches the three-character row label plus the
    /// two-character cell at column -1.
    /// </summary>
    public static string Print()
    {
        StringBuilder screen = new StringBuilder("     ");
        for (int x = 0; x < 28; x++)
            screen.Append(x.ToString().PadRight(2));
        screen.AppendLine();
        for (int row = 0; row < 20; row++)
        {
            screen.Append(row >= 1 && row <= 18 ? (row - 1).ToString().PadLeft(2) + " " : "   ");
            for (int column = 0; column < 30; column++)
                screen.Append(Cell(column - 1, row - 1));
            screen.AppendLine();
        }
        Camera camera = UnityEngine.Object.FindObjectOfType<Camera>();
        string ui = string.Join(" ", Host.Objects.Where(g => g.activeInHierarchy && g.GetComponent<Handlers>() && g.GetComponent<Image>()).Select(g => g.name));
        return screen.Append($"UI: {ui} | camera rect {camera.rect.x}, {camera.rect.y}, {camera.rect.width}, {camera.rect.height}").ToString();
    }
}
