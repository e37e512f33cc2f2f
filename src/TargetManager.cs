using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The targets of an area that beasts walk to; a target is free while no beast holds it.
/// </summary>
public class TargetManager : MonoBehaviour
{
    public Target[] targets;

    public Target GetAvailableTarget()
    {
        return GetFree(false);
    }

    public Target GetAvailableCoverTarget()
    {
        return GetFree(true);
    }

    // A random free target, or null when none is free.
    Target GetFree(bool coverOnly)
    {
        List<Target> free = new List<Target>();
        foreach (Target t in targets)
        {
            if (!t.host && (t.isCover || !coverOnly))
                free.Add(t);
        }

        if (free.Count == 0)
            return null;

        return free[Random.Range(0, free.Count)];
    }
}
