/*
 * Looks up the GunManager stats entry that matches the configured gun type.
 */
using UnityEngine;

public class GunUIItem : MonoBehaviour
{

    public Gun.GunType type;

    public GunInfo info { get { return GunManager.instance.guns[(int)type]; } }
}
