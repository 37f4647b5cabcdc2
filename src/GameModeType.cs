/// <summary>
/// The game modes; every mode other than NormalMode is a hard mode.
/// </summary>
public enum GameModeType
{
	NormalMode,
	HardMode
}
