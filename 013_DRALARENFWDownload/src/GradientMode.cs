/*
 * Names five gradient directions; Vertical is the default, zero value.
 */
namespace DRALAREN.FWDownload {
	public enum GradientMode {
		Vertical,
		VerticalCenter,
		Horizontal,
		HorizontalCenter,
		Diagonal
	}	
}
