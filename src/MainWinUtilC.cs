/*
 * Computes the uniform scale that fits a winW×winH design inside the screen, subtracting fixed
 * margins when not fullscreen. For example, 1136×640 on a fullscreen 1024×768 gives about 0.90.
 */
using UnityEngine;

public class MainWinUtilC {
	private static int widthGap = 110;	
	private static int heightGap = 86;
	public static float  calWinScale(int winW, int winH, bool isFullScreen, float screenW, float screenH) {
		float realScreenW = screenW - (isFullScreen ? 0 : widthGap);
		float realScreenH = screenH - (isFullScreen ? 0 : heightGap);
		float hScale = realScreenH / winH;
		float width = hScale * winW;
		float height = realScreenH;
		if (width > realScreenW) {
			float wScale = realScreenW / width;
			width = realScreenW;
			height *= wScale;  
		}
		return height / winH;
	}
}
