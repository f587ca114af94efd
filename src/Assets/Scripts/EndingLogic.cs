using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndingLogic : MonoBehaviour
{

    public Text ScoreText; 
    public Text MoneyText; 
    private ScoreManager scoreManager;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named ScoreManager, which its own Awake keeps alive from the play scene
        // into this one.
        scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
        SoundManager.instance.StopMusic();
    }

    // Update is called once per frame
    void Update()
    {
        if(scoreManager) {
            // The casts truncate, so 12.9 seconds shows as 12.
            ScoreText.text = ((int)scoreManager.GetScore()) + " seconds";  
            MoneyText.text = "$" + ((int)scoreManager.GetMoney());
        }
    }

    public void Back() {
        SceneManager.LoadScene ("Initial");
    }
}
