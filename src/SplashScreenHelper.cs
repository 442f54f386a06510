//  SplashScreenHelper.cs

public class SplashScreenHelper
{
    public static bool IsFinished()
    {
        // Unity's flag telling whether the startup splash screen has finished showing.
        return UnityEngine.Rendering.SplashScreen.isFinished;
    }
}
