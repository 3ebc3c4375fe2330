/*
 * Tracks a tank's hit points and mirrors them on its HealthBar. takeDamage ignores hits while the
 * tank is shielded or at zero. On reaching zero it plays the explosion sound, tells
 * GameController, then replaces the tank with an explosion tinted in the tank's colour. takeHealth
 * heals up to the maximum, and GiveShield blocks damage for a set duration.
 */
using System.Collections;
using UnityEngine;

public class Health : MonoBehaviour
{
    public int PlayerID;
    private float maxHealth = 100f;
    private float health;
    public GameController Manager;

    public ParticleSystem ExplosionPrefab;
    public HealthBar bar;
    private bool IsShielded;

    [HideInInspector]
    public AudioSource explosionAudio;
    [HideInInspector]
    public AudioSource hitAudio;

    void Start()
    {
        // health stays 0 until Start runs, so any takeDamage before then is ignored by the health
        // > 0 check.
        this.health=this.maxHealth;
        this.bar.SetHealth(maxHealth);
    }

    public void takeDamage(float damage)
    {
        // A tank already at zero takes no more hits while its Destroy waits for the frame's end.
        if(!IsShielded && this.health > 0)
        {
            // With a damage of 30, health goes 100, 70, 40, 10, -20, so the fourth hit destroys
            // the tank.
            this.health-=damage;
            this.bar.SetHealth(this.health);
            if (this.health <= 0)
            {
                if (this.explosionAudio != null)
                {
                        this.explosionAudio.Play();
                }
                // GameController is told before Despawn queues the Destroy.
                this.Manager.PlayerDestroyed();
                this.Despawn();
            }
            else if (this.hitAudio != null)
            {
                    this.hitAudio.Play();
            }
        }
    }

    private void Despawn() {
        // The gradient keeps the tank's colour, which SpawnPlayer sets on the material, and fades
        // alpha from 1 to 0, so the explosion takes the tank's colour.
        Gradient grad = new Gradient();
        var Color=GetComponent<SpriteRenderer>().material.color;
        var colors= new GradientColorKey[2];
        colors[0].color = Color;
        colors[0].time = 0.0f;
        colors[1].color = Color;
        colors[1].time = 1.0f;
        var alphas=new GradientAlphaKey[2];
        alphas[0].alpha = 1.0f;
        alphas[0].time = 0.0f;
        alphas[1].alpha = 0.0f;
        alphas[1].time = 1.0f;
        grad.SetKeys(colors,alphas);
        ParticleSystem explode = Instantiate(this.ExplosionPrefab,this.transform.position,transform.rotation);
        var ColorOverLifeTime = explode.colorOverLifetime;
        ColorOverLifeTime.color = grad;
        Destroy(this.gameObject);
    }

    public void takeHealth(float newHealth)
    {
        // clamp caps only the top: 90 healed by 30 gives 100.
        this.health = clamp(this.health + newHealth, this.maxHealth);
        this.bar.SetHealth(this.health);
    }

    private float clamp(float val, float max) {
        if (val<=max) {
            return val;
        }
        return max;
    }

    public void GiveShield(float duration) {
        IsShielded = true;
        StartCoroutine(Unshield(duration));
    }

    IEnumerator Unshield(float time)
    {
        yield return new WaitForSeconds(time);
        IsShielded = false;
    }
}
