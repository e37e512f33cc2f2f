using UnityEngine;

/// <summary>
/// Dropped pickup that spins 100 degrees a second around Y.
/// </summary>
public class Item : MonoBehaviour {

    public HUDText hudText;

	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
        transform.Rotate(Vector3.up * Time.deltaTime * 100);
	}

    // Touched by the player: a spare clip for the gun in hand.
    void OnTriggerEnter(Collider other)
    {
        if (!other.GetComponent<Player>())
            return;

        Player.instance.myGun.PickupAmmoBox();
        if (hudText)
            hudText.Add("Ammo +1", Color.green, 1.0f);
        Destroy(gameObject);
    }
}
