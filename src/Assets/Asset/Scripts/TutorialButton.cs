/// <summary>
/// Advances a tutorial text through an array of step strings on each click, using the Japanese
/// array when that language is set; the last step relabels the button, and the next click loads the
/// main menu scene.
/// </summary>
[System.Serializable]
public class TutorialButton : UnityEngine.MonoBehaviour {
    public UnityEngine.TextMesh tutText;
    public UnityEngine.TextMesh butText;
    public string[] steps;
    public string[] steps_jp;
    public string backToMenu_jp;
    private int current = 0;
    public virtual void Start() {
        if (LanguageSetting.Japanese) {
            // Replaces the whole array, so steps_jp needs at least one entry for the steps[0] read
            // below.
            steps = steps_jp;
        }
        tutText.text = steps[0];
    }
    
    public virtual void OnClick() {
        if (steps.Length > current + 1) {
            current++;
            tutText.text = steps[current];
            // With 3 steps, clicks move current from 0 to 1 to 2, relabelling at 2; the third
            // click loads the menu.
            if (steps.Length == current + 1) {
                butText.text = "Back To menu";
                if (LanguageSetting.Japanese) {
                    butText.text = backToMenu_jp;
                }
            }
        }
        else if (steps.Length <= current + 1) {
            UnityEngine.Application.LoadLevel("MainMenu");
        }
    }
}
