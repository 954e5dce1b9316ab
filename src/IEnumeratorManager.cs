using UnityEngine;

/// <summary>
/// Runs coroutines for plain classes that cannot (DragCardCommand).
/// </summary>
public class IEnumeratorManager : MonoBehaviour
{
    public static IEnumeratorManager instance;

    void Awake()
    {
        instance = this;
    }
}
