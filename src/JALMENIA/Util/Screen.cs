/*
 * Creates a ScreenshotMaker, subscribes the callback and starts the capture, so the callback
 * receives the texture after the current frame ends.
 */
using UnityEngine;
using System;
using JALMENIA.Models;


namespace JALMENIA.Util{

	public static class Screen {

		public static void TakeScreenshot(Action<Texture2D> callback) {
			ScreenshotMaker screenshotMaker = ScreenshotMaker.Create();
			screenshotMaker.OnScreenshotReady += callback;
			screenshotMaker.GetScreenshot();
		}

	}
}
