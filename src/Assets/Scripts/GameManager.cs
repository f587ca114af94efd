/*
 * Tracks the running game: elapsed time, cash earned and how many unhappy customers may still
 * leave. Each frame it advances the timer and refreshes the three labels. When lives run out it
 * passes the timer and cash to the persistent ScoreManager and loads the Ending scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public AudioClip music;
    public Text TimerText;
    public Text RemainingText;
    public Text MoneyText;
    public float Timer;
    public float Money;
    public int RemainingLives;
    private int CurrentRemainingLives;
    private ScoreManager scoreManager;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.instance.PlayMusic(music);
        Timer = 0;
        Money = 0;
        // Only this private copy is decremented, so the configured RemainingLives stays as set; a
        // starting count of zero or less ends the game on the first unhappy customer.
        CurrentRemainingLives = RemainingLives;
        scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
    }

    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        TimerText.text = ((int)Timer) + "";
        RemainingText.text = "Remaining: " + CurrentRemainingLives;
        MoneyText.text = "Cash: " + Money;
    }

    public void ReportUnhappyCustomer()
    {
        CurrentRemainingLives--; 
        if(CurrentRemainingLives <= 0) {
            //Finish game
            EndGame(); 
        }
    }

    public void AddMoney(float value)
    {
        Money += value;
    }

    private void EndGame()
    {
        Debug.Log("You lose the game!");
        scoreManager.SetScore(Timer, Money);

        SceneManager.LoadScene ("Ending");
    }
}
