/*
 * Declares a component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class PlateDropController : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
