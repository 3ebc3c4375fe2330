/*
 * Shows a timed message panel. Show stores the text, caches the panel's Image and RectTransform
 * and sets how long it stays, and only then lets Update run. Update takes the panel through three
 * stages in order: it slides down until it has moved its own height, then waits out the lifetime,
 * then fades the image and text together and destroys its GameObject.
 */
using UnityEngine.UI;
using UnityEngine;

public class Alert : MonoBehaviour
{
    public string text = "Alert";
    public Text textbox;
    public float lifetimePerChar = 0.2f;

    private RectTransform form;
    private float lifetime;
    private Image image;
    private bool hasStarted=false;
    private float timepassed = 0;

    public void Show(string giventext)
    {
        text = giventext;
        // Setup has to run before hasStarted is set, because Update only reads form and image once
        // the flag is true.
        Setup();
        this.hasStarted = true;
    }

    private void Setup() {
        this.image = this.gameObject.GetComponent<Image>();
        // Lifetime grows with the text length: at the default 0.2 s per character, an 18-character
        // message stays 3.6 s.
        this.lifetime = this.text.Length * this.lifetimePerChar;
        this.textbox.text = text;
        this.form = this.gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.hasStarted) {
            // Slide stage, one unit per frame: starting from y 0 with a height of 40, the panel
            // moves 41 times and stops at y -41.
            if (-(this.form.anchoredPosition.y) <= this.form.sizeDelta.y)
            {
                this.form.anchoredPosition -= new Vector2(0, 1);
            }
            else
            {
                // The timer starts counting only after the slide has finished.
                if (this.timepassed >= this.lifetime)
                {
                    // Each frame lowers both alphas by 0.01, so an opaque panel fades over about
                    // 100 frames before it is destroyed.
                    if (this.image.color.a > 0)
                    {
                        this.image.color = new Color(
                            this.image.color.r,
                            this.image.color.g,
                            this.image.color.b,
                            this.image.color.a - 0.01f
                        );
                        this.textbox.color = new Color(
                            this.textbox.color.r,
                            this.textbox.color.g,
                            this.textbox.color.b,
                            this.textbox.color.a - 0.01f
                        );
                    }
                    else
                    {
                        Destroy(this.gameObject);
                    }
                }
                else {
                    this.timepassed += Time.deltaTime;
                }
            }
        }
    }
}
