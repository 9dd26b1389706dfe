/*
 * Destroys its own game object as soon as the component wakes.
 */
using UnityEngine;

public class DebugZenneliaManager : MonoBehaviour {
    void Awake(){
        Destroy(gameObject);
    }
}
