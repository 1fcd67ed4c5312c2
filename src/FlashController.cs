using UnityEngine;

/// <summary>
/// Lives on a button (jieZuXianDengBtn, pingBuQingYunBtn) with a renderer. ResetFlash makes the button
/// blink (renderer on/off every flashStep) for flashTime seconds, then it stays shown.
/// </summary>
public class FlashController : MonoBehaviour
{
	public float flashTime = 3f;
	public float flashStep = 0.25f;
	private float elapsed = -1f;

	public void ResetFlash ()
	{
		elapsed = 0f;
	}

	void Update ()
	{
		if (elapsed < 0f)
		{
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed >= flashTime)
		{
			elapsed = -1f;
			renderer.enabled = true;
			return;
		}
		renderer.enabled = ((int)(elapsed / flashStep)) % 2 == 0;
	}
}
