/*
 * Each frame, logs the name of the collider under the mouse.
 */
using UnityEngine;

public class example : MonoBehaviour {

public example(){}
	void Update () {
		Ray ray= camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 1e6f))
		{
			print(hit.collider.name);
		}
	}
}
