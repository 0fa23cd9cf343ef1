/*
 * Turns input into gun actions each frame: raycast shots, reload and slide handling, aiming and
 * walk animation flags. Ammo, chamber and reloading state live in the shared GunData, and the UI
 * text changes only when checkAmmo runs, so a checkAmmo call follows each ammo change. A shot
 * clears readyToShoot, and only enableShoot sets it again; racked is set only by enableCock.
 */
using UnityEngine;

public class gunScript : MonoBehaviour
{
    private static readonly int shootAnim = Animator.StringToHash("Shooting");
    private static readonly int walkAnim = Animator.StringToHash("Walking");
    private static readonly int sightingAnim = Animator.StringToHash("Sighting");
    private static readonly int reloadingAnim = Animator.StringToHash("Reloading");
    private static readonly int slideAnim = Animator.StringToHash("Rack slide");

    [Header("Keybinds")]
    public KeyCode shootKey = KeyCode.Mouse0;
    public KeyCode sightKey = KeyCode.Mouse1;
    public KeyCode magKey = KeyCode.E;
    public KeyCode slideKey = KeyCode.R;

    [Header("References")]
    [SerializeField] GunData gunData;
    public Transform barrelRaycast;
    [SerializeField] Animator gunAnimator;
    public UI UIScript;
    public Sights sightScript;
    public MeshRenderer mrBullet;

    private bool readyToShoot = true;
    public bool racked;
    private bool reloading;

    /// <summary>
    /// Both shooting and racking require that no reload is in progress and that readyToShoot is
    /// set.
    /// </summary>
    private bool canShoot() => !gunData.reloading && readyToShoot;

    private void Start()
    {
        // A reloading flag left set on the asset is cleared at start, and one round is taken from
        // the magazine if any remain.
        if (gunData.reloading)
        {
            gunData.reloading = false;
            if (gunData.currentAmmo > 0)
            {
                gunData.currentAmmo--;
            }

        }

        UIScript.checkAmmo();
    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawRay(barrelRaycast.position, barrelRaycast.forward);

        inputData();
    }

    public void Shoot()
    {
        if (canShoot())
        {
            // Loaded and chambered: fire and take one round from the magazine, keeping the chamber
            // full; 1 plus chambered becomes 0 plus chambered.
            if (gunData.currentAmmo > 0 && gunData.bulletInChamber == true)
            {
                Debug.Log("Shot1");
                readyToShoot = false;

                if (Physics.Raycast(barrelRaycast.position, transform.forward, out RaycastHit hitInfo, gunData.maxDistance))
                {
                    targetHit(hitInfo);
                }

                gunAnimator.SetTrigger(shootAnim);
                gunData.currentAmmo -= 1;

            }else if(gunData.currentAmmo == 0 && gunData.bulletInChamber == true)
            { 
                // Magazine empty but chambered: the last round fires and the chamber empties.
                readyToShoot = false;
                Debug.Log("Shot2");
                gunAnimator.SetTrigger(shootAnim);
                if (Physics.Raycast(barrelRaycast.position, transform.forward, out RaycastHit hitInfo, gunData.maxDistance))
                {
                    targetHit(hitInfo);
                }

                gunData.bulletInChamber = false;
            }
            else
            {
                // Dry fire, which also covers rounds loaded with an empty chamber: nothing fires
                // and the bullet mesh is hidden.
                mrBullet.enabled = false;
            }

            UIScript.checkAmmo();
        }    
    }

    void targetHit(RaycastHit hitInfo)
    {
        Target target = hitInfo.transform.GetComponent<Target>();
        if (target != null)
        {
            target.TakeDamage(gunData.damage);
        }

        if (hitInfo.rigidbody != null)
        {
            // Pushes the hit body into the surface along the reversed normal, scaled by
            // impactForce.
            hitInfo.rigidbody.AddForce(-hitInfo.normal * gunData.impactForce);
        }
    }

    void enableShoot()
    {
        // Readiness is not restored while the asset still says reloading.
        if (!gunData.reloading)
        {
            readyToShoot = true;
        }
    }

    void enableCock()
    {
        racked = true;
    }

    void inputData()
    {
        if (Input.GetKeyDown(shootKey))
        {
            Shoot();
        }

        // Walking turns on at any WASD press and turns off only when a WASD release leaves none of
        // the four keys held.
        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D))
        {
            gunAnimator.SetBool(walkAnim, true);
        }
        
        if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.D))
        {
            if (!Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.D))
            {
                gunAnimator.SetBool(walkAnim, false);
            }
        }

        //Reload anim
        if(Input.GetKeyDown(KeyCode.Z) && reloading && gunData.currentAmmo != gunData.magSize)
        {
            // In reload mode each Z press loads one round, up to magSize, and shows the bullet
            // mesh once any round is loaded.
            if(gunData.currentAmmo < gunData.magSize)
            {
                gunData.currentAmmo += 1;
            }

            if (gunData.currentAmmo > 0)
            {
                mrBullet.enabled = true;
            }

            UIScript.checkAmmo();
        }

        // The mag key toggles reload mode; leaving it clears gunData.reloading before enableShoot,
        // which would otherwise keep readyToShoot false.
        if (Input.GetKeyDown(magKey) && !reloading)
        {
            gunData.reloading = true;
            reloading = true;
            gunAnimator.SetBool(reloadingAnim, true);

            if (gunData.currentAmmo == 0)
            {
                mrBullet.enabled = false;
            }
            else
            {
                mrBullet.enabled = true;
            }
        }
        else if (Input.GetKeyDown(magKey) && reloading)
        {
            gunData.reloading = false;
            reloading = false;
            gunAnimator.SetBool(reloadingAnim, false);
            enableShoot();
        }

        //Slide anim
        if (Input.GetKeyDown(slideKey) && canShoot())
        {
            // The press only starts the slide animation; the chamber changes in the branch below.
            UIScript.checkAmmo();
            gunAnimator.SetBool(slideAnim, true);
        }
            
        else if (gunAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.00f && !Input.GetKey(slideKey) && racked == true)
        {
            // Once the layer-0 state has played past its length, the key is up and racked is set,
            // a round moves from the magazine to the chamber, or an empty magazine clears the
            // chamber: 0 plus chambered becomes 0 with the chamber empty.
            if (gunData.currentAmmo > 0)
            {
                gunData.currentAmmo -= 1;
                gunData.bulletInChamber = true;
            }
            else if (gunData.currentAmmo == 0 && gunData.bulletInChamber == true ) 
            { 
                gunData.bulletInChamber = false;
            }

            if (gunData.currentAmmo > 0)
            {
                gunData.bulletInChamber = true;
            }

            racked = false;

            gunAnimator.SetBool(slideAnim, false);
            UIScript.checkAmmo();
        }

        //Sighting
        if (Input.GetKeyDown(sightKey))
        {
            // Sights blends toward the aim pose while the key is held and back on release.
            sightScript.startAim();
            gunAnimator.SetBool(sightingAnim,true);
        }
        if (Input.GetKeyUp(sightKey))
        {
            sightScript.exitAim();
            gunAnimator.SetBool(sightingAnim,false);
        }
    }

}
