/*
 * Runs one firearm whose stats are read live from GunManager by its type. It tracks the rounds
 * loaded, spare clips, a fire or reload state driven by animation progress, and a normal or scope
 * camera. Update polls the mouse and the E key, then returns to Idle when the fire or reload
 * animation is 80 percent done; a finished reload spends one spare clip to refill. The first Shoot
 * call turns every enemy in the current area, and every Civilian-tagged object, hostile. Most ammo
 * changes are pushed to GameUI.UpdateAmmo.
 */
using UnityEngine;
using System.Collections;

public class Gun : MonoBehaviour {
    public GunType type;

    public enum CameraState
    {
        Normal,
        Scope
    }
    public enum GunState
    {
        Idle,
        Shoot,
        Reload
    }

    public enum GunType
    {
        Bar,
        Bren,
        Garand,
        Gewehr,
        HandGun,
        PPSH,
        Sniper,
        Sten,
        AK47,
        M9,
        M16,
        MP5,
        MK11,
        Health
    }

    /// <summary>
    /// Indexes the list by the enum's integer value, so GunManager's list order must match the
    /// GunType order.
    /// </summary>
    GunInfo gunInfo { get { return GunManager.instance.guns[(int)type]; } }

    int AMMO_CAPACITY
    {
        get { return gunInfo.ammoPerClip; }
    }

    int INIT_AMMO_CLIP
    {
        get { return gunInfo.startAmmoClip; }
    }

    int StunY
    {
        get { return gunInfo.stunY; }
    }

    float fireRate
    {
        get { return gunInfo.fireRate; }
    }

    public int Damage
    {
        get { return gunInfo.damage; }
    }

	public GameObject Bullets;
	public  GameObject Shell;
	public Transform BulletSpawn;
	public Transform ShellSpawn;
	
	public GameObject ScopeCamera;
	public GameObject NormalCamera;
	
	public AudioClip SoundGunFire;
	public AudioClip SoundBoltEnd;
	public AudioClip SoundBoltStart;

	bool boltout = false;
    CameraState cameraState;
    float timefire;
    GunState gunState;
    /// <summary>
    /// The number of spare clips; each finished reload uses one.
    /// </summary>
    int ammoClip;
    /// <summary>
    /// The rounds loaded in the current clip; each shot takes one.
    /// </summary>
    int ammoin;
    /// <summary>
    /// Once true, Shoot no longer triggers hostility; only the first shot starts the wave.
    /// </summary>
    public bool firstShoot;
    

	public float ZoomRatio = 0.5f;
	public int Force = 10000;




	void Awake () {
        // Reads GunManager.instance, so GunManager must exist before this Awake runs.
        ammoin = AMMO_CAPACITY;
        ammoClip = INIT_AMMO_CLIP;
	}

	void Start ()
	{
		SelectCamera (CameraState.Normal);

        GameUI.instance.UpdateAmmo(ammoClip, ammoin);
	}
	
	public void SelectCamera(CameraState state)
	{
        // We must have scope camera to use zoom.
        if (state == CameraState.Scope && !ScopeCamera)
            return;

		switch(state)
		{
            case CameraState.Normal:
			if(NormalCamera)	NormalCamera.camera.gameObject.SetActive(true);
			if(ScopeCamera) 	ScopeCamera.camera.gameObject.SetActive(false);
            GameUI.instance.ShowScopeZoom(false);
            Player.instance.currentCamera = NormalCamera.GetComponent<Camera>();
			break;
		case CameraState.Scope:
			if(NormalCamera)	NormalCamera.camera.gameObject.SetActive(false);
			if(ScopeCamera) 	ScopeCamera.camera.gameObject.SetActive(true);
                GameUI.instance.ShowScopeZoom(true);
                Player.instance.currentCamera = ScopeCamera.GetComponent<Camera>();
			break;
		}
	}

    public void DisableCamera()
    {
        if (NormalCamera) NormalCamera.camera.gameObject.SetActive(false);
        if (ScopeCamera) ScopeCamera.camera.gameObject.SetActive(false);
    }

