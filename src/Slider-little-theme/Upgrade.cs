/*
 * Click handler for upgrades; its body is empty, so a click changes nothing.
 */
using UnityEngine;

public class Upgrade : MonoBehaviour
{
    void OnMouseDown()
    {

    }
}
