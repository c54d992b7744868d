// Stand-in for splineMove of Simple Waypoint System, an asset-store package that no registry
// serves: only what src/ calls. While it moves it carries its object forward at speed.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public float speed;

		bool moving;

		void Start() => moving = true;

		void Update()
		{
			if (moving)
			{
				transform.position += transform.rotation * Vector3.forward * (speed * Time.deltaTime);
			}
		}

		public void Stop() => moving = false;

		public void ChangeSpeed(float value) => speed = value;

		// Stops for this many seconds, or until Resume when 0.
		public void Pause(float seconds)
		{
			moving = false;
			if (seconds > 0)
			{
				Invoke("Resume", seconds);
			}
		}

		public void Resume() => moving = true;
	}
}
