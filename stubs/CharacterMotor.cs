// Stand-in for the engine's standard first-person motor (CharacterMotor): walks its object, with no ground or walls to meet.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection;
    public float walkSpeed = 6.0f;

    void Update()
    {
        transform.position += inputMoveDirection * walkSpeed * Time.deltaTime;
    }
}
