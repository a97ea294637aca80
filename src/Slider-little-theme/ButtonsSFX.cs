/*
 * Plays click or cancel sounds as one-shots on one shared AudioSource, so overlapping presses
 * don't cut each other off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsSFX : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;

    [SerializeField] private AudioClip Click_Button_SFX;
    [SerializeField] private AudioClip Cancel_Button_SFX;

    public void Play_Click_SFX()
    {
        audioSource.PlayOneShot(Click_Button_SFX);
    }

    public void Play_Cancle_SFX()
    {
        audioSource.PlayOneShot(Cancel_Button_SFX);
    }
}
