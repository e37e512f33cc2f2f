using UnityEngine;

/// <summary>
/// A fired round: hands the firing gun's damage, times the hit area's factor, to what it hits.
/// </summary>
public class Bullet : MonoBehaviour
{
    public float lifeTime = 3.0f;

    GameObject owner;
    int damage;

    public void SetUp(GameObject owner)
    {
        this.owner = owner;
        damage = owner.GetComponent<Player>().myGun.Damage;
    }

    void Start()
    {
        // A bullet that hits nothing goes away on its own.
        Destroy(gameObject, lifeTime);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == owner)
            return;

        HitArea area = collision.gameObject.GetComponent<HitArea>();
        if (area)
        {
            area.damager.ApplyDamage((int)(damage * area.damage), rigidbody.velocity);
            Destroy(gameObject);
        }
    }
}
