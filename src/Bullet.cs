/*
 * A projectile that launches itself with an impulse on Awake and dies in one of two ways. It
 * either times out and fades, or it hits a Player-tagged object and deals damage. Both paths end
 * in Terminate, which tells the firing tank through bulletTerminated so the tank can fire again
 * under its cap.
 */
using System.Collections;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed = 10f;
    public float lifeTime = 10f;
    public GameController manager;
    public float damage=30;
    public PlayerController Tank;
    private Rigidbody2D rigidbody;

    void Awake()
    {
        this.rigidbody = this.gameObject.GetComponent<Rigidbody2D>();
        // This runs during Instantiate, before Fire assigns Tank and damage. Those two fields are
        // read only later, on a hit or in Terminate.
        rigidbody.AddForce(this.speed * transform.up, ForceMode2D.Impulse);
        StartCoroutine(WaitAndTerminate());
    }

    IEnumerator WaitAndTerminate()
    {
        yield return new WaitForSeconds(lifeTime);
        Color curColor = gameObject.GetComponent<Renderer>().material.color;
        // Alpha drops 0.1 every 0.01 s, so a fully opaque bullet fades in about ten steps.
        while (curColor.a > 0) {
            curColor = new Color(curColor.r,curColor.g,curColor.b,curColor.a-0.1f);
            gameObject.GetComponent<Renderer>().material.color = curColor;
            yield return new WaitForSeconds(0.01f);
        }
        this.Terminate();
    }

    void OnCollisionEnter2D(Collision2D other) {
        GameObject obj = other.gameObject;
        if (obj.tag == "Player") {
            // The damage goes through Health.takeDamage, which ignores it while the target is
            // shielded or already dead.
            obj.GetComponent<Health>().takeDamage(this.damage);
            Terminate();
        }
    }

    void Terminate() {
        this.Tank.bulletTerminated();
        Destroy(this.gameObject);
    }
}
