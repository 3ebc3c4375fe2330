/*
 * Keeps a column of clones of the hidden text object scrolling up without end. Start hides the
 * template and stacks two clones, each one height below the last. Every frame Update moves all
 * copies up. When the slot below the newest copy comes within 10 units of one panel height, Update
 * appends a clone, and appending trims copies that have passed the top.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoScrollVertical : MonoBehaviour
{
    public float scrollSpeed = 50;
    public GameObject text;

    int copiesBelow;
    int maxCopiesBelow = 2;
    float objSizeY;
    List<RectTransform> copies = new List<RectTransform>();

    void Start()
    {
        this.objSizeY = this.gameObject.GetComponent<RectTransform>().sizeDelta.y;
        this.text.SetActive(false);
        for (int n = 0; n < this.maxCopiesBelow; n++)
        {
            this.makeClone();
        }
    }

    float GetBottomofStack()
    {
        if (copies.Count > 0) {
            // Gives the y for the next clone: the last copy's y minus its height. With no copies
            // it gives 0.
            return this.copies[this.copies.Count-1].anchoredPosition.y - this.copies[this.copies.Count - 1].sizeDelta.y;
        }
        return 0;
    }

    float distFromBottom() {
        return GetBottomofStack() + this.objSizeY;
    }

    void makeClone()
    {
        float y = GetBottomofStack();
        GameObject newClone = Instantiate(text, this.transform);
        this.copies.Add(newClone.GetComponent<RectTransform>());
        newClone.SetActive(true);
        newClone.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
        RectTransform curtop = this.copies[0];
        // Unlike the horizontal scroller, this keeps removing front copies for as long as each
        // one's y is greater than its own height.
        while (curtop.anchoredPosition.y > curtop.sizeDelta.y) {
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
            // At the default speed of 50, copies rise 500 units per second.
            copy.anchoredPosition += new Vector2(0, scrollSpeed * Time.deltaTime*10);
        }
        if (this.distFromBottom() > -10) {
            this.makeClone();
        }
    }
}
