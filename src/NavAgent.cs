using UnityEngine;

/// <summary>
/// Moves its object straight to the destination at speed, facing the way it goes, until within
/// stoppingDistance.
/// </summary>
public class NavAgent : MonoBehaviour
{
    public float speed = 4.0f;
    public float stoppingDistance = 0.0f;

    Vector3 destination;
    bool moving;

    public void SetDestination(Vector3 point)
    {
        destination = point;
        moving = true;
    }

    public void Stop()
    {
        moving = false;
    }

    void Update()
    {
        if (!moving)
            return;

        Vector3 toDestination = destination - transform.position;
        float distance = toDestination.magnitude;

        if (distance <= stoppingDistance)
        {
            moving = false;
            return;
        }

        transform.rotation = Quaternion.LookRotation(toDestination);
        transform.position += toDestination * (Mathf.Min(speed * Time.deltaTime, distance) / distance);
    }
}