    void OnGUI()
    {
        if(ammoin<=0)
            if (cameraState == CameraState.Scope)
            {
                GUI.Label(new Rect(Screen.width / 2, Screen.height / 2, 300, 20), "reload");
            }

    }

    public void Reset()
    {
        SelectCamera(CameraState.Normal);
        cameraState = CameraState.Normal; isZooming = false; gunState = GunState.Idle;
        ammoin = AMMO_CAPACITY;
        ammoClip = INIT_AMMO_CLIP;
        GameUI.instance.UpdateAmmo(ammoClip, ammoin);
    }

	void SpawnBullet()
	{
        GameObject instance = Instantiate(
            Shell, ShellSpawn.position, ShellSpawn.rotation
            ) as GameObject;

        // Ejects the shell sideways with a spin and destroys it after 5 seconds.
        instance.rigidbody.AddForce(transform.right * 400);
        instance.rigidbody.AddRelativeTorque(Vector3.up * 1000);
				
		Destroy(instance, 5);
	}
	
	public void UpdateGunHanddle(GameObject gun)
	{
        if (Input.GetMouseButton(0))
            Shoot();
        if (Input.GetMouseButtonDown(1))
            Zoom();
        // E steps the zoom scale by a quarter, wrapping round after full zoom.
        if (Input.GetKeyDown(KeyCode.E))
            ZoomScale((ZoomRatio + 0.25f) % 1.25f);
	}
	
	bool isZooming = false;

	void Update ()
	{
        UpdateGunHanddle(gameObject);
        // Check current state.

        switch (gunState)
        {
            case GunState.Idle:
                // We're free to idle animation
                break;
            case GunState.Shoot:
                // Shoot ends at 80 percent of the fire animation and drops back to the normal
                // camera.
                if (animation["fire"].time >= animation["fire"].length * 0.8f)
                {
                    //We are free to shoot when we're at 80% of animation.
                    gunState = GunState.Idle;
                    SelectCamera(CameraState.Normal);
                }
                break;
            case GunState.Reload:
                if (animation["reload"].time >= animation["reload"].length * 0.8f)
                {
                    gunState = GunState.Idle;

                    // The clip is filled to capacity no matter how many rounds were left. With 2
                    // spares and a capacity of 8, this gives 8 rounds and 1 spare; with no spares,
                    // the reload finishes without refilling.
                    if (ammoClip > 0)
                    {
                        ammoin = AMMO_CAPACITY;
                        ammoClip--;
                        GameUI.instance.UpdateAmmo(ammoClip, ammoin);
                    }

                    animation.CrossFade("idle");
                    if (SoundBoltEnd)
                        AudioSource.PlayClipAtPoint(SoundBoltEnd, transform.position);

                    
                    // Returns to the scope after a reload if zoom was on before it.
                    if (isZooming)
                    {
                        SelectCamera(CameraState.Scope);
                    }
                }
                break;
        }

        // Update Stun / Recoil status
        if (transform.parent.GetComponent<MouseLooking>())
        {
            if (cameraState == CameraState.Scope)
            {
                if (ScopeCamera)
                {
                    // Turns on the mouse-look noise while the scope is active.
                    transform.parent.GetComponent<MouseLooking>().Noise = true;
                }
                else
                {
                    cameraState = CameraState.Normal;
                }
            }
            else
            {
                transform.parent.GetComponent<MouseLooking>().Noise = false;
            }
        }


        if (ScopeCamera)
        {
            // A higher ZoomRatio gives a narrower view: 0 gives 60 degrees, 0.5 gives 35 and 1
            // gives 10. The E key cycles the ratio from 0.5 to 0.75, 1.0, 0 and 0.25.
            ScopeCamera.camera.fieldOfView = 10 + (1 - ZoomRatio) * 50;

        }
	}
	
	public void ZoomScale(float scale)
	{
		ZoomRatio = scale;
	}
	
