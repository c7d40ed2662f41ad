using UnityEngine;

/// <summary>
/// Base of the scene's managers: Instance is the scene's one object of type T, looked up on each read
/// so that it always belongs to the loaded scene.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            return FindObjectOfType<T>();
        }
    }
}
