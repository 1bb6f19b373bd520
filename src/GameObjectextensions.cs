/*
 * Adds a GetActive extension that reports activeInHierarchy, so it returns false when the object
 * or any of its parents is inactive.
 */
using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>Extension to use GameObject.activeInHierarchy as if GameObject had a .active property. Adds no garbage.</summary>
    /// <param name="target">Target is this.</param>
    /// <returns>Result of target.gameObject.activeInHierarchy</returns>
    public static bool GetActive(this GameObject target)
    {
        return target.activeInHierarchy;
    }
}