	public void Zoom()
	{
		if(cameraState != CameraState.Scope)
		{
			cameraState = CameraState.Scope;
			isZooming = true;
		}
		else
		{
			cameraState = CameraState.Normal;
            // Leaving the scope does not cancel a reload in progress.
            if (gunState != GunState.Reload) gunState = GunState.Idle;
			isZooming =false;
		}
		SelectCamera(cameraState);
	}
	
	public void Shoot()
	{
        if (Player.instance.IsDead())
            return;

        if (!firstShoot)
        {
            firstShoot = true;
            // Start the wave!
            foreach (Enemy e in LevelManager.instance.currentArea.enemies.enemies)
            {
                e.ActHostile();
            }


            // start the action to the civilians
            foreach (GameObject c in GameObject.FindGameObjectsWithTag("Civilian"))
            {
                c.GetComponent<Civilian>().ActHostile();
            }
        }

        // Check if can shoot
        if (timefire + fireRate < Time.time && gunState != GunState.Reload && ammoin > 0)
        {
            // Update camera status
            if (transform.parent.GetComponent<MouseLooking>())
            {
                transform.parent.GetComponent<MouseLooking>().Stun(StunY);
            }

            if (SoundGunFire)
                AudioSource.PlayClipAtPoint(SoundGunFire, transform.position);

            if (Bullets && BulletSpawn)
            {
                var bullet = Instantiate(Bullets, BulletSpawn.position, BulletSpawn.rotation) as GameObject;
                // Passes the gun's parent, the holder, to the bullet.
                bullet.GetComponent<Bullet>().SetUp(transform.parent.gameObject);

                bullet.rigidbody.AddForce(transform.forward * Force);
            }
		
			boltout = false;
			animation.Stop();
			// Stopping first makes each shot restart the fire animation from its beginning.
			animation.Play("fire", PlayMode.StopSameLayer);

			if(isZooming)
            {
                StartCoroutine(BackToZoom());
            }
			
			// The next shot is allowed only after fireRate seconds; holding the button with a
			// fireRate of 0.1 gives at most 10 shots per second.
			timefire = Time.time;
            gunState = GunState.Shoot;

			
			ammoin -= 1; 

            GameUI.instance.UpdateAmmo(ammoClip, ammoin);
			
		}
		
        // Runs even when the shot was blocked, so the reload or "No Ammo" prompt still appears.
        GameUI.instance.UpdateAmmo(ammoClip, ammoin);
	}

    IEnumerator BackToZoom()
    {
        // While zoomed, the view drops out of the scope 0.8 seconds after firing. After 1.2
        // seconds more, the gun returns to Idle and to the scope, unless a reload has started.
        if (isZooming)
        {
            yield return new WaitForSeconds(0.8f);

            SelectCamera(CameraState.Normal);
        }

        yield return new WaitForSeconds(1.2f);

        if (gunState == GunState.Reload) yield break;
        gunState = GunState.Idle;
        if (isZooming)
        {
            SelectCamera(CameraState.Scope);
        }
    }

    public void PickupAmmoBox()
    {
        // No upper limit is applied to the number of spare clips.
        ammoClip++;
        
        GameUI.instance.UpdateAmmo(ammoClip, ammoin);
    }

    void OnEnable()
    {
        // Takes the player's bullet spawn each time the gun is enabled, so a gun switched in
        // shoots from the player's muzzle point.
        BulletSpawn = Player.instance.bulletSpawn;
        GameUI.instance.UpdateAmmo(ammoClip, ammoin);
    }

    public void Reload()
    {
        // Reloading leaves the scope; Update restores it when the reload ends if isZooming is
        // still set.
        if (cameraState != CameraState.Normal)
        {
            SelectCamera(CameraState.Normal);
        }

        animation.CrossFade("reload");
        gunState = GunState.Reload;

        if (SoundBoltStart)
            AudioSource.PlayClipAtPoint(SoundBoltStart, transform.position);
    }

    public bool IsOwned()
    {
        return GunManager.instance.IsOwned(type);
    }
}
