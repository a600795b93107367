using UnityEngine;

// The game's audio script.
public class AudioScript : MonoBehaviour
{
}
