/*
 * Declares Unity Start, Update and OnGUI callbacks, all with empty bodies.
 */
using UnityEngine;

public class gui : MonoBehaviour {

    void Start()
    {
    }
    void Update()
    {
    }
    void OnGUI()
    {
    }
   
}
