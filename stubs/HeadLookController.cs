// Stand-in for the head-look script on the snake model: its callers only switch it on and off.
using UnityEngine;

public class HeadLookController : MonoBehaviour { }
