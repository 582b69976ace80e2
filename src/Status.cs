/// <summary>
/// Game states; MDOrderSlipScript enables its collider only in Play.
/// </summary>
public enum Status {
	Title,
	PlayPrepare,
	PlayReady,
	Play,
	Pause,
	GameOver,
	Shuffling
}
