/*
 * Shows oxygen on a scrollbar that eases toward the value set through Value. It starts hidden when
 * empty and reveals itself once a positive target arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class OxygenDisplay : MonoBehaviour {

    Scrollbar scrollbar;
    private bool visible;

    void Start () {
        scrollbar = GetComponent<Scrollbar>();
        visible = GetComponent<Image>().enabled;
        scrollbar.value = target;

        if (scrollbar.value == 0) {
            SetVisible(false);
        }
	}
	
	void Update () {
        if (scrollbar.value != target) {
            // Each frame the bar moves a fraction deltaTime*4 of the remaining gap, about 7% at 60
            // fps. The bar is hidden only in Start and never again.
            scrollbar.value = Mathf.Lerp(scrollbar.value, target, Time.deltaTime * 4);
            if (!visible && target > 0) {
                SetVisible(true);
            }
        }
	}

    /// <summary>
    /// Toggles the bar, its handle, its text and its parent background together. It depends on the
    /// child names Sliding Area/Handle and Text.
    /// </summary>
    void SetVisible(bool visible) {
        if (visible != this.visible) {
            this.visible = visible;
            GetComponent<Image>().enabled = visible;
            GetComponent<Image>().transform.Find("Sliding Area").Find("Handle").GetComponent<Image>().enabled = visible;
            GetComponent<Image>().transform.Find("Text").GetComponent<Text>().enabled = visible;
            GetComponent<Image>().transform.parent.GetComponent<Image>().enabled = visible;
        }
    }

    float target; // Ranging from 0 to 1

    public float Value {
        set { target = value; }
    }
    
}
