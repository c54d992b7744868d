/*
 * Holds the player's head-shot and lung-shot counts; body shots have no tally.
 */
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public int headShots;
	public int lungShots;
}
