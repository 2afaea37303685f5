using UnityEngine;

public class GunRatate : MonoBehaviour {

    // Use this for initialization
    public float speed = 0.5f;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Turns by speed degrees per frame around Y, so the rate follows the frame rate.
        transform.Rotate(0, speed, 0);
		}
}
