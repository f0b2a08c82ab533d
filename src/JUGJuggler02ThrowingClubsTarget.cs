/*
 * Empty marker; objects carrying it become random club-throw targets.
 */
using UnityEngine;

public class JUGJuggler02ThrowingClubsTarget : MonoBehaviour
{
}
