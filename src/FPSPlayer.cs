/*
 * Holds the player's hit points and publishes the last awoken player statically.
 */
using UnityEngine;

public class FPSPlayer : MonoBehaviour {

    public static FPSPlayer instance;
    public float hitPoints;

    void Awake () {
        instance = this;
    }
}
