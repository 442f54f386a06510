//  GameState.cs

namespace ZombieProject
{
    /// <summary>
    /// Init and Stop are the same zero value: GameManager and HeroManager call it Init,
    /// ObjectManager and ObjectActor call it Stop.
    /// </summary>
    public enum GameState
    {
        Init,
        Stop = Init,
        Running,
        Paused,
        Finished,
    }
}
