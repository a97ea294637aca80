using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Loads build index selectScene in the background and mirrors progress on a 0–100 slider and a
/// percent label.
/// </summary>
public class AsyncLoader : MonoBehaviour
{
    [SerializeField] private Slider loadingSlider;
    [SerializeField] private TextMeshProUGUI loadingValue;
    [SerializeField] private int selectScene;

    void Start()
    {
        SelectScene(selectScene);
    }

    void SelectScene(int sceneIndex)
    {
        StartCoroutine(LoadLevelAsync(sceneIndex));
        // timeScale is global and survives scene loads, so the new scene starts at normal speed.
        Time.timeScale = 1f;
    }

     System.Collections.IEnumerator LoadLevelAsync(int sceneLevel)
     {
         AsyncOperation loadOperation = SceneManager.LoadSceneAsync(sceneLevel);
         
         while(loadOperation.isDone==false)                          //The loop executes until the scene loaded is done
         {
             /* During the loading process, the progress value is 0.9 when scene is done loading and ready to activate.
              * We want to keep the slider value to 1 when the scene is fully loaded. This is why we divide on 0.9 */
             float progressValue = Mathf.Clamp01(loadOperation.progress / 0.9f);
             
             // Example: progress 0.45 gives 0.5, so the slider reads 50 and the text "50%".
             loadingSlider.value = progressValue * 100;              //Set the loading slider value to progress value * 100.
             loadingValue.text = (progressValue * 100).ToString("F0") + "%";        //Set the text progress value to the progress value.
             yield return null;                                      //Waits until the next frame execution.
         }   
     }
}
