/*
 * When Unity reports something entering this trigger, the level is completed through the assigned
 * GameManager.
 */
using UnityEngine;

public class EndTrigger : MonoBehaviour {

    public GameManager gameManager;

    void OnTriggerEnter()
    {
        Debug.Log("End Trigger");
        gameManager.CompleteLevel();
    }
}
