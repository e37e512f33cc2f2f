using UnityEngine;
using System.Linq;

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
        Target[] free = targets.Where(t => !t.host && (t.isCover || !coverOnly)).ToArray();
        return free.Length == 0 ? null : free[Random.Range(0, free.Length)];
    }
}
