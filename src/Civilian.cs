using UnityEngine;

/// <summary>
/// A bystander that runs away from the player once the shooting starts.
/// </summary>
public class Civilian : MonoBehaviour
{
    public float runSpeed = 8.0f;
    public float runDistance = 40.0f;

    public void ActHostile()
    {
        Vector3 away = transform.position - Player.instance.transform.position;
        away.y = 0.0f;

        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        agent.speed = runSpeed;
        agent.SetDestination(transform.position + away.normalized * runDistance);
    }
}
