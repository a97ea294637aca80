/*
 * Handles a click on a build plot: it moves the green marker to the plot, records the plot's index
 * for BuildTower and opens the building panel.
 */
using UnityEngine;

public class Plot : MonoBehaviour
{
    [SerializeField] private GameObject Building_Panel;
    [SerializeField] private GameObject Building_Block;

    public bool isBuilding;

    [SerializeField] internal object plots_obj;

    BoxCollider2D plotCollider;

    [SerializeField] GameObject plotGreen_obj;

    void Start()
    {
        plotCollider = GetComponent<BoxCollider2D>();
    }

    void OnMouseDown()
    {
        plotGreen_obj.transform.position = gameObject.transform.position;
        plotGreen_obj.SetActive(false);
        // Switching the marker off and then on re-runs its enable logic even if it was already
        // shown.
        plotGreen_obj.SetActive(true);
        EnableBuildingPanel();
    }

    void EnableBuildingPanel()
    {
        // The GameObject name must be an integer string, or Int32.Parse throws.
        PlayerPrefs.SetInt("PlotSelected", System.Int32.Parse(gameObject.name));
        isBuilding = true;
        Building_Panel.SetActive(true);
        Building_Block.SetActive(true);
    }



}
