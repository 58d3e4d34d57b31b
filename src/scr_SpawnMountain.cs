/*
 * Adds two straight mountain ridges to the board on the same GameObject, each passing through a
 * fixed anchor square. Each ridge gets a random direction and a random position along that
 * direction. Vertical and horizontal ridges are five blocks long and diagonal ones four. The
 * random offset keeps the anchor inside the ridge.
 */
using UnityEngine;

public class scr_SpawnMountain : MonoBehaviour
{
    public GameObject Mountain;

    private enum EStateDir { Vertical, Horizontal, DiagonalUpLeft, DiagonalUpRight }

    // Use this for initialization
    void Start()
    {
        CreateMountain(new Vector2(8, 8));
        CreateMountain(new Vector2(19, 9));
    }

    private void CreateMountain(Vector2 pos)
    {
        int nbrBlock;
        int offset;

        // The integer Random.Range excludes its upper bound, so state is one of the four enum
        // values.
        EStateDir state = (EStateDir)Random.Range(0, 4);

        if (state == EStateDir.Horizontal || state == EStateDir.Vertical)
        {
            nbrBlock = 5;
        } 
        else
        {
            nbrBlock = 4;
        }
        if (nbrBlock == 5)
        {
            // Offset is −4..4 here and ±1..2 for diagonals, always smaller in size than nbrBlock,
            // so the walk starting at pos − offset·dir reaches pos. Example: diagonal (1,1), pos
            // (19,9), offset −2 gives (21,11), (20,10), (19,9), (18,8).
            offset = Random.Range(-nbrBlock + 1, nbrBlock);
        }
        else if (Random.Range(0, 2) == 1)
        {
            offset = Random.Range(1, 3);
        }
        else
        {
            offset = Random.Range(-2, 0);
        }

        int step;
        // The step sign follows the offset's sign, so the range grows back towards pos. For
        // offset = 3 with dir (1,0) and pos (8,8), blocks go from (5,8) to (9,8).
        if (offset >= 0)
        {
            step = 1;
        }
        else
        {
            step = -1;
        }

        Vector2 dir;
        switch (state)
        {
            case EStateDir.Vertical:
                dir = new Vector2(0, 1);
                break;
            case EStateDir.Horizontal:
                dir = new Vector2(1, 0);
                break;
            case EStateDir.DiagonalUpLeft:
                dir = new Vector2(1, -1);
                break;
            case EStateDir.DiagonalUpRight:
                dir = new Vector2(1, 1);
                break;
            default:
                dir = new Vector2(0, 0);
                break;
        }

        Vector2 blockPos = pos - offset * dir;

        for (int i = 0; i < nbrBlock; i++)
        {
            // Mountains are added with the flag false, unlike the pieces.
            GetComponent<scr_Board>().AddObject(Mountain, blockPos, false);
            blockPos += dir * step;
        }
    }
}
