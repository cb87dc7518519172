/*
 * Only logs on Start. No Audience Network setup is performed here.
 */
using UnityEngine;

public class FacebookInitialization : MonoBehaviour {

    public FacebookInitialization() {

    }

    // Use this for initialization
    public void Start() {
        Debug.Log("Facebook initialization");
    }
}
