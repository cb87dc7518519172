/*
 * On Start, runs FacebookInitialization.Start and then AdmobInitialization.Start, each on a helper
 * object created just for that call. Only the second one initializes an SDK.
 */
using UnityEngine;
using GaldeTia;

public class AdsInitialization : MonoBehaviour {

    public AdsInitialization() {

    }

    // Use this for initialization
    public void Start()
    {
        Debug.Log("INITIALIZE FACEBOOK NETWORK");
        FacebookInitialization facebookInitialization = new FacebookInitialization();
        facebookInitialization.Start();
        Debug.Log("INITIALIZE ADMOB NETWORK");
        AdmobInitialization admobInitialization = new AdmobInitialization();
        admobInitialization.Start();
    }
}
