//  ObjectType.cs

namespace ZombieProject
{
    /// <summary>
    /// Unknown comes first, so an unset ObjectType reads Unknown.
    /// </summary>
    public enum ObjectType
    {
        Unknown,
        Bomb,
        Food,
    }
}
