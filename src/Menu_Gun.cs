/*
 * Holds one menu gun's ID, its coin price, a lock flag and five stats, each limited to 0–1 by
 * inspector sliders.
 */
using UnityEngine;

public class Menu_Gun : MonoBehaviour
{
	public int ID;

	public int coinsToUnlock;

	public bool isLocked;

	[Space(10f)]
	[Header("Properties")]
	[Space(5f)]
	[Range(0f, 1f)]
	public float power;

	[Range(0f, 1f)]
	public float stability;

	[Range(0f, 1f)]
	public float zoom;

	[Range(0f, 1f)]
	public float capacity;

	[Range(0f, 1f)]
	public float recoil;

	private void Start()
	{
	}
}
