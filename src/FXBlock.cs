/*
 * Holds an inspector-assigned array of particle prefabs and does nothing else.
 */
using UnityEngine;

public class FXBlock : MonoBehaviour {
    public GameObject[] particlePrefabs;
    }
