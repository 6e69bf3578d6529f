/*
 * Drives one shop entry for a sword: it checks gold before purchase, marks the entry as bought,
 * and equips the sword while unequipping whichever other entry is active. Start restores the
 * bought state from the PlayerPrefs key named by weaponName, and re-equips the sword if the saved
 * enquipWeapon number matches weaponNumber. Equipping adds this entry's damage to the hero and
 * unequipping subtracts it, so the hero's damage carries one sword bonus while only one sword is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponShop : MonoBehaviour {

    public GameObject hero;
    public GameObject sword;
    public int price;
    public Sprite swordIcon;
    public Image swordIconInEnquip;
    public float damage;
    public Image WeaponByuing;
    public Image buyingButton;
    public Sprite buyingIcon;
    public Image ConfirmBuy;
    public Image enoughGold;
    public string weaponName;
    public int weaponNumber;
    public bool isBuying;
    public Image isEnquip;
    public GameObject[] otherWeapons;

    private void Start()
    {
        // GetInt returns 0 for a missing key, so a weapon that was never bought skips loadBuy.
        if(PlayerPrefs.GetInt(weaponName) == 1)
        {
            loadBuy();
        }
        if(PlayerPrefs.HasKey("enquipWeapon"))
        {
            if (PlayerPrefs.GetInt("enquipWeapon") == weaponNumber)
            {
                enquip();
            }
        }
        
    }

    public void trybuy()
    {
        // The two checks never both pass: with 100 gold and a price of 100 the confirm dialog
        // opens, while with 99 gold the not-enough-gold panel opens.
        if (hero.GetComponent<HeroStats>().gold >= price)
        {
            this.ConfirmBuy.gameObject.SetActive(true);
        }
        if (hero.GetComponent<HeroStats>().gold < price)
        {
            this.enoughGold.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Subtracts the price without checking gold again.
    /// </summary>
    public void buy()
    {
        loadBuy();
        hero.GetComponent<HeroStats>().gold -= price;
        
    }

    public void loadBuy()
    {
        this.WeaponByuing.gameObject.SetActive(false);
        buyingButton.sprite = buyingIcon;
        isBuying = true;
    }

    public void enquip()
    {
        // Does nothing when this sword is already active, which keeps its damage from being added
        // twice.
        if (!this.sword.activeSelf)
        {
            // Indexes 0 through 10 are read, so otherWeapons needs at least eleven elements, each
            // with a WeaponShop.
            if (otherWeapons[0].GetComponent<WeaponShop>().sword.activeSelf)
            {
                otherWeapons[0].GetComponent<WeaponShop>().unEnquip();
            }
            if (otherWeapons[1].GetComponent<WeaponShop>().sword.activeSelf)
            {
                otherWeapons[1].GetComponent<WeaponShop>().unEnquip();
            }
            if (otherWeapons[2].GetComponent<WeaponShop>().sword.activeSelf)
            {
                otherWeapons[2].GetComponent<WeaponShop>().unEnquip();
            }
            if (otherWeapons[3].GetComponent<WeaponShop>().sword.activeSelf)
            {
                otherWeapons[3].GetComponent<WeaponShop>().unEnquip();
            }
            if (otherWeapons[4].GetComponent<WeaponShop>().sword.activeSelf)
            {
                otherWeapons[4].GetComponent<WeaponShop>().unEnquip();
            }
            if (otherWeapons[5].GetComponent<WeaponShop>().sword.activeSelf)
            {
                otherWeapons[5].GetComponent<WeaponShop>().unEnquip();
            }
            if (otherWeapons[6].GetComponent<WeaponShop>().sword.activeSelf)
            {
                otherWeapons[6].GetComponent<WeaponShop>().unEnquip();
            }
            if (otherWeapons[7].GetComponent<WeaponShop>().sword.activeSelf)
            {
                otherWeapons[7].GetComponent<WeaponShop>().unEnquip();
            }
            if (otherWeapons[8].GetComponent<WeaponShop>().sword.activeSelf)
            {
                otherWeapons[8].GetComponent<WeaponShop>().unEnquip();
            }
            if (otherWeapons[9].GetComponent<WeaponShop>().sword.activeSelf)
            {
                otherWeapons[9].GetComponent<WeaponShop>().unEnquip();
            }
            if (otherWeapons[10].GetComponent<WeaponShop>().sword.activeSelf)
            {
                otherWeapons[10].GetComponent<WeaponShop>().unEnquip();
            }
            this.sword.SetActive(true);
            hero.GetComponent<HeroController>().sword = this.sword;
            // The bonus is additive: a base of 10 with a bonus of 5 gives 15, and unEnquip later
            // removes the same 5.
            hero.GetComponent<HeroStats>().damage += damage;
            swordIconInEnquip.sprite = swordIcon;
            this.isEnquip.gameObject.SetActive(true);

        }
    }

    public void unEnquip()
    {
        // enquip calls this only for a sword that is active, so the subtraction matches an earlier
        // addition.
        this.sword.SetActive(false);
        hero.GetComponent<HeroStats>().damage -= damage;
        this.isEnquip.gameObject.SetActive(false);
    }

    
}
