using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InitialLogic : MonoBehaviour
{
    public AudioClip music;
    public RawImage BackgroundImg;
    public RawImage CreditsImg;
    /// <summary>
    /// Tracks which of the two images is shown. Exactly one is enabled at a time.
    /// </summary>
    bool ShowingCredits;

    // Start is called before the first frame update
    void Start()
    {
        CreditsImg.enabled = false;
        BackgroundImg.enabled = true;
        ShowingCredits = false;
        // Uses the persistent SoundManager, which must already exist when this scene starts.
        SoundManager.instance.PlayMusic(music);
    }

    // Update is called once per frame
    void Update()
    {
        // Any click while the credits are shown returns to the background image.
        if(Input.GetMouseButtonDown(0)) {
            if(ShowingCredits) { //se estiver exibindo a tela de creditos, reseta o estado
                CreditsImg.enabled = false;
                BackgroundImg.enabled = true;
                ShowingCredits = false;
            }
        }
    }

    public void Play() {
        // Scene names must match scenes added to the build.
        SceneManager.LoadScene("main");
    }

    public void Credits() {
        if(!ShowingCredits) {
            CreditsImg.enabled = true;
            BackgroundImg.enabled = false;
            ShowingCredits = true;
        }
    }

    public void Exit() {
        // Has no effect when running inside the editor.
        Application.Quit(); 
    }
}
