/*
 * Loads a language text file from Resources and writes its words into five groups of menu labels.
 * A language button's click (Get_Language) takes the language from its child label's object name
 * and saves it together with the button's name. On Start, SetupLanguage reloads the saved language
 * and replays the saved button's click listeners. MarkLanguage highlights one button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LanguageManager : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI[] MainMenu;
    [SerializeField] TextMeshProUGUI[] Options;
    [SerializeField] TextMeshProUGUI[] Sound;
    [SerializeField] TextMeshProUGUI[] Language;
    [SerializeField] TextMeshProUGUI[] Credits;

    [SerializeField] Button[] Languages_BT;

    [SerializeField] string[] words;
    [SerializeField] string[] temp;
    [SerializeField] string filepath;

    [SerializeField] string Sentence;
    [SerializeField] string lang;

    [SerializeField] string SelectedLanguageButton;

    [SerializeField] int i = 0;
    [SerializeField] int count = 0;

    [SerializeField] Sprite spriteBlue;
    [SerializeField] Sprite spriteGrey;




    void Start()
    {
        SetupLanguage();
    }

    public void Get_Language()
    {
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            // The language code is the child label's GameObject name, not its visible text.
            lang = EventSystem.current.currentSelectedGameObject.GetComponentInChildren<TextMeshProUGUI>().name;
            PlayerPrefs.SetString("SelectedLanguageButton", EventSystem.current.currentSelectedGameObject.name);
            ApplyLanguage();
        }
    }

    void ApplyLanguage()
    {
        PlayerPrefs.SetString("language", lang);
        filepath = "Languages/" + lang;

        // The path is Resources/Languages/<lang>; if the asset is missing, every label stays as it
        // is.
        TextAsset txtFile = Resources.Load(filepath) as TextAsset;
        if (txtFile != null)
        {
            words = txtFile.text.Split('\n');

            // Each line must contain a colon, including any empty last line after a final newline.
            // Only the text between the first and second colon is kept, so "menu:Play,Options"
            // becomes "Play,Options".
            for (i = 0; i < words.Length; i++)
            {
                Sentence = words[i];
                temp = Sentence.Split(':');
                Sentence = temp[1];
                words[i] = temp[1];
            }

            for (i = 0; i < words.Length; i++)
            {
                foreach (string word in words[i].Split(','))
                {

                    if (i == 0)
                    {
                        MainMenu[count].text = word;
                        count++;
                    }
                    if (i == 1)
                    {
                        Options[count].text = word;
                        count++;
                    }
                    if (i == 2)
                    {
                        Sound[count].text = word;
                        count++;
                    }
                    if (i == 3)
                    {
                        Language[count].text = word;
                        count++;
                    }
                    if (i == 4)
                    {
                        Credits[count].text = word;
                        count++;
                    }

                }
                // count indexes labels within one group, so it restarts for each line.
                count = 0;
            }
        }
    }


    public void SetupLanguage()
    {
        lang = PlayerPrefs.GetString("language");

        ApplyLanguage();

        SelectedLanguageButton = PlayerPrefs.GetString("SelectedLanguageButton");

        for (int i = 0; i < Languages_BT.Length; i++)
        {
            if (Languages_BT[i].name == SelectedLanguageButton)
            {
                // Invoking onClick runs whatever the inspector wired to that button, as a real
                // click would.
                Languages_BT[i].onClick.Invoke();
            }
        }
    }

    public void MarkLanguage(int languageNo)
    {
        for (int i = 0; i < Languages_BT.Length; i++)
        {
            // A number out of range turns every button grey.
            if (i == languageNo)
            {
                Languages_BT[i].GetComponent<Image>().sprite = spriteBlue;
            }
            else
            {
                Languages_BT[i].GetComponent<Image>().sprite = spriteGrey;
            }
        }
    }
}
