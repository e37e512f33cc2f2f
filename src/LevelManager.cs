using UnityEngine;

/// <summary>
/// The level: its areas, played one after another, and the difficulty the menu picked.
/// </summary>
public class LevelManager : MonoBehaviour
{
    // 0 easy, 1 normal, 2 hard; set by the menu before the level loads.
    public static int currentDifficulty = 1;
    public static LevelManager instance;

    public LevelArea[] areas;
    public LevelArea currentArea;

    void Awake()
    {
        instance = this;
        currentArea = areas[0];
    }

    // Moves on to the area after the current one, or completes the level after the last.
    public void NextArea()
    {
        int next = System.Array.IndexOf(areas, currentArea) + 1;

        if (next < areas.Length)
        {
            SetArea(areas[next]);
        }
        else
        {
            GameUI.instance.ShowLevelCompleted();
        }
    }

    public void Reset()
    {
        SetArea(areas[0]);
    }

    // The area's own OnEnable places the player and starts its waves.
    void SetArea(LevelArea area)
    {
        currentArea.gameObject.SetActive(false);
        currentArea = area;
        currentArea.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        instance = null;
    }
}
