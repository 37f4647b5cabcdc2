/*
 * Names two clock choices, real time as 0 and game time as 1.
 */
namespace AnimationContainersPMGUI {
	public enum TimeMode {
		RealTime = 0,
		GameTime = 1
	}
}
