public class SA_ScreenShotMaker : SAC_Singleton<SA_ScreenShotMaker> {
    public System.Action<UnityEngine.Texture2D> OnScreenshotReady;
    public SA_ScreenShotMaker() {
    }
    public void GetScreenshot() {
        base.StartCoroutine(SaveScreenshot());
    }
    /// <summary>
    /// Grabs the full screen once; the texture is only passed to the listener, and this coroutine
    /// keeps no reference to it.
    /// </summary>
    private System.Collections.IEnumerator SaveScreenshot() {
        // ReadPixels must run after the frame has finished rendering, or it captures an incomplete
        // back buffer.
        yield return new UnityEngine.WaitForEndOfFrame();
        int width = UnityEngine.Screen.width;
        int height = UnityEngine.Screen.height;
        UnityEngine.Texture2D tex = new UnityEngine.Texture2D(width, height, UnityEngine.TextureFormat.RGB24, false);
        tex.ReadPixels(new UnityEngine.Rect(0f, 0f, (float)width, (float)height), 0, 0);
        // Apply uploads the read pixels to the GPU copy of the texture.
        tex.Apply();
        if (OnScreenshotReady != null) {
            OnScreenshotReady.Invoke(tex);
        }
    }
}
