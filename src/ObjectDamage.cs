/*
 * Scales Damage once at start by "difLvl": 1 halves it, 3 doubles it, and any other value leaves
 * it unchanged.
 */
using UnityEngine;

public class ObjectDamage : MonoBehaviour
{
    public float Damage;
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetInt("difLvl") == 1)
        {
            Damage = Damage / 2;
            // Mathf.RoundToInt rounds halves to even, so a damage of 5 becomes 2.5 and then 2.
            Damage = Mathf.RoundToInt(Damage);
        }
        if (PlayerPrefs.GetInt("difLvl") == 3)
        {
            Damage = Damage * 2;
            Damage = Mathf.RoundToInt(Damage);
        }
    }
}
