/*
 * Destroys its own GameObject delayTime seconds after Awake, through a named Invoke.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {

    public float delayTime;

	// Use this for initialization
	void Awake ()
    {
        Invoke("DestroySelf", delayTime);
	}
    void DestroySelf ()
    {
        Destroy(gameObject);
    }
}
