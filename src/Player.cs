using UnityEngine;

/// <summary>
/// The player: hp, the coins earned in this level, the guns carried and the one in hand.
/// </summary>
public class Player : MonoBehaviour
{
    public static Player instance;

    public int hp = 100;
    public int maxHP = 100;
    public Gun myGun;
    public Gun[] guns;
    public Transform bulletSpawn;
    public Camera currentCamera;

    int coins;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        GameUI.instance.UpdateHP();
    }

    public void DoDamage(int damage)
    {
        // Dies once: damage after death is ignored.
        if (IsDead())
            return;

        hp = Mathf.Max(hp - damage, 0);
        GameUI.instance.UpdateHP();

        if (IsDead())
        {
            GameUI.instance.ShowLevelFailed();
        }
    }

    public bool IsDead()
    {
        return hp <= 0;
    }

    public void AddCoins(int c)
    {
        coins += c;
        GameUI.instance.UpdateCoins(GetFunds() + coins);
    }

    public static int GetFunds()
    {
        return PlayerPrefs.GetInt("funds", 0);
    }

    public static void FinishLevel()
    {
        PlayerPrefs.SetInt("funds", GetFunds() + instance.coins);
        instance.coins = 0;
    }

    // Brings the next owned gun into hand; with one owned gun nothing changes.
    public void NextGun()
    {
        int current = System.Array.IndexOf(guns, myGun);

        for (int i = 1; i < guns.Length; i++)
        {
            Gun next = guns[(current + i) % guns.Length];
            if (next.IsOwned())
            {
                myGun.DisableCamera();
                myGun.gameObject.SetActive(false);

                myGun = next;
                myGun.gameObject.SetActive(true);
                myGun.SelectCamera(Gun.CameraState.Normal);
                return;
            }
        }
    }

    public void Reset()
    {
        hp = maxHP;
        coins = 0;
        GameUI.instance.UpdateHP();
        GameUI.instance.UpdateCoins(GetFunds());
        myGun.Reset();
    }

    void OnDestroy()
    {
        instance = null;
    }
}
