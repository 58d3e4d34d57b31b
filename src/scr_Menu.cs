/*
 * Loads the absolute or quick game scene when the matching method is called; Awake does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scr_Menu : MonoBehaviour {
	
	void Awake ()
    {
		
	}

    public void LoadAbsolute()
    {
        SceneManager.LoadScene("sc_Absolute");
    }
    public void LoadQuickGame()
    {
        SceneManager.LoadScene("sc_QuickGame");
    }
}
