//  LanguageType.cs

namespace ZombieProject
{
    public enum LanguageType
    {
        None,
        Korean,
        English,
        Chinese,
        Japanese,
    }
}
