// Stand-in for Unity's Standard Assets car controller: the game only turns it on and off, and
// nothing here drives the car.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarUserControl : MonoBehaviour
	{
	}
}
