using UnityEngine;

/// <summary>
/// A spot one beast at a time may hold; cover spots are where hostile beasts attack from.
/// </summary>
public class Target : MonoBehaviour
{
    public GameObject host;
    public bool isCover;
}
