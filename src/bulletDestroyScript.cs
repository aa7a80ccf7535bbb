using UnityEngine;

/// <summary>
/// Sits on the bullet prefab: each fired bullet is destroyed bulletDestroyTime seconds after it
/// starts.
/// </summary>
public class bulletDestroyScript : MonoBehaviour
{
    public float bulletDestroyTime;

    void Start()
    {
        Destroy(gameObject, bulletDestroyTime);
    }
}
