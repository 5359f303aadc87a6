using UnityEngine;

/// <summary>
/// The driving script that traffic_tranlation holds a field of; nothing is called on it.
/// </summary>
public class DriveScript : MonoBehaviour
{
}
