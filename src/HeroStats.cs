/*
 * Holds the hero's gold, damage, health, mana and experience, loads them from PlayerPrefs when the
 * scene starts and redraws the game and stats screens from them every frame. Update also
 * regenerates mana, clamps health and mana to their limits, animates the experience bar and levels
 * the hero up once the bar is full, granting points that the upgrade methods spend. The upgrade
 * methods are public for the stats-screen buttons, whose interactable state Update keeps in step
 * with expPoints.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HeroStats : MonoBehaviour {
	public int gold;
	public Text goldTextGame, goldTextStats;
	public float damage;
	public Text damageTextStats;
	public Button damageUpg;
	public float myselfDamage;
	public float health, maxHealth;
	public Text healthTextStats, healthTextGame;
	public Slider healthSlider;
	public Button healthUpg;
	public float mana, maxMana;
	public Text manaTextStats, manaTextGame;
	public Slider manaSlider;
	public Button manaUpg;
	float manaRegenTimer;
	public int level;
	public Text levelTextGame, levelTextStats, levelUpText;
	public int currentExp, NeedExp;
	public Text ExpTextStats, ExpTextGame;
	public Slider ExpSlider, ExpSliderStats;
	public int expPoints;
	public Text expPointsTextStats;
	public Image expPointsControl;
	public Text expPointsControlText;

	void Start () {
		//Прогружаем статы при запуске игры
		if (PlayerPrefs.HasKey("gold"))
			gold = PlayerPrefs.GetInt("gold");
		if (PlayerPrefs.HasKey("MaxHealth"))
			maxHealth = PlayerPrefs.GetFloat("MaxHealth");
		if (PlayerPrefs.HasKey("MaxMana"))
			maxMana = PlayerPrefs.GetFloat("MaxMana");
		if (PlayerPrefs.HasKey("heroLevel"))
			level = PlayerPrefs.GetInt("heroLevel");
		if (PlayerPrefs.HasKey ("MaxExp"))
			NeedExp = PlayerPrefs.GetInt ("MaxExp");
		if (PlayerPrefs.HasKey ("CurExp"))
			currentExp = PlayerPrefs.GetInt ("CurExp");
		if (PlayerPrefs.HasKey ("ExpPoints"))
			expPoints = PlayerPrefs.GetInt ("ExpPoints");
		if (PlayerPrefs.HasKey ("myDamage"))
			myselfDamage = PlayerPrefs.GetFloat ("myDamage");
		if (PlayerPrefs.HasKey ("damageUpg"))
			damage += PlayerPrefs.GetFloat ("myDamage");
		// Read after MaxHealth, so a stored healthUpg value replaces it; manaUpg below overrides
		// MaxMana the same way.
		if (PlayerPrefs.HasKey ("healthUpg"))
			maxHealth = PlayerPrefs.GetFloat ("healthUpg");
		if (PlayerPrefs.HasKey ("manaUpg"))
			maxMana = PlayerPrefs.GetFloat ("manaUpg");

		//Если сессия началась заново, то текущая жизнь = максимальная жизнь и тоже с маной
		health = maxHealth;
		// Current health and mana are not loaded from PlayerPrefs, so each session starts full
		// once the maximums above are settled.
		mana = maxMana;
	}

	void Update () {
		//Округление
		damage = Mathf.RoundToInt (damage);
		health = Mathf.RoundToInt (health);
		maxHealth = Mathf.RoundToInt (maxHealth);
		mana = Mathf.RoundToInt (mana);
		maxMana = Mathf.RoundToInt (maxMana);
		currentExp = Mathf.RoundToInt (currentExp);
		NeedExp = Mathf.RoundToInt (NeedExp);

		//Значения статов на экране
		damageTextStats.text = "" + damage;
		goldTextGame.text = "" + gold;
		// The expPoints badge is shown only while unspent points remain.
		if (expPoints > 0) {
			expPointsControl.gameObject.SetActive (true);
			expPointsControlText.text = "" + expPoints;
		}
		if (expPoints <= 0) {
			expPointsControl.gameObject.SetActive (false);
		}
		if (Application.systemLanguage != SystemLanguage.Russian) {
			goldTextStats.text = "Gold: " + gold;
		} else {
			goldTextStats.text = "Золото: " + gold;
		}

		//Здоровье
		healthSlider.maxValue = maxHealth;
		healthSlider.value = health;
		healthTextGame.text = health + "/" + maxHealth;
		healthTextStats.text = health + "/" + maxHealth;

		//Мана
		manaSlider.maxValue = maxMana;
		manaSlider.value = mana;
		manaTextGame.text = mana + "/" + maxMana;
		manaTextStats.text = mana + "/" + maxMana;
		manaRegenTimer += Time.deltaTime;
		// The regen interval is 100/maxMana seconds, so larger pools refill faster: with maxMana
		// 50 the hero gains 2 mana every 2 seconds, with 200 every half second. The float division
		// gives infinity at maxMana 0, so no regen happens then.
		if (manaRegenTimer >= 100 / maxMana) {
			mana += 2;
			manaRegenTimer = 0;
		}

		//Опыт и уровень
		if (level < 99) {
			ExpSlider.maxValue = NeedExp;
			if (ExpSlider.value < currentExp && ExpSlider.value != currentExp) {
				// The bar eases toward currentExp at twice NeedExp per second, so filling an empty
				// bar takes about half a second.
				ExpSlider.value += NeedExp * Time.deltaTime * 2;
			}
			if (ExpSlider.value > currentExp && ExpSlider.value != currentExp) {
				ExpSlider.value -= NeedExp * Time.deltaTime * 2;
			}
			ExpTextGame.text = "" + currentExp + "/" + NeedExp;
			ExpTextStats.text = "" + currentExp + "/" + NeedExp;
			levelTextGame.text = "" + level;
			levelTextStats.text = "" + level;
		}
		// Level 99 is the cap: the level is pinned there and the bar is shown full, with a text in
		// place of the numbers.
		if (level >= 99) {
			level = 99;
			levelTextGame.text = "99";
			levelTextStats.text = "99";
			ExpSlider.value = ExpSlider.maxValue;
			if (Application.systemLanguage != SystemLanguage.Russian) {
				ExpTextGame.text = "Maximum level";
				ExpTextStats.text = "Maximum level";
			} else {
				ExpTextGame.text = "Максимальный уровень";
				ExpTextStats.text = "Максимальный уровень";
			}
		}
			
		expPointsTextStats.text = "" + expPoints;
		ExpSliderStats.maxValue = NeedExp;
		ExpSliderStats.value = currentExp;

		//Условия на здоровье и ману
		if (health > maxHealth) {
			health = maxHealth;
		}
		if (health <= 0) {
			health = 0;
		}
		if (mana > maxMana) {
			mana = maxMana;
		}
		if (mana <= 0) {
			mana = 0;
		}

		//Апгрейд уровня при достижении макс. опыта
		if (ExpSlider.value >= ExpSlider.maxValue && level < 99) {
			// Leveling waits for the animated bar to reach its maximum. Extra experience carries
			// over: with NeedExp 20 and currentExp 23 the hero gains a level and a point,
			// currentExp becomes 3 and NeedExp 25.
			if (currentExp > NeedExp) {
				int buffer = currentExp - NeedExp;
				level ++;
				expPoints ++;
				currentExp = buffer;
				NeedExp += 5;
				Instantiate (levelUpText, GetComponent<HeroController> ().textSpawn.transform.position,
					Quaternion.identity, GetComponent<HeroController> ().textSpawn.transform.parent);
			}
			// An exact match levels up with nothing carried over, leaving currentExp at 0.
			if (currentExp == NeedExp) {
				level ++;
				expPoints ++;
				currentExp = 0;
				NeedExp += 5;
				Instantiate (levelUpText, GetComponent<HeroController> ().textSpawn.transform.position,
					Quaternion.identity, GetComponent<HeroController> ().textSpawn.transform.parent);
			}
		}

		// Функции кнопок для улучшения
		if (expPoints <= 0) {
			damageUpg.interactable = false;
			healthUpg.interactable = false;
			manaUpg.interactable = false;
		}
		if (expPoints >= 1) {
			damageUpg.interactable = true;
			healthUpg.interactable = true;
			manaUpg.interactable = true;
		}
	}

	/// <summary>
	/// Each upgrade spends one point and does nothing when none are left; damage and myselfDamage
	/// both grow by 2.
	/// </summary>
	public void DamageUpgrade	() {
		if (expPoints >= 1) {
			damage += 2;
			myselfDamage += 2;
			expPoints --;
		}
	}
	/// <summary>
	/// Current health rises with the maximum, so the upgrade never leaves the hero further below
	/// full.
	/// </summary>
	public void HealthUpgrade	() {
		if (expPoints >= 1) {
			maxHealth += 15;
			health += 15;
			expPoints --;
		}
	}
	/// <summary>
	/// Mana works like health: current and maximum both gain 10.
	/// </summary>
	public void ManaUpgrade		() {
		if (expPoints >= 1) {
			maxMana += 10;
			mana += 10;
			expPoints --;
		}
	}
}
