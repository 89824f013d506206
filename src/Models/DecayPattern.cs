/*
 * Decay kinds valued 0, 1 and 3; no member has value 2.
 */
namespace Norvetix.Models {
	public enum DecayPattern {
		None,
		Linear,
		Other = 3
	}
}
