/*
 * Special ability kinds; SlowMotion is explicitly 1, leaving 0 unnamed.
 */
namespace KittySlinger
{
    public enum SpecialAbilities
    {
        SlowMotion = 1
    }
}
