/*
 * Channel selections where BlueRed equals Pink, GreenRed equals Yellow, and White is 7.
 */
namespace Norvetix.Models {
	public enum ColorStyle {
		Black,
		Blue,
		Green,
		Red = 4,
		BlueGreen = 3,
		BlueRed = 5,
		Pink = 5,
		GreenRed = 6,
		Yellow = 6,
		White,
	}
}
