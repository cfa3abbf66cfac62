/*
 * Converts screen pixels to NGUI UIRoot units using the root's activeHeight.
 */
using UnityEngine;

public class GuiUtils {

	public static float ComputeScreenRatio() {
		var root = Object.FindObjectOfType(typeof(UIRoot)) as UIRoot;
		return GetScreenRatio(root);
	}

	public static float GetScreenRatio(UIRoot root) {
		// Example: activeHeight 720 on a 1440-pixel-high screen gives 0.5 units per pixel.
		return (float) root.activeHeight / Screen.height;
	}

	public static Vector2 GetScreenCenter(UIRoot root) {
		// Half the screen size in UIRoot units, with y negated.
		var ratio = GetScreenRatio(root) * 0.5f;
		return new Vector2(
			Screen.width * ratio,
			-Screen.height * ratio
		);
	}
}
