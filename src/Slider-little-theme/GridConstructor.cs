/*
 * Lays out a grid of plot instances one unit apart under this object, with rows going down and
 * columns going right. For x_size 3 and y_size 2 it makes six plots, named "0,0" through "2,-1" as
 * column,row.
 */
using UnityEngine;

public class GridConstructor : MonoBehaviour
{
    [SerializeField] private GameObject plotPrefab;

    [SerializeField] private float x_size;

    [SerializeField] private float y_size;
    void Start()
    {
        float tx = gameObject.transform.position.x;
        float ty = gameObject.transform.position.y;

        for (int x = 0;x>-y_size;x--)
        {
            for(int y = 0; y< x_size; y++)
            {
                GameObject newObject = Instantiate(plotPrefab);
                newObject.name = y.ToString() + "," + x.ToString();
                newObject.transform.position = new Vector2(tx + y, ty + x);
                newObject.transform.parent = gameObject.transform;
            }
        }
    }

    void Update()
    {
        
    }
}
