/*
 * Marker component; JUGJuggler01ThrowingBalls picks its throw targets from every object that
 * carries it.
 */
using UnityEngine;

public class JUGJuggler01ThrowingBallsTarget : MonoBehaviour {

}
