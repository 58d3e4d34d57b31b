/*
 * Picks one capital position per side, then spawns a base at every entry of PosBases through
 * scr_Board.AddBase, giving capitals prefab 5.
 */
using UnityEngine;

public class scr_SpawnBases : MonoBehaviour {

    public GameObject[] BasePrefab = new GameObject[6]; //Every base
    public Vector2[] PosBases = new Vector2[12]; //Every posBase
    private int[] Capital = new int[2]; //White and Black BaseX

    void Start ()
    {
        // The integer Random.Range excludes its maximum, so Capital[0] is in 0..4 and Capital[1]
        // in 6..10, and other bases never draw prefab 5.
        Capital[0] = Random.Range(0, 5);
        Capital[1] = Random.Range(6, 11);

        for (int i = 0; i < PosBases.Length; i++) //SpawnBases
        {
            int prefab = 5;
            if (i != Capital[0] && i != Capital[1])
            {
                prefab = Random.Range(0, 5);
            }
            GetComponent<scr_Board>().AddBase(BasePrefab[prefab], PosBases[i]);
        }
	}
}
