/*
 * On click, spawns a copy of the tower at this object's position, makes this sprite fully opaque
 * and logs its name. Activating the reference first makes the copy start active.
 */
using UnityEngine;

public class TestingScript : MonoBehaviour
{
    [SerializeField] private string _name;
    [SerializeField] GameObject tower;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("started");
    }
    public void OnMouseDown()
    {
        tower.SetActive(true);
        Instantiate(tower, transform.position, Quaternion.identity);
        Color color = gameObject.GetComponent<SpriteRenderer>().color;
        color.a = 1f;
        gameObject.GetComponent<SpriteRenderer>().color = color;
        Debug.Log(_name);
    }

}
