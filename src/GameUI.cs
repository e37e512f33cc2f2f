/*
 * Serves as the HUD singleton. Awake publishes the instance, and gameplay code calls it to refresh
 * HP, ammo and coins and to play the wave, level-complete and level-failed tweens. The
 * parameterless On handlers pass UI actions on to the player, its current gun, LevelManager and
 * WaveManager. Pausing sets Time.timeScale to 0, and resuming, restarting and returning to the
 * main scene each set it back to 1.
 */
using UnityEngine;
using System.Collections;

public class GameUI : MonoBehaviour
{
    public UILabel hp;
    public UILabel ammo;
    public UILabel wave;
    public UILabel coins;
    public UILabel levelCompleted;
    public UILabel levelFailed;
    public UISlider scope;

    public GameObject pauseButton;
    public GameObject pauseMenu;

    public GameObject scopeButton;
    public UILabel noAmmo;

    public GameObject gunShopUI;

    /// <summary>
    /// Cleared in OnDestroy so that other code does not reach a destroyed HUD after a scene change.
    /// </summary>
    public static GameUI instance = null;


    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UpdateCoins(Player.GetFunds());
    }

    void Update()
    {
        // The T key is a shortcut for OnNextArea and advances to the next wave.
        if (Input.GetKeyUp(KeyCode.T))
            OnNextArea();
    }

    public void UpdateHP()
    {
        hp.text = "HP: " + Player.instance.hp + "/" + Player.instance.maxHP;
    }

    public void UpdateCoins(int c)
    {
        coins.text = "$" + c;
    }

    public void UpdateAmmo(int ammoClip, int ammoLeft)
    {
        // Shows the rounds in the clip, then the spare clips; for example, "Ammo: 3/2".
        ammo.text = "Ammo: " + ammoLeft + "/" + ammoClip;

        // An empty clip with spares left asks for a reload, while an empty clip with no spares
        // shows "No Ammo".
        if (ammoLeft == 0)
        {
            noAmmo.gameObject.SetActive(true);

            if (ammoClip == 0)
            {
                noAmmo.text = "No Ammo";
            }else {
                noAmmo.text = "You must reload";
            }
        }
        else
        {
            noAmmo.gameObject.SetActive(false);
        }
    }

    public void ShowWave(int wave)
    {
        this.wave.gameObject.SetActive(true);
        // Waves are zero-based internally, so wave 0 is shown as "WAVE 1".
        this.wave.text = "WAVE " + (wave+1);
        this.wave.alpha = 1.0f;
        TweenScale scale = TweenScale.Begin(this.wave.gameObject, 1.0f, new Vector3(80, 80, 80));
        scale.method = UITweener.Method.BounceOut;

        TweenAlpha alpha = TweenAlpha.Begin(this.wave.gameObject, 2.0f, 0);
        alpha.method = UITweener.Method.BounceOut;

        // The deactivation delay matches the 2-second fade, so the label is hidden once it has
        // faded out.
        StartCoroutine(DeactivateAfter(this.wave.gameObject, 2.0f));
    }

    IEnumerator DeactivateAfter(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(false);
    }

    public void ShowLevelCompleted()
    {
        levelCompleted.gameObject.SetActive(true);
        TweenScale scale = TweenScale.Begin(levelCompleted.gameObject, 1.0f, new Vector3(80, 80, 80));
        scale.method = UITweener.Method.EaseInOut;

        Player.FinishLevel();
    }

    public void ShowLevelFailed()
    {
        // The failed label is optional; without it, no screen is shown and there is no automatic
        // return to the menu.
        if (!levelFailed)
            return;
        levelFailed.gameObject.SetActive(true);
        TweenScale scale = TweenScale.Begin(levelFailed.gameObject, 1.0f, new Vector3(80, 80, 80));
        scale.method = UITweener.Method.EaseInOut;

        StartCoroutine(BackToMainAfter(3.0f));
    }

    IEnumerator BackToMainAfter(float time)
    {
        // WaitForSeconds runs on scaled time, so this wait stalls while the game is paused.
        yield return new WaitForSeconds(time);

        BackToMain();
    }

    public void ShowScopeZoom(bool show)
    {
        scope.gameObject.SetActive(show);
    }

    void OnZoomChange(float zoom)
    {
        Player.instance.myGun.ZoomScale(zoom);
    }

    void ReloadGun()
    {
        Player.instance.myGun.Reload();
    }

    void BackToMain()
    {
        // Time.timeScale is global and survives scene loads, so it is restored before loading to
        // keep the main scene from freezing.
        Time.timeScale = 1;
        
        Application.LoadLevel(0);
    }

    void PauseResume(bool isPause)
    {
        if (isPause)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    void OnPause()
    {
        Time.timeScale = 0;
        pauseButton.SetActive(false);
        pauseMenu.SetActive(true);
    }

    void OnResume()
    {
        Time.timeScale = 1;
        pauseButton.SetActive(true);
        pauseMenu.SetActive(false);
    }

    void OnRestart()
    {
        Time.timeScale = 1;
        // Restores the player and the level first, then resumes to restore the time scale and the
        // pause widgets.
        Player.instance.Reset();
        LevelManager.instance.Reset();
        OnResume();
    }
    void OnZoom()
    {
        Player.instance.myGun.Zoom();
    }
    void OnShoot()
    {
        Player.instance.myGun.Shoot();
    }
    void OnSwitchGun()
    {
        Player.instance.NextGun();
    }

    void LateUpdate()
    {
        // Escape only pauses; resuming is done through OnResume.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnPause();
        }
    }

    void OnBuyGuns()
    {
        gunShopUI.SetActive(true);
        // Hides the HUD and the player while the gun shop is open.
        gameObject.SetActive(false);
        Player.instance.gameObject.SetActive(false);
    }

    void OnNextArea()
    {
        WaveManager.instance.StartWave(WaveManager.instance.currentWave + 1);
    }

    void OnDestroy()
    {
        instance = null;
    }
}
