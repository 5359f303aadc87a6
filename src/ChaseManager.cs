using UnityEngine;


/// <summary>
/// Its Unity message methods are empty, so this component does nothing.
/// </summary>
public class ChaseManager : MonoBehaviour {

    

    void Awake () {

    }
    // Use this for initialization
    void Start () {
     
    }
	
	// Update is called once per frame
	void Update () {
       
	}
}
