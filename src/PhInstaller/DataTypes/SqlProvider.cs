/*
 * Lists SQL providers; UndefinedDb is the only member and equals zero.
 */
namespace PhInstaller.DataTypes
{
    public enum SqlProvider
    {
        UndefinedDb
    }
}
