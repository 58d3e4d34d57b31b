/*
 * Keeps a 28 by 18 grid of piece objects and per-square flags, turns mouse clicks into selection,
 * moves, captures, special actions and salvo shots, and alternates turns. Pieces mark their
 * reachable squares through AddCase, which fills the CanGo, CanKill and CanKillAndGo grids and
 * places marker objects. The next click is checked against those grids and routed to Action.
 * Action captures, moves, updates bases and win counters, recomputes both sides' command zones,
 * flips the turn and calls ResetMove to clear marks and the selection. Command and neutralization
 * flags are kept per side in the third index of isCommanded and isNeutralized, and they limit what
 * a selected piece may mark. SetUpMaps fills the map transforms that CalculateCommandement,
 * ResetNeutralized and SetNeutralized parent their markers under, so it must run before them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scr_Board : MonoBehaviour
{
    /// <summary>
    /// Marker prefabs chosen by EColor in AddCase and AddSpecialMap; ColorFormation is also the
    /// fallback in AddSpecialMap for any colour outside the first five.
    /// </summary>
    public GameObject OrangeIntense;
    public GameObject OrangeLight;
    public GameObject Red;
    public GameObject Black;
    public GameObject Blue;
    public GameObject ColorFormation;

    /// <summary>
    /// First child of the object tagged "Special", found in Awake; AddSpecialMap parents its
    /// markers under it, and ResetMove hides it again at the end.
    /// </summary>
    [HideInInspector]
    public Transform SpecialMap;

    /// <summary>
    /// Index 0 is White's map and 1 is Black's; both are filled by SetUpMaps, and command and
    /// victory markers are parented under them.
    /// </summary>
    private Transform[] CommandMap;
    private Transform[] VictoryMap;

    /// <summary>
    /// Marker prefabs per side, index 0 for White and 1 for Black, instantiated by AddCommand and
    /// SetNeutralized.
    /// </summary>
    public GameObject[] Command;
    public GameObject[] Victory;

    public GameObject SalveObject;
    /// <summary>
    /// Turn holds one indicator per side, with index 0 for White, and the one matching TurnWhite is
    /// kept active. VictoryScreen is indexed by SetWinCondition instead, which uses index 1 when
    /// isWhite is true.
    /// </summary>
    public GameObject[] Turn;
    public GameObject[] VictoryScreen;

    public GameObject Alert;

    private GameObject Formation;

    private FormationPiece SelectedW;
    /// <summary>
    /// Setting this pushes the value into every RequireCurrentW in Formations; ResetMove assigns
    /// null, which clears them all.
    /// </summary>
    public FormationPiece selectedW
    {
        private get { return SelectedW; }
        set
        {
            SelectedW = value;
            SetFormation();
        }
    }
    public RequireCurrentW[] Formations;

    private bool victory = false;

    private List<GameObject> FormationsImages;
    [HideInInspector]
    public ParentPion Selected { get; private set; }
    public Canvas Canvas;
    public Canvas ColoredCanvas;
    public List<Base> Bases = new List<Base>(12);

    /// <summary>
    /// (-1,-1) lies outside CheckCase's range and marks "no square" for TouchCase, Special and
    /// BSalvePos.
    /// </summary>
    private Vector2 CaseNull = new Vector2(-1, -1);
    /// <summary>
    /// posSalveShoot collects squares marked eSalveInput, and a click on one fires Shoot. Special
    /// is the single eBlue square, and BSalvePos is the eSalve square, which a click turns into
    /// SetSalve.
    /// </summary>
    private List<Vector2> posSalveShoot;
    private Vector2 Special;
    private Vector2 BSalvePos;

    /// <summary>
    /// Indexed [x, y] with x in 0..27 and y in 0..17; null means an empty square. FindPos places
    /// row 0 at the top of the screen.
    /// </summary>
    public GameObject[,] Board = new GameObject[28, 18];
    /// <summary>
    /// Set by AddCase and cleared by DeleteMarked. Click tests them in the order CanGo, CanKill,
    /// CanKillAndGo, so a square set in more than one acts by the first.
    /// </summary>
    private bool[,] CanGo = new bool[28, 18], CanKill = new bool[28, 18], CanKillAndGo = new bool[28, 18];

    // 3D tableau: x*y*2, this [x,y,0] to know if it is neutralized by White, this [x,y,1] to know if it neutralized by Black
    private bool[,,] isNeutralized = new bool[28, 18, 2];
    /// <summary>
    /// Same layout as isNeutralized, with 0 for White and 1 for Black. It is rebuilt from scratch
    /// by CalculateCommandement.
    /// </summary>
    private bool[,,] isCommanded = new bool[28, 18, 2];

    [HideInInspector]
    public bool CanSpecial = false, pauseInput = false;

    /// <summary>
    /// All three use SetWinCondition's index, which is 1 when isWhite is true. A side wins once its
    /// XCount reaches zero, or once its flag is found and its YCount is back at zero.
    /// </summary>
    private int[] XCount = { 2, 2 };
    private int[] YCount = { 0, 0 };
    private bool[] FlagFree = { true, true }; // True SI LE DRAPEAU EST TJ PRESENT; FALSE SI LE DRAPEAU A ETE DECOUVERT

    public enum EColor
    {
        eOrangeLight, eOrangeIntense, eRed, eBlack, eBlue, eFormation, eSalve, eSalveInput, eSalveHit,
    };
    public enum EWinCondition
    {
        EFlag, EXKing, EYTaken, EYRelease
    };

    public GameObject[,] Case = new GameObject[28, 18];

    /// <summary>
    /// Pieces registered by AddObject with Pion set, and removed by Kill; CalculateCommandement
    /// reads it to mark independent pieces.
    /// </summary>
    private List<ParentPion> BoardPions;

    public bool TurnWhite = true;

    // List of all eliminated pieces
    private List<GameObject> Killed = new List<GameObject>();

    /// <summary>
    /// Squares captured during the most recent Action. Action clears it at each call even when
    /// nothing is killed; it stays null until Awake.
    /// </summary>
    private List<Vector2> LastKill = null;
    #region Gets
    public Vector2 GetNull()
    {
        return CaseNull;
    }
    public bool GetLastKill(Vector2 position)
    {
        return LastKill.Contains(position);
    }
    /// <summary>
    /// Checks the piece most recently added to Killed for a JumperPiece or Pawn component; it
    /// returns false when nothing has been killed.
    /// </summary>
    public bool IsLastKilledCorP()
    {
        if (Killed.Count >= 1)
        {

            if (Killed[Killed.Count - 1].GetComponent<JumperPiece>() || Killed[Killed.Count - 1].GetComponent<Pawn>())
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    private void SetFormation()
    {
        foreach (RequireCurrentW required in Formations)
        {
            required.current = selectedW;
        }
    }
    /// <summary>
    /// Rebuilds one side's command zone. It destroys the old markers, clears that side's flags, and
    /// radiates from each CommandingPiece of the side. Independent pieces of the side command only
    /// their own square.
    /// </summary>
    public void CalculateCommandement(bool isWhite)
    {
        GameObject command = CommandMap[isWhite ? 0 : 1].gameObject;
        bool isActive = command.activeSelf;
        // FindGameObjectsWithTag returns only active objects, so the map is switched on while its
        // markers are collected, and its previous state is restored afterwards.
        command.SetActive(true);

        GameObject[] objects;

        if (isWhite)
        {
            objects = GameObject.FindGameObjectsWithTag("CommandWhite");
        }
        else
        {
            objects = GameObject.FindGameObjectsWithTag("CommandBlack");
        }

        command.SetActive(isActive);
        for (int i = 0; i < objects.Length; i++)
        {
            Destroy(objects[i]);
        }

        // AddCommand skips squares that are already flagged, so the flags must be cleared or no
        // fresh markers would be drawn.
        for (int i = 0; i < 28; i++)
        {
            for (int j = 0; j < 18; j++)
            {
                isCommanded[i, j, isWhite ? 0 : 1] = false;
            }
        }

        // FindObjectsOfType skips inactive objects, so pieces disabled by Kill no longer spread
        // command.
        CommandingPiece[] allCentreX = Object.FindObjectsOfType<CommandingPiece>();
        foreach (CommandingPiece CentreX in allCentreX)
        {
            if (CentreX.IsWhite == isWhite)
            {
                AddCommand(CentreX.IsWhite, CentreX.Position);
                // A range of 100 is larger than either board side, so each line runs until the
                // edge or an enemy piece; formation pieces met on the way spread only 6 steps.
                RecursiveCommandLine(CentreX, 100);
            }
        }
        foreach (ParentPion pion in BoardPions)
        {
            if (pion.IsWhite == isWhite && pion.isIndependant)
            {
                AddCommand(isWhite, pion.Position);
            }
        }
    }
    private void AddCommand(bool isWhite, Vector2 position)
    {
        // Keeps at most one marker per square per side.
        if (isCommanded[(int)position.x, (int)position.y, isWhite ? 0 : 1])
        {
            return;
        }

        Vector2 pos = FindPos(position);
        GameObject obj = Command[isWhite ? 0 : 1];

        obj = (GameObject)Instantiate(obj, pos, Quaternion.identity);
        obj.transform.SetParent(CommandMap[isWhite ? 0 : 1].transform);

        isCommanded[(int)position.x, (int)position.y, isWhite ? 0 : 1] = true;
    }
    /// <summary>
    /// Walks the 8 directions from the piece, one offset from ParentPion.GetModify per step, and
    /// stops a direction at the board edge. An own FormationPiece not yet commanded is marked,
    /// starts its own spread, and the walk continues past it. An enemy piece ends the direction
    /// unmarked, while empty squares and other own pieces are marked. Because a square is flagged
    /// before its recursion begins, each formation piece spreads at most once per calculation.
    /// </summary>
    private void RecursiveCommandLine(ParentPion pion, int range)
    {
        for (int dir = 0; dir < 8; dir++)
        {
            for (int step = 0; step < range; step++)
            {
                Vector2 testedPosition = pion.Position + ParentPion.GetModify(dir, step);
                if (!CheckCase(testedPosition))
                {
                    break;
                }
                GameObject obj = GetObject(testedPosition);
                if (obj)
                {
                    ParentPion testedPion = obj.GetComponent<ParentPion>();

                    if (testedPion)
                    {
                        if (pion.IsWhite == testedPion.IsWhite && testedPion.GetComponent<FormationPiece>() != null)
                        {
                            if (!isCommanded[(int)testedPosition.x, (int)testedPosition.y, testedPion.IsWhite ? 0 : 1])
                            {
                                AddCommand(pion.IsWhite, testedPosition);
                                RecursiveCommandLine(testedPion, 6);
                                continue;
                            }
                        }
                        if (pion.IsWhite != testedPion.IsWhite)
                        {
                            break;
                        }
                    }
                }
                AddCommand(pion.IsWhite, testedPosition);
            }
        }
    }
    public void SetWinCondition(EWinCondition eWin, bool isWhite)
    {
        // Index 1 for isWhite true is the reverse of the other per-side arrays. For example, EFlag
        // with isWhite false sets FlagFree[0] to false, and if YCount[0] is 0 then
        // VictoryScreen[0] appears and Click stops responding.
        int index = isWhite ? 1 : 0;

        switch (eWin)
        {
            case EWinCondition.EFlag:
                FlagFree[index] = false;
                break;
            case EWinCondition.EXKing:
                XCount[index]--;
                break;
            case EWinCondition.EYRelease:
                YCount[index]--;
                break;
            // EYTaken and EYRelease are matched pairs, so taking a base and later releasing it
            // returns YCount to its earlier value.
            case EWinCondition.EYTaken:
                YCount[index]++;
                break;
        }

        if ((!FlagFree[index] && YCount[index] == 0) || XCount[index] == 0)
        {
            VictoryScreen[index].SetActive(true);
            victory = true;
        }
    }
    /// <summary>
    /// Removes one side's victory markers and flags so that SetNeutralized can mark them again. As
    /// in CalculateCommandement, the map is activated while the markers are found by tag.
    /// </summary>
    public void ResetNeutralized(bool isWhite)
    {
        bool activity = VictoryMap[isWhite ? 0 : 1].gameObject.activeSelf;
        VictoryMap[isWhite ? 0 : 1].gameObject.SetActive(true);

        GameObject[] objects;

        if (isWhite)
        {
            objects = GameObject.FindGameObjectsWithTag("VictoryWhite");
        }
        else
        {
            objects = GameObject.FindGameObjectsWithTag("VictoryBlack");
        }
        for (int i = 0; i < objects.Length; i++)
        {
            Destroy(objects[i]);
        }
        VictoryMap[isWhite ? 0 : 1].gameObject.SetActive(activity);
        for (int i = 0; i < 28; i++)
        {
            for (int j = 0; j < 18; j++)
            {
                isNeutralized[i, j, isWhite ? 0 : 1] = false;
            }
        }
    }
    /// <summary>
    /// i must be in 0..27 and j in 0..17. A square already flagged for that side gets no second
    /// marker.
    /// </summary>
    public void SetNeutralized(int i, int j, bool isWhite)
    {
        if (isNeutralized[i, j, isWhite ? 0 : 1])
        {
            return;
        }

        Vector2 Pos = FindPos(new Vector2(i, j));

        GameObject obj = Victory[isWhite ? 0 : 1];

        obj = (GameObject)Instantiate(obj, Pos, Quaternion.identity);
        obj.transform.SetParent(VictoryMap[isWhite ? 0 : 1].transform);

        isNeutralized[i, j, isWhite ? 0 : 1] = true;
    }

    /// <summary>
    /// Collects the scene objects used later; Formations holds only the RequireCurrentW components
    /// active at this point. The salvo and special positions start at CaseNull.
    /// </summary>
    void Awake()
    {
        Alert.SetActive(false);

        BoardPions = new List<ParentPion>();

        SpecialMap = GameObject.FindGameObjectWithTag("Special").transform.GetChild(0);

        LastKill = new List<Vector2>();

        Formation = GameObject.Find("Formation");
        Formations = GameObject.FindObjectsOfType<RequireCurrentW>();
        FormationsImages = new List<GameObject>();

        SpecialMap.gameObject.SetActive(false);

        posSalveShoot = new List<Vector2>();
        Special = CaseNull;
        BSalvePos = CaseNull;
    }
    /// <summary>
    /// Finds the four maps, has every Neutralizer recompute through OnMoved, then builds both
    /// sides' command zones.
    /// </summary>
    public void SetUpMaps()
    {
        CommandMap = new Transform[2];
        VictoryMap = new Transform[2];

        VictoryMap[0] = GameObject.FindGameObjectWithTag("VictoryMapWhite").transform.GetChild(0);
        VictoryMap[1] = GameObject.FindGameObjectWithTag("VictoryMapBlack").transform.GetChild(0);
        CommandMap[0] = GameObject.FindGameObjectWithTag("CommandMapWhite").transform.GetChild(0);
        CommandMap[1] = GameObject.FindGameObjectWithTag("CommandMapBlack").transform.GetChild(0);

        Neutralizer[] allCentreV = Object.FindObjectsOfType<Neutralizer>();
        foreach (Neutralizer v in allCentreV)
        {
            v.OnMoved();
        }
        CalculateCommandement(true);
        CalculateCommandement(false);
    }

    void Update()
    {
        Click();

        Inputs();
    }
    void Inputs()
    {
        if (Input.GetKeyDown("escape"))
        {
            SceneManager.LoadScene("sc_Main");
        }
    }
    /// <summary>
    /// Does nothing while input is paused, while the Formation panel is open, or after a victory.
    /// With nothing selected, a left click on a piece of the side to move selects it. With a piece
    /// selected, the click is tried as a special, a move, a kill, a kill-and-move, the salvo
    /// button, or a salvo target, in that order, and any other square cancels the selection.
    /// </summary>
    void Click()
    {
        if (pauseInput)
        {
            return;
        }
        if (Formation.activeSelf)
        {
            return;
        }
        if (victory)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 touchedCase = TouchCase();
            if (touchedCase != CaseNull)
            {
                GameObject obj = Board[(int)touchedCase.x, (int)touchedCase.y];
                if (obj && !Selected)
                {
                    ParentPion pion = obj.GetComponent<ParentPion>();
                    if ((pion != null && pion.IsWhite == TurnWhite))
                    {
                        Selected = pion;

                        Image img = Selected.GetComponent<Image>();
                        img.color = TurnWhite ? Data.Instance.whiteSelected : Data.Instance.blackSelected;

                        // The command state is stored on the piece before OnSelect runs.
                        if (isCommanded[(int)touchedCase.x, (int)touchedCase.y, TurnWhite ? 0 : 1])
                        {
                            pion.IsCommanded = true;
                        }
                        else
                        {
                            pion.IsCommanded = false;
                        }

                        // The Alert shows when the piece is outside its side's command, or is
                        // neutralized by the opponent, which is the other index from the one used
                        // for command.
                        if (!pion.IsCommanded || isNeutralized[(int)touchedCase.x, (int)touchedCase.y, TurnWhite ? 1 : 0])
                        {
                            Alert.SetActive(true);
                        }

                        pion.OnSelect();
                    }
                }
                else if (Selected)
                {
                    // A special flips the turn here without going through Action, so command zones
                    // are not recomputed.
                    if (CanSpecial && Special == touchedCase)
                    {
                        Selected.OnSpecial();
                        Turn[TurnWhite ? 0 : 1].SetActive(false);
                        TurnWhite = !TurnWhite;
                        Turn[TurnWhite ? 0 : 1].SetActive(true);
                        ResetMove();
                    }
                    else if (CanGo[(int)touchedCase.x, (int)touchedCase.y])
                    {
                        Action(touchedCase, false, true);
                    }
                    else if (CanKill[(int)touchedCase.x, (int)touchedCase.y])
                    {
                        Action(touchedCase, true, false);
                    }
                    else if (CanKillAndGo[(int)touchedCase.x, (int)touchedCase.y])
                    {
                        Action(touchedCase, true, true);
                    }
                    else if (touchedCase == BSalvePos)
                    {
                        Selected.GetComponent<SalvoPiece>().SetSalve();
                    }
                    else if (posSalveShoot.Contains(touchedCase))
                    {
                        // Targets are cleared before Shoot; ResetMove clears them again once it
                        // has fired.
                        posSalveShoot = new List<Vector2>();
                        Selected.GetComponent<SalvoPiece>().Shoot(touchedCase);
                    }
                    else
                    {
                        ResetMove();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Performs a capture, a move or both onto position. A non-null p acts for that piece instead
    /// of Selected and leaves the turn unchanged, which lets pieces drive other pieces.
    /// disactiveCalcul skips OnMoved and the command recomputation. Selected is put back whenever
    /// the steps leave it null, so later lines still have a piece.
    /// </summary>
    public void Action(Vector2 position, bool kill, bool Move, ParentPion p = null, bool disactiveCalcul = false)
    {
        ParentPion selectedBefore = Selected;
        if (p != null)
        {
            Selected = p;
        }

        int oldX = (int)Selected.Position.x;
        int oldY = (int)Selected.Position.y;

        int x = (int)position.x;
        int y = (int)position.y;

        LastKill.Clear();

        if (kill)
        {
            Kill(position);
            LastKill.Add(position);
        }
        if (Selected == null)
        {
            Selected = selectedBefore;
        }
        if (Move)
        {
            // If the target is still occupied after any kill, the piece does not move: it joins
            // its own formation, and lastPosition is set one step back. For example, from (3,4)
            // toward (5,4), lastPosition becomes (3,4) - (2,0) = (1,4).
            if (Board[x, y] != null)
            {
                Selected.formation.Add(Selected);

                Selected.lastPosition = Selected.Position - new Vector2(x - oldX, y - oldY);
            }
            else
            {
                // The board cell, the on-screen position and the piece's Position are updated
                // together so that they stay consistent.
                Board[x, y] = Board[oldX, oldY];
                Board[oldX, oldY] = null;

                Selected.gameObject.transform.position = FindPos(position);

                Selected.Position = position;
            }
            // The base being entered is tinted darker grey (0.5); a Yankee base there releases the
            // previous holder's count if it was already captured, then counts for the mover. The
            // base being left is tinted lighter grey (0.8), and a Yankee base there is released
            // for the moving side.
            foreach (Base b in Bases)
            {
                if (b.pos == new Vector2(x, y))
                {
                    b.sprite.GetComponent<Image>().color = new Color(1 / 2f, 1 / 2f, 1 / 2f);

                    ParentBase script = b.sprite.GetComponent<ParentBase>();
                    switch (script.eType)
                    {
                        case ParentBase.ETypeBase.Yankee:
                            if (script.isCaptured)
                            {
                                SetWinCondition(EWinCondition.EYRelease, !TurnWhite);
                            }
                            SetWinCondition(EWinCondition.EYTaken, TurnWhite);
                            script.isCaptured = true;
                            script.isWhite = TurnWhite;
                            break;
                    }
                }
                else if (b.pos == new Vector2(oldX, oldY))
                {
                    b.sprite.GetComponent<Image>().color = new Color(4 / 5f, 4 / 5f, 4 / 5f);

                    ParentBase script = b.sprite.GetComponent<ParentBase>();
                    switch (script.eType)
                    {
                        case ParentBase.ETypeBase.Yankee:
                            SetWinCondition(EWinCondition.EYRelease, Selected.IsWhite);
                            script.isCaptured = false;
                            break;
                    }
                }
            }
            // OnMoved comes after the bases, as its own moves (a pawn's follower, a formation's
            // members) can enter the square just left and end with Selected cleared.
            if (!disactiveCalcul)
            {
                Selected.OnMoved();
            }
        }
        if (Selected == null)
        {
            Selected = selectedBefore;
        }
        if (!disactiveCalcul)
        {
            CalculateCommandement(true);
            CalculateCommandement(false);
        }
        // Only a move made by a click, with no p, ends the turn.
        if (p == null)
        {
            Turn[TurnWhite ? 0 : 1].SetActive(false);
            TurnWhite = !TurnWhite;
            Turn[TurnWhite ? 0 : 1].SetActive(true);
        }
        ResetMove();
    }
    /// <summary>
    /// Pairs a board square with the base sprite spawned on it, so that Action can react to pieces
    /// entering or leaving it.
    /// </summary>
    public class Base
    {
        public Vector2 pos;
        public GameObject sprite;

        public Base(Vector2 p, GameObject s)
        {
            pos = p;
            sprite = s;
        }
    }
    /// <summary>
    /// The base is placed at the screen position of CasePos under Canvas and recorded in Bases, but
    /// not in Board, so pieces can stand on it.
    /// </summary>
    public void AddBase(GameObject Object, Vector2 CasePos)
    {
        Vector2 pos = FindPos(CasePos);

        Object = (GameObject)Instantiate(Object, pos, Quaternion.identity);
        Object.transform.SetParent(Canvas.transform);

        Bases.Add(new Base(CasePos, Object));
    }
    /// <summary>
    /// Clears all move, kill and special marks, all three target grids and the special square.
    /// </summary>
    public void DeleteMarked()
    {
        GameObject[] allObject = GameObject.FindGameObjectsWithTag("Mark");
        CanSpecial = false;
        Special = CaseNull;

        foreach (GameObject Object in allObject)
        {
            Destroy(Object);
        }
        for (int i = 0; i < 28; i++)
        {
            for (int j = 0; j < 18; j++)
            {
                CanGo[i, j] = false;
                CanKill[i, j] = false;
                CanKillAndGo[i, j] = false;
                Destroy(Case[i, j]);
            }
        }
    }
    public void ResetMove()
    {
        // The special map is shown first so that DeleteMarked's tag search also finds marks under
        // it, because inactive objects are skipped; it is hidden again at the end.
        SpecialMap.gameObject.SetActive(true);
        CanSpecial = false;
        DeleteMarked();
        if (Selected != null)
        {
            Image img = Selected.GetComponent<Image>();
            img.color = Selected.IsWhite ? Data.Instance.white : Data.Instance.black;
        }
        FormationPiece.SetDirectionActive(false);
        Formation.SetActive(false);

        BSalvePos = CaseNull;
        posSalveShoot.Clear();

        Selected = null;
        // Assigning null through the property also clears the current piece in every
        // RequireCurrentW.
        selectedW = null;
        SpecialMap.gameObject.SetActive(false);
        Alert.SetActive(false);
    }
    public void Kill(Vector2 CasePos)
    {
        GameObject pionObject = Board[(int)CasePos.x, (int)CasePos.y];
        // An empty square has nothing to kill.
        if (pionObject == null)
        {
            return;
        }
        ParentPion pion = pionObject.GetComponent<ParentPion>();
        // OnDeath may move the piece away (a respawn), so the board cell is read again: a piece
        // that left it stays in play, and only one still there is recorded and disabled.
        pion.OnDeath();

        pionObject = Board[(int)CasePos.x, (int)CasePos.y];
        if (pionObject == null)
        {
            return;
        }
        // The piece is disabled, not destroyed, so it stays in Killed for IsLastKilledCorP and
        // drops out of the command spread.
        BoardPions.Remove(pion);
        Killed.Add(pionObject);

        pionObject.gameObject.SetActive(false);
        Board[(int)CasePos.x, (int)CasePos.y] = null;

    }
    public bool IsOccuped(Vector2 CasePos)
    {
        if (Board[(int)CasePos.x, (int)CasePos.y] != null)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Draws a marker under SpecialMap without touching any target grid, so these squares cannot be
    /// clicked into actions.
    /// </summary>
    public void AddSpecialMap(Vector2 CasePos, EColor Color)
    {
        Vector2 pos = FindPos(CasePos);

        GameObject obj;

        if (Color == EColor.eOrangeIntense)
        {
            obj = OrangeIntense;
        }
        else if (Color == EColor.eOrangeLight)
        {
            obj = OrangeLight;
        }
        else if (Color == EColor.eRed)
        {
            obj = Red;
        }
        else if (Color == EColor.eBlack)
        {
            obj = Black;
        }
        else if (Color == EColor.eBlue)
        {
            obj = Blue;
        }
        else
        {
            obj = ColorFormation;
        }
        obj = (GameObject)Instantiate(obj, pos, Quaternion.identity);
        obj.transform.SetParent(SpecialMap.transform);
    }
    /// <summary>
    /// Removes only the eFormation markers that AddCase recorded.
    /// </summary>
    public void ResetFormation()
    {
        for (int i = 0; i < FormationsImages.Count; i++)
        {
            Destroy(FormationsImages[i]);
        }
        FormationsImages = new List<GameObject>();
    }
    /// <summary>
    /// Requires Selected. A piece neutralized by the opponent, or one outside command that is not
    /// independent, is checked: it loses red, black and salvo marks, and its eOrangeIntense becomes
    /// eOrangeLight. For example, an uncommanded piece given eOrangeIntense at (4,5) gets
    /// CanGo[4,5] set and an OrangeLight marker. Each grid colour is set once, and a repeat on the
    /// same square returns without a second marker.
    /// </summary>
    public void AddCase(Vector2 CasePos, EColor Color)
    {
        Vector2 pos = FindPos(CasePos);

        GameObject obj;
        bool isChecked = false;

        if (isNeutralized[(int)Selected.Position.x, (int)Selected.Position.y, TurnWhite ? 1 : 0] ||
            (!isCommanded[(int)Selected.Position.x, (int)Selected.Position.y, TurnWhite ? 0 : 1] && !Selected.isIndependant))
        {
            isChecked = true;
        }

        if (isChecked)
        {
            if (Color == EColor.eRed || Color == EColor.eBlack)
            {
                return;
            }
            else if (Color == EColor.eOrangeIntense)
            {
                Color = EColor.eOrangeLight;
            }
        }
        // Both orange shades set the same CanGo grid, so whichever comes first for a square
        // decides the shade shown.
        if (Color == EColor.eOrangeIntense)
        {
            if (!CanGo[(int)CasePos.x, (int)CasePos.y])
            {
                CanGo[(int)CasePos.x, (int)CasePos.y] = true;
            }
            else
            {
                return;
            }
            obj = OrangeIntense;
        }
        else if (Color == EColor.eOrangeLight)
        {
            if (!CanGo[(int)CasePos.x, (int)CasePos.y])
            {
                CanGo[(int)CasePos.x, (int)CasePos.y] = true;
            }
            else
            {
                return;
            }
            obj = OrangeLight;
        }
        else if (Color == EColor.eRed)
        {
            if (!CanKillAndGo[(int)CasePos.x, (int)CasePos.y])
            {
                CanKillAndGo[(int)CasePos.x, (int)CasePos.y] = true;
            }
            else
            {
                return;
            }
            obj = Red;
        }
        else if (Color == EColor.eBlack)
        {
            if (!CanKill[(int)CasePos.x, (int)CasePos.y])
            {
                CanKill[(int)CasePos.x, (int)CasePos.y] = true;
            }
            else
            {
                return;
            }
            obj = Black;
        }
        else if (Color == EColor.eFormation)
        {
            obj = ColorFormation;
        }
        else if (Color == EColor.eSalve)
        {
            if (isChecked)
            {
                return;
            }
            obj = SalveObject;
            BSalvePos = CasePos;
        }
        else if (Color == EColor.eSalveInput)
        {
            // A salvo target sets no grid; Click matches it through posSalveShoot instead.
            // eSalveHit is only drawn.
            obj = Black;
            posSalveShoot.Add(CasePos);
        }
        else if (Color == EColor.eSalveHit)
        {
            obj = Red;
        }
        else
        {
            // The last branch covers eBlue: only one special square is kept, and a repeat on the
            // same square is ignored until DeleteMarked clears it.
            if (Special != CasePos)
            {
                Special = CasePos;
            }
            else
            {
                return;
            }
            CanSpecial = true;
            obj = Blue;
        }
        obj = (GameObject)Instantiate(obj, pos, Quaternion.identity);
        // Kept so that ResetFormation can remove formation markers without clearing the others.
        if (Color == EColor.eFormation)
        {
            FormationsImages.Add(obj);
        }
        obj.transform.SetParent(ColoredCanvas.transform);
    }
    public bool CheckCase(Vector2 CasePos)
    {
        // Valid squares are x 0..27 and y 0..17; CaseNull fails this check.
        if (CasePos.x < 0 || CasePos.x >= 28 || CasePos.y < 0 || CasePos.y >= 18)
        {
            return false;
        }
        return true;
    }
    public GameObject GetObject(Vector2 CasePos)
    {
        return Board[(int)CasePos.x, (int)CasePos.y];
    }
    /// <summary>
    /// With Pion set, the piece learns its square and joins BoardPions; otherwise the object only
    /// fills the Board cell.
    /// </summary>
    public void AddObject(GameObject Object, Vector2 CasePos, bool Pion = false)
    {
        Vector2 pos = FindPos(CasePos);

        Object = (GameObject)Instantiate(Object, pos, Quaternion.identity);
        Object.transform.SetParent(Canvas.transform);
        Board[(int)CasePos.x, (int)CasePos.y] = Object;

        if (Pion)
        {
            ParentPion script = Object.GetComponent<ParentPion>();
            script.Position = CasePos;
            BoardPions.Add(script);
        }
    }
    /// <summary>
    /// Splits the screen into 30 columns and 20 rows, with the board in columns 1..28 and y counted
    /// downward from the top. On 1920x1080 a cell is 64x54, so square (0,0) maps to (1.5*64,
    /// 18.5*54) = (96, 999).
    /// </summary>
    public Vector2 FindPos(Vector2 CasePos)
    {
        float xCase = Screen.width / 30.0f;
        float yCase = Screen.height / 20.0f;
        return new Vector2((CasePos.x + 1 + 0.5f) * xCase, (18 - CasePos.y + 0.5f) * yCase);
    }
    #region Controls
    /// <summary>
    /// Inverts FindPos. On 1920x1080 a click at (100, 80) gives x = floor(100/64) - 1 = 0 and y =
    /// floor(1000/54) - 1 = 17. Clicks in the border cells return CaseNull.
    /// </summary>
    private Vector2 TouchCase()
    {
        Vector2 px = CaseNull;

        float xCase = Screen.width / 30.0f;
        float yCase = Screen.height / 20.0f;
        int x; int y;

        x = (int)Mathf.Floor(Input.mousePosition.x / xCase) - 1;
        y = (int)Mathf.Floor((Screen.height - Input.mousePosition.y) / yCase) - 1;

        if (x >= 0 && x < 28 && y >= 0 && y < 18)
        {
            px = new Vector2(x, y);
        }
        return px;
    }
    #endregion
}
