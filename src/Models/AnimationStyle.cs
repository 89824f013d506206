/*
 * Lists the wave animation styles, each with a binary counterpart.
 */
namespace Norvetix.Models {
	public enum AnimationStyle {
		None,
		PulseWave,
		BinaryPulseWave,
		RotateWave,
		BinaryRotateWave,
		PinwheelWave,
		BinaryPinwheelWave
	}

}
