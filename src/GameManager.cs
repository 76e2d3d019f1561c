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
        // Reloads the play scene, build index 1 as in MainMenu; the main menu sits at index 0.
        SceneManager.LoadScene(1);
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
