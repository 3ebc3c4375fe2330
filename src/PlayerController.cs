/*
 * Controls one tank. Update reads its five keys into turn and thrust values and handles firing,
 * and FixedUpdate applies those values to the Rigidbody2D. Firing is limited by a reload timer and
 * by a cap on live bullets: the count goes up on each shot and down when a Bullet calls
 * bulletTerminated. Controls must be set before the component is enabled, as GameController does.
 */
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject bullet;
    public KeyCode[] Controls = new KeyCode[5];
    public ParticleSystem trailFX, fireFX;
    public float speed, torque, reloadTime;
    public int maxBullets;

    [HideInInspector]
    public AudioSource shootAudio;

    private Rigidbody2D player;
    private Transform firePoint;
    private bool reloading;
    private int bulletsShot;
    private float inSide,inUp;

    public void bulletTerminated() {
        this.bulletsShot--;
    }

    private void Fire()
    {
        if (this.shootAudio != null) {
            this.shootAudio.Play();
        }
        Instantiate(fireFX, firePoint.position, firePoint.rotation);
        var spawnedBullet = Instantiate(bullet, firePoint.position, firePoint.rotation);
        var bulletObj = spawnedBullet.GetComponent<Bullet>();
        // Setting the owner lets the bullet report back when it ends. The damage from GameData
        // replaces the prefab's value.
        bulletObj.Tank = gameObject.GetComponent<PlayerController>();
        bulletObj.damage = GameData.Damage;
    }

    IEnumerator Reload(float time)
    {
        yield return new WaitForSeconds(time);
        reloading = false;
    }

    void Start()
    {
        player = gameObject.GetComponent<Rigidbody2D>();
        firePoint = transform.Find("FirePoint");
    }

    void Update()
    {
        // With a maxBullets of 3, a fourth shot waits until one of the live bullets terminates,
        // even after the reload ends.
        if (Input.GetKey(Controls[InputSetup.fireIndex]) && !reloading && this.bulletsShot<this.maxBullets)
        {
            reloading = true;
            this.bulletsShot++;
            Fire();
            StartCoroutine(Reload(reloadTime));
        }
        // Left wins when both turn keys are held. It gives +1, which is counter-clockwise torque
        // in 2D physics.
        if (Input.GetKey(Controls[InputSetup.leftIndex])) {
            this.inSide = 1.0f;
        }
        else if (Input.GetKey(Controls[InputSetup.rightIndex])) {
            this.inSide = -1.0f;
        }else{
            this.inSide = 0;
        }
        // Up wins over down, and only full forward thrust (1) plays the trail.
        if (Input.GetKey(Controls[InputSetup.upIndex])) {
            this.inUp = 1.0f;
        } else if (Input.GetKey(Controls[InputSetup.downIndex])) {
            this.inUp = -1.0f;
        } else {
            this.inUp = 0;
        }
    }

    void FixedUpdate()
    {
        this.player.AddTorque(this.torque * this.inSide);
        if (this.inUp >= 1.0f)
        {
            // Play is called only when the trail is paused.
            if (trailFX.isPaused)
                trailFX.Play();
        }
        else if (trailFX.isPlaying)
        {
                trailFX.Pause();
        }
        // Below the speed limit the tank is pushed along its facing. At or above it thrust is
        // ignored, and a drag of a tenth of the speed is applied, for example a force of 1.2
        // backwards at 12 units per second.
        if (this.player.velocity.magnitude < this.speed)
        {
            this.player.AddForce(transform.up * this.inUp * this.speed);
        }
        else
        {
            this.player.AddForce((player.velocity.normalized * -(this.player.velocity.magnitude / 10)));
        }
    }
}
