/*
 * Places the opening army for both sides on the board component of the same GameObject, then has
 * that board set up its maps. Each white piece is added by a call that also adds its black
 * counterpart on the point-mirrored square, so only white coordinates are listed. The two
 * commander pairs are added one by one instead. The prefab array is indexed by piece type: white
 * types in 0–11 and each black type at the same index plus 12. SetUpMaps is called only after
 * every piece has been added.
 */
using UnityEngine;

public class scr_SpawnBoard : MonoBehaviour
{
    private scr_Board Board;

    /// <summary>
    /// Slots 0–11 hold white prefabs and 12–23 the matching black ones. InstantiatePion relies on
    /// this +12 pairing, so a reordered or empty slot puts the wrong piece on the black side.
    /// </summary>
    public GameObject[] PionPrefab = new GameObject[24]; // 12 types de pions par couleur

    void Start()
    {
        // The board must sit on this same GameObject, since every AddObject call below goes
        // through this reference.
        Board = gameObject.GetComponent<scr_Board>();

        // instancie soldats blancs
        InstantiatePion(0, new Vector2(2, 16), true);
        InstantiatePion(0, new Vector2(3, 16), true);
        InstantiatePion(0, new Vector2(4, 16), true);
        InstantiatePion(0, new Vector2(5, 16), true);
        InstantiatePion(0, new Vector2(6, 16), true);
        InstantiatePion(0, new Vector2(7, 16), true);
        InstantiatePion(0, new Vector2(8, 16), true);
        InstantiatePion(0, new Vector2(26, 16), true);
        InstantiatePion(0, new Vector2(25, 16), true);
        InstantiatePion(0, new Vector2(24, 16), true);
        InstantiatePion(0, new Vector2(23, 16), true);
        InstantiatePion(0, new Vector2(22, 16), true);
        InstantiatePion(0, new Vector2(20, 16), true);
        InstantiatePion(0, new Vector2(19, 16), true);

        // instancie capitaines blancs
        InstantiatePion(1, new Vector2(9, 15), true);
        InstantiatePion(1, new Vector2(9, 14), true);
        InstantiatePion(1, new Vector2(9, 13), true);
        InstantiatePion(1, new Vector2(9, 12), true);
        InstantiatePion(1, new Vector2(10, 12), true);
        InstantiatePion(1, new Vector2(11, 12), true);
        InstantiatePion(1, new Vector2(12, 12), true);
        InstantiatePion(1, new Vector2(13, 12), true);
        InstantiatePion(1, new Vector2(14, 12), true);
        InstantiatePion(1, new Vector2(15, 12), true);
        InstantiatePion(1, new Vector2(16, 12), true);
        InstantiatePion(1, new Vector2(17, 12), true);
        InstantiatePion(1, new Vector2(18, 12), true);
        InstantiatePion(1, new Vector2(18, 13), true);
        InstantiatePion(1, new Vector2(18, 14), true);
        InstantiatePion(1, new Vector2(18, 15), true);

        // instancie cavaliers blancs
        InstantiatePion(2, new Vector2(9, 16), true);
        InstantiatePion(2, new Vector2(10, 14), true);
        InstantiatePion(2, new Vector2(10, 13), true);
        InstantiatePion(2, new Vector2(18, 16), true);
        InstantiatePion(2, new Vector2(17, 14), true);
        InstantiatePion(2, new Vector2(17, 13), true);

        // instancie princes blancs
        InstantiatePion(3, new Vector2(10, 16), true);
        InstantiatePion(3, new Vector2(12, 16), true);
        InstantiatePion(3, new Vector2(13, 16), true);
        InstantiatePion(3, new Vector2(14, 16), true);
        InstantiatePion(3, new Vector2(15, 16), true);
        InstantiatePion(3, new Vector2(16, 16), true);
        InstantiatePion(3, new Vector2(17, 16), true);

        // instancie rois blancs
        InstantiatePion(4, new Vector2(10, 15), true);
        InstantiatePion(4, new Vector2(17, 15), true);

        // instancie reines blanches
        InstantiatePion(5, new Vector2(11, 15), true);
        InstantiatePion(5, new Vector2(16, 15), true);

        // instancie ministres blancs
        InstantiatePion(6, new Vector2(11, 14), true);
        InstantiatePion(6, new Vector2(12, 14), true);
        InstantiatePion(6, new Vector2(13, 14), true);
        InstantiatePion(6, new Vector2(14, 14), true);
        InstantiatePion(6, new Vector2(15, 14), true);
        InstantiatePion(6, new Vector2(16, 14), true);

        // instancie martyre blancs
        InstantiatePion(7, new Vector2(11, 13), true);
        InstantiatePion(7, new Vector2(12, 13), true);
        InstantiatePion(7, new Vector2(13, 13), true);
        InstantiatePion(7, new Vector2(14, 13), true);
        InstantiatePion(7, new Vector2(15, 13), true);
        InstantiatePion(7, new Vector2(16, 13), true);

        //instancie batisseur blancs
        InstantiatePion(8, new Vector2(11, 11), true);

        //instancie proxenete blancs
        InstantiatePion(9, new Vector2(12, 15), true);
        InstantiatePion(9, new Vector2(15, 15), true);

        //instancie commandants blancs et noirs
        Board.AddObject(PionPrefab[10], new Vector2(13, 15), true);
        Board.AddObject(PionPrefab[22], new Vector2(13, 2), true);
        Board.AddObject(PionPrefab[11], new Vector2(14, 15), true);
        Board.AddObject(PionPrefab[23], new Vector2(14, 2), true);

        // Runs last, once every piece and its flag have been handed to the board.
        Board.SetUpMaps();
    }

    // Génération des pions
    private void InstantiatePion(int index/*index du type de pion */, Vector2 pos /* position dans la board game */, bool pion = false/* competer la map en fonction de l'object */)
    {
        // Adds the white prefab at pos. index must be 0–11 so that index + 12 stays inside the
        // 24-slot array.
        Board.AddObject(PionPrefab[index], pos, pion);
        // (27 − x, 17 − y) is a point reflection through the board centre. For example, (2, 16)
        // becomes (25, 1) and (9, 15) becomes (18, 2).
        Board.AddObject(PionPrefab[index + 12], new Vector2(27 - pos.x, 17 - pos.y), pion);
    }
}
