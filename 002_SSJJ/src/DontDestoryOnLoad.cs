/*
 * Keeps the attached GameObject alive across scene loads.
 */
using UnityEngine;

public class DontDestoryOnLoad : MonoBehaviour {

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
