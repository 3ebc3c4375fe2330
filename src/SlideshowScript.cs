/*
 * Steps through the children of parentOfSlides as slides, one at a time. Start collects the slides
 * and wires the Next and Previous buttons. Each move shows the new slide and hides the old one,
 * and at either end a Popup shows an Alert instead. The index starts at 0, and which slides begin
 * active is left to the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlideshowScript : MonoBehaviour
{
    public Button nextButton, previousButton;
    public GameObject parentOfSlides, AlertPrefab;
    private int totalSlides, curSlideIndex, lastSlideIndex;
    private GameObject[] slides;

    public void Popup(string message)
    {
        GameObject canvas = GameObject.Find("Canvas");
        var newAlert = Instantiate(this.AlertPrefab, canvas.transform);
        var AlertObj = newAlert.GetComponent<Alert>();
        AlertObj.Show(message);
    }


    void Start()
    {

        totalSlides = parentOfSlides.transform.childCount;
        slides = new GameObject[totalSlides];
        for (int i = 0; i < totalSlides; i++) {
        // Slide order follows the order of the children under parentOfSlides.
        slides[i] = parentOfSlides.transform.GetChild(i).gameObject;}
        nextButton.GetComponent<Button>().onClick.AddListener(() => {onNextClick();});
        previousButton.GetComponent<Button>().onClick.AddListener(() => {onPreviousClick();});
    }

    public void onNextClick() {
        Debug.Log(curSlideIndex);
        // With 5 slides, Next works up to index 4. From index 4 it shows the popup instead.
        if (curSlideIndex + 1 > totalSlides - 1) {
            this.Popup("No more slides.");
        } else {
            lastSlideIndex = curSlideIndex;
            curSlideIndex++;
            // The new slide is shown before the previous one is hidden.
            slides[curSlideIndex].SetActive(true);
            slides[lastSlideIndex].SetActive(false);
        }
    }

    public void onPreviousClick() {
        Debug.Log(curSlideIndex);
        // Previous stops at index 0.
        if (curSlideIndex - 1 < 0) {
            this.Popup("No previous slides.");
        } else {
            lastSlideIndex = curSlideIndex;
            curSlideIndex--;
            slides[curSlideIndex].SetActive(true);
            slides[lastSlideIndex].SetActive(false);
        }
    }

}
