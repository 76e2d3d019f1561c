using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using TMPro; //Adding to external library for the Score text, also need to add "using with the UI's source/Unity generated script for managing the text"

public class UIManager : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI scoreText;

    [SerializeField]
    private Sprite[] liveSprites;

    [SerializeField]
    private Image _livesImg;

    [SerializeField]
    private GameObject gameOverText;

    [SerializeField]
    private GameObject restartText;

    [SerializeField]
    private GameManager gameManagerRef;



// Start is called before the first frame update
    void Start()
    {
        // Score display starts at 0 to match Player._score.
        scoreText.text = "0";
        gameOverText.SetActive(false);   
        
    }
    
  



    public void UpdateScoreText(int score)
    {
        scoreText.text = "" + score;

    }

    public void UpdateLives(int currentlives){
        // The lives value indexes the sprite array directly, so it needs entries 0 to 3 for the
        // starting 3 lives; a negative value would throw.
        _livesImg.sprite = liveSprites[currentlives];

    }


    /// <summary>
    /// gameManagerRef must be set, or the restart flag never turns on and this throws before
    /// restartText shows.
    /// </summary>
    public void ShowGameOverText(){
        gameOverText.SetActive(true);
        gameManagerRef.GameOver();
        restartText.SetActive(true);
        
    }

    
}//UIManager
