/*
 * Names the direction an animation runs: none, forward or reverse.
 */
namespace Norvetix.Models {
	public enum AnimationDirection {
		None,
		Forward,
		Reverse
	}
}
