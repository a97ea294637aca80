/*
 * Builds the tower chosen on the building panel at the plot the player last clicked. Plot stores
 * that plot's index under the PlayerPrefs key "PlotSelected", and Build reads it and prices the
 * tower. Only if the player's Hcoins cover the cost does Build spend them, spawn the tower with a
 * smoke puff and close the panel through Cancle, which resets the key to -1.
 */
using UnityEngine;

public class BuildTower : MonoBehaviour
{
    /// <summary>
    /// Projected balance after the pending purchase; a negative value means the player can't afford
    /// it.
    /// </summary>
    [SerializeField] private int HcoinsRest;

    [SerializeField] private GameObject[] towers;
    [SerializeField] private GameObject[] plots_obj;
    GameObject tower;

    [SerializeField] private UIGameHandler uIGameHandler;

    [SerializeField] private GameObject plotGreen_obj;

    private Plot[] plots;

    [SerializeField] private ParticleSystem buildSmoke_PS;

    private void Awake()
    {
        PlayerPrefs.SetInt("PlotSelected", -1);
    }

    void Start()
    {
        SetupPlots();
    }

    void BuildSmokeEffect()
    {
        if(buildSmoke_PS != null)
        {
            buildSmoke_PS.transform.position = tower.transform.position;
            buildSmoke_PS.gameObject.SetActive(true);
            buildSmoke_PS.Play();
        }
    }

    /// <summary>
    /// Costs are 0=50, 1=100, 2=150, 3=200, 4=250, 5 and 6=300, 7=400 and 8=75; any other number
    /// leaves the balance unchanged. For example, 120 coins and tower 1 leave 20.
    /// </summary>
    void UpdateHcoins(int towerNo)
    {
        HcoinsRest = uIGameHandler.Hcoins;
        if(towerNo == 0)
        {
            HcoinsRest -= 50;
        }
        if (towerNo == 1)
        {
            HcoinsRest -= 100;
        }
        if (towerNo == 2)
        {
            HcoinsRest -= 150;
        }
        if (towerNo == 3)
        {
            HcoinsRest -= 200;
        }
        if (towerNo == 4)
        {
            HcoinsRest -= 250;
        }
        if (towerNo == 5)
        {
            HcoinsRest -= 300;
        }
        if (towerNo == 6)
        {
            HcoinsRest -= 300;
        }
        if (towerNo == 7)
        {
            HcoinsRest -= 400;
        }
        if (towerNo == 8)
        {
            HcoinsRest -= 75;
        }
    }

    public void Build(int towerNo)
    {
        int plotNo = PlayerPrefs.GetInt("PlotSelected");
        UpdateHcoins(towerNo);
        // With too few coins nothing changes and the panel stays open.
        if(HcoinsRest >= 0)
        {
            uIGameHandler.Hcoins = HcoinsRest;
            // plotNo indexes plots, which keeps the order of plots_obj, so a plot's name must
            // equal its position there.
            tower = Instantiate(towers[towerNo], plots[plotNo].transform.position, Quaternion.identity);
            // Must run after Instantiate, because it places the smoke at the new tower's position.
            BuildSmokeEffect();
            Cancle();
        }
    }

    public void Cancle()
    {
        PlayerPrefs.SetInt("PlotSelected", -1);
        gameObject.SetActive(false);
        plotGreen_obj.SetActive(false);
    }

    void SetupPlots()
    {
        plots = new Plot[plots_obj.Length];
        for(int i = 0; i < plots_obj.Length; i++)
        {
            plots[i] = plots_obj[i].GetComponent<Plot>();
        }
    }
}
