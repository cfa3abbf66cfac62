/*
 * Destroys its game object on Awake when devOnly is set and Conf.IsDev() returns false.
 */
using UnityEngine;

public class BuildOption : MonoBehaviour {

    public bool devOnly = false;
    
    // Use this for initialization
    void Awake() {
        if(devOnly && !Conf.IsDev()) {
            Destroy(gameObject);
        }
    }
}
