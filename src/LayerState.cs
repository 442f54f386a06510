//  LayerState.cs

namespace BasicSystem
{
    /// <summary>
    /// Closed comes first, so an unset LayerState, such as ScreenCover's, reads Closed.
    /// </summary>
    public enum LayerState
    {
        Closed,
        Opening,
        Running,
        Closing,
    }
}
