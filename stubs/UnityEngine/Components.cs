// A plain stand-in for Unity's engine (not Unity): the built-in components that the scripts use.
// Nothing is drawn and no sound is played.
namespace UnityEngine;

public class Camera : Behaviour
{
    public Color backgroundColor;
    public float orthographicSize = 5;
}

public class Canvas : Behaviour
{
}

public class Material : Object
{
    public Color color = new Color(1, 1, 1, 1);
}

/// <summary>Each object has its own material, copied with it.</summary>
public class Renderer : Component
{
    public Material material = new Material();
}

public class SpriteRenderer : Renderer
{
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }
    public bool isPaused { get; private set; }
    Gradient colorGradient;

    public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule { system = this };

    public void Play()
    {
        this.isPlaying = true;
        this.isPaused = false;
    }

    public void Pause()
    {
        this.isPlaying = false;
        this.isPaused = true;
    }

    public struct ColorOverLifetimeModule
    {
        internal ParticleSystem system;

        public Gradient color
        {
            get => this.system.colorGradient;
            set => this.system.colorGradient = value;
        }
    }
}

/// <summary>Plays nothing; its time runs on with game time while it plays.</summary>
public class AudioSource : Behaviour
{
    public float volume = 1;
    bool isPlaying;
    float start, stopped;

    public float time
    {
        get => this.isPlaying ? Time.time - this.start : this.stopped;
        set
        {
            this.stopped = value;
            this.start = Time.time - value;
        }
    }

    public void Play()
    {
        this.isPlaying = true;
        this.start = Time.time - this.stopped;
    }
}

public enum ForceMode2D
{
    Force, Impulse
}

/// <summary>A bare body of mass 1: forces and torque move and turn it each fixed step; no collisions.</summary>
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float drag, angularDrag;
    Vector2 force;
    /// <summary>The turn in degrees a second.</summary>
    float torque, angularVelocity;

    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
    {
        if (mode == ForceMode2D.Impulse)
        {
            this.velocity += force;
        }
        else
        {
            this.force += force;
        }
    }

    public void AddTorque(float torque)
    {
        this.torque += torque;
    }

    internal void Step(float deltaTime)
    {
        this.velocity = (this.velocity + this.force * deltaTime) * (1 / (1 + this.drag * deltaTime));
        this.angularVelocity = (this.angularVelocity + this.torque * deltaTime) / (1 + this.angularDrag * deltaTime);
        this.force = new Vector2(0, 0);
        this.torque = 0;
        this.transform.position += (Vector3)(this.velocity * deltaTime);
        this.transform.rotation = this.transform.rotation * Quaternion.Euler(new Vector3(0, 0, this.angularVelocity * deltaTime));
    }
}

public class Collision2D
{
    public GameObject gameObject;
}
