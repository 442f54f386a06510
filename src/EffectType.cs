//  EffectType.cs

namespace ZombieProject
{
    public enum EffectType
    {
        None,
        Bones,
        Death,
        Explosion,
    }
}
