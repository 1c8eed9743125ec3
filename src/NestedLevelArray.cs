/*
 * Wraps one level's object array so each level can hold its own.
 */
using UnityEngine;

[System.Serializable]
public class NestedLevelArray {

    public GameObject[] LevelElement;
}
