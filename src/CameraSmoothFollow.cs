using System;
using UnityEngine;

/// <summary>
/// Lives on the main camera (Camera.mainCamera, which UIControler asks for it by name). Follows
/// Game.player's height smoothly, keeping the height offset that ResetWantedPos records; a gap larger
/// than snapDistance (a new run) is closed at once.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour
{
	public float smooth = 5f;
	public float snapDistance = 30f;
	public float offsetY = -3.4f;

	public void ResetWantedPos ()
	{
		offsetY = transform.position.y - Game.player.transform.position.y;
	}

	void LateUpdate ()
	{
		if (Game.player == null)
		{
			return;
		}
		Vector3 p = transform.position;
		float dy = Game.player.transform.position.y + offsetY - p.y;
		p.y += Math.Abs(dy) > snapDistance ? dy : dy * Math.Min(1f, smooth * Time.deltaTime);
		transform.position = p;
	}
}
