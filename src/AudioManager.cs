/// <summary>
/// Plain class, on no GameObject: Game creates it as Game.audioManager. The engine stand-in plays no
/// sound, so this keeps what would be playing: the last one-shot sound and the fly music's state.
/// </summary>
public class AudioManager
{
	public string lastSound;
	public bool flyMusicPlaying;
	public bool flyMusicPaused;

	/// <summary>Stops every sound.</summary>
	public void Init ()
	{
		lastSound = null;
		flyMusicPlaying = false;
		flyMusicPaused = false;
	}

	public void PlayButtonPressedMusic ()
	{
		lastSound = "ButtonPressed";
	}

	public void PlayOpenWindowMusic ()
	{
		lastSound = "OpenWindow";
	}

	public void PlayFlyMusic ()
	{
		flyMusicPlaying = true;
		flyMusicPaused = false;
	}

	public void StopFlyMusic ()
	{
		flyMusicPlaying = false;
		flyMusicPaused = false;
	}

	public void PauseFlyMusic ()
	{
		flyMusicPaused = flyMusicPlaying;
	}

	public void UnpauseFlyMusic ()
	{
		flyMusicPaused = false;
	}
}
