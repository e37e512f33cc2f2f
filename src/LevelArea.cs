/*
 * On each activation, places the player at this area's spawn using yaw only, syncs the mouse-look
 * rotation and starts the area's waves from the configured first wave.
 */
using UnityEngine;

public class LevelArea : MonoBehaviour {

    public Transform playerPosition;
    public WaveManager enemies;
    public TargetManager targetManager;

    public float MovementChance = 1.0f;

	// Use this for initialization
	void Start ()
    {
	
	}
	
    void OnEnable () 
    {
        // Zeroes pitch and roll so that the player stands upright.
        playerPosition.eulerAngles = new Vector3(0.0f, playerPosition.rotation.eulerAngles.y);
        Player.instance.transform.position = playerPosition.position;
        Player.instance.transform.rotation = playerPosition.rotation;
        Player.instance.GetComponent<MouseLooking>().SetRotation(playerPosition.rotation);
        enemies.StartWave(enemies.startWave);
	}
}
