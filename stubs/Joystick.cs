// A plain stand-in for the on-screen joystick plug-in: the example's typed input sets it.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	// each -1 to 1
	public float Horizontal;
	public float Vertical;
}
