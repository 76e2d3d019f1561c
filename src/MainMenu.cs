using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;


public class MainMenu : MonoBehaviour
{

    //Details: "Function bound to UI button via OnClick() handler in Inspector"
    public void LoadGame()
    {
        // The game scene must be at build index 1, since GameManager restarts index 0.
        SceneManager.LoadScene(1);

    }//LoadGame 
} //Menu
