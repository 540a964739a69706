// Stand-in for the iTween tween library, not iTween itself: the game only switches its hint tween
// off, so the component does nothing.
using UnityEngine;

public class iTween : MonoBehaviour { }
