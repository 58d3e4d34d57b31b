/*
 * Shows or hides one target GameObject on request; when none is assigned in the inspector, Start
 * uses the first child of the object tagged ToFind.
 */
using UnityEngine;

public class ActiveOnMouseover : MonoBehaviour
{
    public GameObject ToActive;
    public string ToFind;

    // Start is called before the first frame update
    void Start()
    {
        if(ToActive == null)
            ToActive = GameObject.FindWithTag(ToFind).transform.GetChild(0).gameObject;
    }

    public void Active()
    {
        ToActive.SetActive(true);
    }

    public void Desactive()
    {
        ToActive.SetActive(false);
    }
}
