/*
 * Drives the tower edit panel. A tower's click hands over its Tower, Bullet and object, and the
 * panel copies their base and current stats, shows levels, sell value and upgrade costs, and draws
 * a range circle. An upgrade raises one stat, charges the tower's base price, adds that price to
 * the tower's cost and refreshes the texts. Selling refunds 70% of the cost, frees the plot and
 * destroys the tower.
 */
using UnityEngine;
using TMPro;

public class Edit : MonoBehaviour
{
    [Header("Instances")]
    [SerializeField] private ReferenceHandler referenceHandler;
    [SerializeField] private Tower tower;
    [SerializeField] private Bullet bullet;

    [Header("TM")]
    [SerializeField] private TextMeshProUGUI SELL_TM;

    [Space(10)]
    [SerializeField] private TextMeshProUGUI DAMAGE_LEVEL_TM;
    [SerializeField] private TextMeshProUGUI FIRERATE_LEVEL_TM;
    [SerializeField] private TextMeshProUGUI RANGE_LEVEL_TM;

    [Space(10)]
    [SerializeField] private TextMeshProUGUI DAMAGE_COST_TM;
    [SerializeField] private TextMeshProUGUI FIRERATE_COST_TM;
    [SerializeField] private TextMeshProUGUI RANGE_COST_TM;

    [Header("GameObjects")]
    [SerializeField] private GameObject tower_obj;
    [SerializeField] private GameObject range_obj;

    [Header("Default Values")]
    [SerializeField] private int default_towerPrice;
    [SerializeField] private float default_bulletDamage;
    [SerializeField] private float default_towerRate;
    [SerializeField] private float default_towerRange;

    [Header("Normal Values")]
    [SerializeField] private int towerPrice;
    [SerializeField] private float bulletDamage;
    [SerializeField] private float towerRate;
    [SerializeField] private float towerRange;

    [Header("Other Values")]
    [SerializeField] private int HcoinsRest;
    [SerializeField] private string default_towerPrice_st;
    /// <summary>
    /// Set true by SelectTower and cleared after a successful upgrade, so each opening of the panel
    /// allows only one upgrade.
    /// </summary>
    [SerializeField] private bool isEditing;

    public void SelectTower(Tower _tower, Bullet _bullet, GameObject _tower_obj, bool _isEditing)
    {
        isEditing = _isEditing;
        
        gameObject.SetActive(true);
        gameObject.GetComponent<Animator>().Play("UI_Builder_Editor_Open_Animator");

        //Set selected tower
        tower = _tower;

        //Set selected bullet
        bullet = _bullet;

        //Set Tower GameObject
        tower_obj = _tower_obj;

        // Needs tower assigned first, since it reads the tower's range and position.
        SetUpRange();

        SetDefaultValues();
        SetNormalValues();

        SetTMValues();

        SetupMaxLevels();
    }

    private void SetDefaultValues()
    {
        default_towerPrice = tower.default_cost;
        default_bulletDamage = bullet.default_damage;
        default_towerRate = tower.default_fireRate;
        default_towerRange = tower.default_range;
    }

    private void SetNormalValues()
    {
        towerPrice = tower.cost;
        bulletDamage = bullet.damage;
        towerRate = tower.fireRate;
        towerRange = tower.range;
    }

    private void SetTMValues()
    {
        // Every upgrade costs the tower's base price, so all three cost texts show the same
        // number.
        default_towerPrice_st = default_towerPrice.ToString();

        // Sell value is 70% of the current cost, rounded; a cost of 150 shows 105.
        SELL_TM.text = Mathf.RoundToInt(towerPrice * 0.7f).ToString();

        DAMAGE_LEVEL_TM.text = tower.damage_level_st;
        FIRERATE_LEVEL_TM.text = tower.fireRate_level_st;
        RANGE_LEVEL_TM.text = tower.range_level_st;

        DAMAGE_COST_TM.text = default_towerPrice_st;
        FIRERATE_COST_TM.text = default_towerPrice_st;
        RANGE_COST_TM.text = default_towerPrice_st;
    }

