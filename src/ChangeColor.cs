using UnityEngine;

public class ChangeColor : MonoBehaviour
{
    public float speed = 4f;
    public Gradient grad;
    public bool bounces;

    private Camera camera;
    private float curTime;

    void Start()
    {
        this.camera = this.gameObject.GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // Wraps between 0 and 1 along the gradient; a speed of 4 completes a cycle every quarter
        // second.
        this.curTime = (this.curTime + Time.deltaTime*speed)%1;
        this.camera.backgroundColor = this.grad.Evaluate(this.curTime);
    }
}
