using UnityEngine;

/// <summary>
/// Holds the gun object and calls the empty handle update every frame.
/// </summary>
public class GunHanddle : MonoBehaviour {
	
	public GameObject Guns;
	public bool FollowingBulletEnable;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
        UpdateGunHanddle(Guns);
		
	}
	
	public void UpdateGunHanddle (GameObject gun) {
	}
}
