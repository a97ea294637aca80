/*
 * Plays tower shot sounds through one AudioSource and sets its pitch to a random value between
 * 0.97 and 1.03 before every shot, so repeated shots don't sound identical. Tower picks the method
 * from its towerType string.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour
{
    [SerializeField] private AudioSource src;

    [SerializeField] private AudioClip shoot_Archer_SFX;
    [SerializeField] private AudioClip shoot_Cannon_SFX;
    [SerializeField] private AudioClip shoot_Machine_SFX;
    [SerializeField] private AudioClip shoot_Sniper_SFX;

    public void ArcherShoot()
    {
        pitchSFX();
        src.PlayOneShot(shoot_Archer_SFX);
    }
    public void CannonShoot()
    {
        pitchSFX();
        src.PlayOneShot(shoot_Cannon_SFX);
    }
    public void SniperShoot()
    {
        pitchSFX();
        src.PlayOneShot(shoot_Sniper_SFX);
    }
    public void MachineShoot()
    {
        pitchSFX();
        src.PlayOneShot(shoot_Machine_SFX);
    }
    void pitchSFX()
    {
        src.pitch = Random.Range(0.97f, 1.03f);

    }
}
