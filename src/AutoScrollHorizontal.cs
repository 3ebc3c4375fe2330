/*
 * Keeps a row of clones of the hidden text object scrolling right without end. Start hides the
 * template and lays out four clones, each placed one width to the left of the last. Every frame
 * Update moves all copies right. When the space left of the newest copy reaches within 10 units of
 * one panel width, Update adds another clone, and adding a clone can drop the leading copy once it
 * has scrolled past.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoScrollHorizontal : MonoBehaviour
{
    public float scrollSpeed = 5;
    public GameObject text;

    int copiesBelow;
    int maxCopiesBelow = 4;
    float objSizeX;
    List<RectTransform> copies = new List<RectTransform>();

    void Start()
    {
        this.objSizeX = this.gameObject.GetComponent<RectTransform>().sizeDelta.x;
        this.text.SetActive(false);
        for (int n = 0; n < this.maxCopiesBelow; n++)
        {
            this.makeClone();
        }
    }

    float GetBottomofStack()
    {
        if (copies.Count > 0) {
            // Gives the x for the next clone: the last copy's x minus its width. With no copies it
            // gives 0.
            return this.copies[this.copies.Count-1].anchoredPosition.x - this.copies[this.copies.Count - 1].sizeDelta.x;
        }
        return 0;
    }

    float distFromBottom() {
        // Crosses -10 once the next slot's x is within 10 units of minus the panel width.
        return GetBottomofStack() + this.objSizeX;
    }

    void makeClone()
    {
        float x = GetBottomofStack();
        GameObject newClone = Instantiate(text, this.transform);
        this.copies.Add(newClone.GetComponent<RectTransform>());
        newClone.SetActive(true);
        newClone.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, 0);
        RectTransform curtop = this.copies[0];
        // Removes at most one front copy for each clone added, and only once that copy's x is
        // greater than its own width.
        if (curtop.anchoredPosition.x > curtop.sizeDelta.x) {
            GameObject obj = this.copies[0].gameObject;
            this.copies.RemoveAt(0);
            Destroy(obj);
            curtop = this.copies[0];
        }
    }

    // Update is called once per frame
    void Update()
    {
        foreach (RectTransform copy in this.copies) {
            // At the default speed of 5, copies move 50 units per second.
            copy.anchoredPosition += new Vector2(scrollSpeed * Time.deltaTime*10, 0);
        }
        if (this.distFromBottom() > -10) {
            this.makeClone();
        }
    }
}
