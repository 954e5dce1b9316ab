using UnityEngine;

/// <summary>
/// Anything that can show itself as an icon in an iconHolder (runicData, skill, abstractKind).
/// </summary>
public interface visible
{
    /// <summary>
    /// Creates the icon object at targetPosition under parent and returns it, or null when there
    /// is nothing to show.
    /// </summary>
    GameObject getIcon(Vector3 targetPosition, Transform parent);
}
