using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;


public class MainMenu : MonoBehaviour
{

    //Details: "Function bound to UI button via OnClick() handler in Inspector"
    public void LoadGame()
    {
        // The game scene must be at build index 1, which GameManager also reloads on restart.
        SceneManager.LoadScene(1);

    }//LoadGame 
} //Menu
