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
}
