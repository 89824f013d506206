/*
 * Ways to merge two buffers; numbering starts at 1, so zero matches no member.
 */
namespace Norvetix.Models {
	public enum CombineStyle {
		AND = 1,
		OR,
		XOR,
		Add,
		Sub,
		Avg,
		Max,
		Min,
		EQ,
		GT,
		GTE,
		LT,
		LTE
	}
}
