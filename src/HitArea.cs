using UnityEngine;

/// <summary>
/// Simple damage manager based on Location of collider
/// </summary>
public class HitArea : MonoBehaviour
{
    public Enemy damager;
    public float damage;
	

}
