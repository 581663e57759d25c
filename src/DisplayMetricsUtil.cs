/*
 * Sorts the screen into Android's density buckets (120, 160, 240, 320 and 480 dpi), taking the
 * nearest bucket for the screen's dpi.
 */
using UnityEngine;

public class DisplayMetricsUtil
{
	public enum ResolutionType
	{
		ldpi,
		mdpi,
		hdpi,
		xhdpi,
		xxhdpi
	}

	public static ResolutionType GetResolutionType ()
	{
		if (Screen.dpi < 140) {
			return ResolutionType.ldpi;
		} else if (Screen.dpi < 200) {
			return ResolutionType.mdpi;
		} else if (Screen.dpi < 280) {
			return ResolutionType.hdpi;
		} else if (Screen.dpi < 400) {
			return ResolutionType.xhdpi;
		}
		return ResolutionType.xxhdpi;
	}
}
