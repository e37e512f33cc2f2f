using UnityEngine;

/// <summary>
/// Stats of every gun, one GunInfo per GunType in that order, and which guns the player owns.
/// </summary>
public class GunManager : MonoBehaviour
{
    public GunInfo[] guns;
    public static GunManager instance;

    void Awake()
    {
        instance = this;
    }

    // A gun that costs nothing is owned; so is one the gun shop marked bought.
    public bool IsOwned(Gun.GunType type)
    {
        return guns[(int)type].cost == 0 || PlayerPrefs.GetInt("bought" + type, 0) == 1;
    }

    void OnDestroy()
    {
        instance = null;
    }
}
