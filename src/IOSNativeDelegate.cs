/*
 * Wraps a natively linked iOS function that returns the device pixel ratio.
 */
using System.Runtime.InteropServices;

public class IOSNativeDelegate
{
    [DllImport("__Internal", EntryPoint = "getDPR")]
    private static extern float getDPR();

    public static float getDevicePixelRatio()
    {
      return getDPR();
    }
}
