// Stand-in for the spinner script on the planet: its callers only switch it on and off.
using UnityEngine;

public class DraggableObjectSpinner : MonoBehaviour { }
