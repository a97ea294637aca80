/*
 * Applies and saves master, music and effects volume. The PlayerPrefs keys master_SD, music_SD and
 * SFX_SD hold volumes from 0 to 1, while the sliders and labels show 0 to 100. Slider callbacks
 * change volume live, ApplySoundChanges saves it, CancelSoundSave moves the sliders back to the
 * saved values, and ResetSound restores the defaults of 1, 0.5 and 0.5. Start also caps the frame
 * rate and then hides the panel.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameSystemManager : MonoBehaviour
{
    [Header("Sliders")]
    [SerializeField] private Slider Master_SL;
    [SerializeField] private Slider Music_SL;
    [SerializeField] private Slider SFX_SL;

    [Header("Audio")]
    [SerializeField] private AudioSource Music_aud;
    [SerializeField] private AudioSource SFX_aud;

    [Header("TextMesh")]
    [SerializeField] private TextMeshProUGUI Master_value_TM;
    [SerializeField] private TextMeshProUGUI Music_value_TM;
    [SerializeField] private TextMeshProUGUI SFX_value_TM;


    void Start()
    {

        SetupFPS();
        SetupSound();
        SetupSliders();

        // Settings are already applied at this point, so hiding the panel doesn't lose them.
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Labels follow the sliders every frame while the panel is shown.
        SetupTextMesh();
    }

    #region SystemSetup_Section
    /// <summary>
    /// Converts the slider scale to the volume scale, so 75 becomes 0.75.
    /// </summary>
    public void ChangeMaster(float master)
    {
        AudioListener.volume = master/100;
    }
    public void ChangeMusic(float music)
    {
        Music_aud.volume = music/100;
    }
    public void ChangeSFX(float SFX)
    {
        SFX_aud.volume = SFX/100;
    }

    public void SetupSound()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("master_SD", 1f);
        Music_aud.volume = PlayerPrefs.GetFloat("music_SD", 0.5f);
        SFX_aud.volume = PlayerPrefs.GetFloat("SFX_SD", 0.5f);
    }

    public void ApplySoundChanges()
    {
        PlayerPrefs.SetFloat("master_SD", AudioListener.volume);
        PlayerPrefs.SetFloat("music_SD", Music_aud.volume);
        PlayerPrefs.SetFloat("SFX_SD", SFX_aud.volume);
    }

    public void ResetSound()
    {
        PlayerPrefs.SetFloat("master_SD", 1f);
        PlayerPrefs.SetFloat("music_SD", 0.5f);
        PlayerPrefs.SetFloat("SFX_SD", 0.5f);

        // Only the audio volumes are reloaded here; the sliders keep their positions until
        // SetupSliders runs.
        SetupSound();
    }
    public void SetupSliders()
    {
        Master_SL.value = PlayerPrefs.GetFloat("master_SD", 1f)*100;
        Music_SL.value = PlayerPrefs.GetFloat("music_SD", 0.5f) * 100 ;
        SFX_SL.value = PlayerPrefs.GetFloat("SFX_SD", 0.5f) * 100;
    }

    void SetupTextMesh()
    {
        Master_value_TM.text = Master_SL.value.ToString();
        Music_value_TM.text = Music_SL.value.ToString();
        SFX_value_TM.text = SFX_SL.value.ToString();
    }
    public void CancelSoundSave()
    {
        SetupSliders();
        SetupTextMesh();
    }

    void SetupFPS()
    {
        // Unity ignores targetFrameRate while vSync is on, so vSync is turned off first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }


    #endregion

}
