/*
 * Represents one spell entry in the shop. Start restores the bought state from the PlayerPrefs key
 * named by magicName, and the equipped state from "enquipMagic" matching magicNumber. trybuy opens
 * either the confirmation panel or the not-enough-gold panel. buy applies the purchase and takes
 * the gold. enquip turns off the hero's running toggle spells and unequips the other entries
 * listed in otherMagic, then shows this spell's button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagicShop : MonoBehaviour
{
    public GameObject hero;
    /// <summary>
    /// Compared with HeroStats.gold in trybuy and deducted in buy.
    /// </summary>
    public int price;
    public Sprite magicIcon;
    public Image magicIconInEnquip;
    public Image MagicByuing;
    public Image buyingButton;
    public Sprite buyingIcon;
    public Image ConfirmBuy;
    public Image enoughGold;
    public string magicName;
    /// <summary>
    /// Matched against the saved "enquipMagic" value to restore the equipped entry.
    /// </summary>
    public int magicNumber;
    public bool isBuying;
    public Button magicButton;
    public Image isEnquip;
    /// <summary>
    /// enquip reads indices 0 through 7, so the array needs at least eight entries, each carrying a
    /// MagicShop.
    /// </summary>
    public GameObject[] otherMagic;

    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key, so a spell never bought stays locked.
        if(PlayerPrefs.GetInt(magicName) == 1)
        {
            loadBuy();
        }
        // HasKey keeps a missing key from reading as 0 and equipping an entry whose magicNumber is
        // 0.
        if(PlayerPrefs.HasKey("enquipMagic") && PlayerPrefs.GetInt("enquipMagic") == magicNumber)
        {
            enquip();
        }
    }

    public void trybuy()
    {
        // Exactly one panel opens; gold equal to the price counts as enough.
        if (hero.GetComponent<HeroStats>().gold >= price)
        {
            ConfirmBuy.gameObject.SetActive(true);
        }
        if (hero.GetComponent<HeroStats>().gold < price)
        {
            enoughGold.gameObject.SetActive(true);
        }
    }

    public void buy()
    {
        // Gold is not rechecked here; the confirmation panel from trybuy is what guards it.
        loadBuy();
        hero.GetComponent<HeroStats>().gold -= price;
    }

    /// <summary>
    /// Shared by a fresh purchase and the Start restore; it hides the purchase panel and swaps the
    /// button sprite without touching gold.
    /// </summary>
    public void loadBuy()
    {
        MagicByuing.gameObject.SetActive(false);
        buyingButton.sprite = buyingIcon;
        isBuying = true;
    }

    public void enquip()
    {
        // The active isEnquip marker means this entry is already equipped, so a repeated call does
        // nothing.
        if(isEnquip.gameObject.activeSelf == false)
        {
            // Running toggle spells are switched off first so their objects and mana drain do not
            // carry over to the new spell.
            if (hero.GetComponent<HeroMagic>().flame)
            {
                hero.GetComponent<HeroMagic>().UseFlameOff();
            }
            if (hero.GetComponent<HeroMagic>().MagicShield)
            {
                hero.GetComponent<HeroMagic>().UseMagicShieldOff();
            }
            if (hero.GetComponent<HeroMagic>().FairyMagic)
            {
                hero.GetComponent<HeroMagic>().UseFairyOff();
            }
            // Each other entry that is currently equipped loses its marker and has its spell
            // button hidden.
            if(otherMagic[0].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf == true)
            {
                otherMagic[0].GetComponent<MagicShop>().unEnquip();
                otherMagic[0].GetComponent<MagicShop>().magicButton.gameObject.SetActive(false);
            }
            if (otherMagic[1].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf == true)
            {
                otherMagic[1].GetComponent<MagicShop>().unEnquip();
                otherMagic[1].GetComponent<MagicShop>().magicButton.gameObject.SetActive(false);
            }
            if (otherMagic[2].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf == true)
            {
                otherMagic[2].GetComponent<MagicShop>().unEnquip();
                otherMagic[2].GetComponent<MagicShop>().magicButton.gameObject.SetActive(false);
            }
            if (otherMagic[3].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf == true)
            {
                otherMagic[3].GetComponent<MagicShop>().unEnquip();
                otherMagic[3].GetComponent<MagicShop>().magicButton.gameObject.SetActive(false);
            }
            if (otherMagic[4].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf == true)
            {
                otherMagic[4].GetComponent<MagicShop>().unEnquip();
                otherMagic[4].GetComponent<MagicShop>().magicButton.gameObject.SetActive(false);
            }
            if (otherMagic[5].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf == true)
            {
                otherMagic[5].GetComponent<MagicShop>().unEnquip();
                otherMagic[5].GetComponent<MagicShop>().magicButton.gameObject.SetActive(false);
            }
            if (otherMagic[6].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf == true)
            {
                otherMagic[6].GetComponent<MagicShop>().unEnquip();
                otherMagic[6].GetComponent<MagicShop>().magicButton.gameObject.SetActive(false);
            }
            if (otherMagic[7].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf == true)
            {
                otherMagic[7].GetComponent<MagicShop>().unEnquip();
                otherMagic[7].GetComponent<MagicShop>().magicButton.gameObject.SetActive(false);
            }

            magicIconInEnquip.sprite = magicIcon;
            magicButton.gameObject.SetActive(true);
            isEnquip.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only hides the marker; enquip hides the spell button itself.
    /// </summary>
    public void unEnquip()
    {
        isEnquip.gameObject.SetActive(false);
    }
}
