/*
 * Hides its object and moves it to the origin one second after Start; both log lines print at
 * once.
 */
using UnityEngine;

public class BuildEffect : MonoBehaviour
{
    void Start()
    {
        Debug.Log("Before wait");
        Invoke("Buildeffect", 1.0f);        
        Debug.Log("after wait");
    }

    void Buildeffect()
    {
        gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(0.0f,0.0f,0.0f);
    }

}
