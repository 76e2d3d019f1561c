using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private bool _gameOver = false;

// Update is called once per frame
    void Update()
    {
        //can only call scene for restart after gameover boolean is active
      if(Input.GetKeyDown(KeyCode.R) && _gameOver == true)
      {
        // Build index 0 is reloaded; this assumes the play scene sits at index 0, while MainMenu
        // loads index 1.
        SceneManager.LoadScene(0);
      } //if

    } //Update

    /// <summary>
    /// Sets the flag only; the R key check in Update does the reload.
    /// </summary>
    public void GameOver()
    {
        _gameOver = true;
    }



} //GameManager
