/*
 * Selection style choices; None comes first, so it is the enum's default zero value.
 */
namespace Zendavio.Phobo.Wizard
{
	public enum WizItemSelectionStyle
	{
		None, AllBackground, AllThinFrame, PictureBackground, PictureThinFrame
	}
}
