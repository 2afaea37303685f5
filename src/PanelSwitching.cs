/*
 * Closes a UI panel with an animation. Swape starts a coroutine that plays the exit clip on the
 * first Animation found in the panel's children, waits 0.3 seconds and then deactivates the panel.
 * The wait uses scaled time, so with a time scale of 0 the panel never closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelSwitching : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Swape(GameObject panel)
    {
        StartCoroutine(SwitchPanel(panel));
    }
    IEnumerator SwitchPanel(GameObject panel)
    {
        yield return new WaitForSeconds(0);
        panel.gameObject.GetComponentInChildren<Animation>().Play("exit");
        yield return new WaitForSeconds(.3f);
        panel.gameObject.SetActive(false);
    }
}
