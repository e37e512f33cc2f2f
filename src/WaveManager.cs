using UnityEngine;

/// <summary>
/// The waves of one area: each wave brings every beast of the area back, peaceful, and ends when none
/// is left.
/// </summary>
public class WaveManager : MonoBehaviour
{
    // The wave manager whose wave runs.
    public static WaveManager instance;

    public Enemy[] enemies;
    public int startWave = 0;
    public int currentWave;
    public int waveCount = 2;

    public void StartWave(int wave)
    {
        // Past the area's last wave the level goes on to its next area.
        if (wave >= waveCount)
        {
            LevelManager.instance.NextArea();
            return;
        }

        instance = this;
        currentWave = wave;
        GameUI.instance.ShowWave(wave);

        foreach (Enemy e in enemies)
        {
            e.Reset();
            e.StopHostile();
        }

        // The first shot of the wave starts the fight again.
        foreach (Gun g in Player.instance.guns)
        {
            g.firstShoot = false;
        }
    }

    public void UpdateWave()
    {
        foreach (Enemy e in enemies)
        {
            if (e.gameObject.activeSelf)
                return;
        }

        StartWave(currentWave + 1);
    }

    void OnDestroy()
    {
        instance = null;
    }
}