    /// <summary>
    /// Runs after SetTMValues and overwrites the texts of any stat already at level 3.
    /// </summary>
    private void SetupMaxLevels()
    {
        if(tower.damage_level == 3)
        {
            DAMAGE_LEVEL_TM.text = "MAX";
            DAMAGE_COST_TM.text = "---";
        }
        if (tower.fireRate_level == 3)
        {
            FIRERATE_LEVEL_TM.text = "MAX";
            FIRERATE_COST_TM.text = "---";
        }
        if (tower.range_level == 3)
        {
            RANGE_LEVEL_TM.text = "MAX";
            RANGE_COST_TM.text = "---";
        }
    }

    public void Sell()
    {
        //Give player 70% of the tower's cost
        referenceHandler.uIGameHandler.Hcoins += Mathf.RoundToInt(towerPrice * 0.7f);
        // Next, the plot is freed by parsing the tower object's name as its index in plots; a name
        // that isn't an integer makes int.Parse throw.
        referenceHandler.uIGameHandler.UpdateHcoinsTM();

        //Delete tower object
        referenceHandler.buildTower.plots[int.Parse(tower_obj.name)].isBuilt = false;

        Destroy(tower_obj); 
        gameObject.SetActive(false);
    }

    public void UpgradeTower(int upgradeID)
    {
        HcoinsRest = referenceHandler.uIGameHandler.Hcoins;
        // Money is checked before isEditing, against the base price, which is the same for every
        // upgrade type.
        if(HcoinsRest < default_towerPrice) { Debug.Log("INSUFFICIENT MONEY!"); return; }
        if(isEditing == false) { return; }

        bool upgraded = false;

        //Damage
        if(upgradeID == 1)
        {
            if(tower.damage_level < 3)
            { 
                // Each step adds 20% of the base damage, not of the current one: with base and
                // current both 10, damage goes to 12, then 14.
                bulletDamage += default_bulletDamage * 0.2f; 
                bullet.damage = bulletDamage;
                tower.damage_level_st += "I";
                tower.damage_level++;
                upgraded = true;
            }
        }
        //Rate
        if (upgradeID == 2)
        {
            if(tower.fireRate_level < 3)
            { 
                // Fire rate and range grow by 10% of their base values per step; a base rate of 2
                // adds 0.2 each time.
                towerRate += default_towerRate * 0.1f; 
                tower.fireRate = towerRate;
                tower.fireRate_level_st += "I";
                tower.fireRate_level++;
                upgraded = true;
            }
        }
        //Range
        if(upgradeID == 3)
        {
            if(tower.range_level < 3)
            { 
                towerRange += default_towerRange * 0.1f;
                tower.range = towerRange;
                tower.range_level_st += "I";
                tower.range_level++;
                // Redraws the range circle at the new size.
                SetUpRange();
                upgraded = true;
            }
        }

        // An unknown ID or a maxed stat leaves money, cost and isEditing unchanged.
        if (upgraded == false) { return; }

        isEditing = false;
        // This also raises the later sell value: cost 100 with base price 100 becomes 200, selling
        // for 140.
        tower.cost += default_towerPrice;

        referenceHandler.uIGameHandler.Hcoins -= default_towerPrice;
        referenceHandler.uIGameHandler.UpdateHcoinsTM();

        SetNormalValues();
        SetTMValues();
        SetupMaxLevels();
    }

    private void SetUpRange()
    {
        // Deactivating and reactivating the circle reruns OnEnable on its components after the
        // resize.
        range_obj.SetActive(false);
        range_obj.transform.localScale = new Vector2(tower.range * 0.192f, tower.range * 0.192f);
        range_obj.transform.position = tower.gameObject.transform.position;
        range_obj.SetActive(true);
    }
}
