/*
 * Holds a single FormationPiece reference in a public, serializable field.
 */
using UnityEngine;

public class RequireCurrentW : MonoBehaviour
{
    public FormationPiece current;
}
