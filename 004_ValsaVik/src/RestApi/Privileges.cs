/*
 * Two REST access levels; numbering starts at 1, so an unset value of 0 matches neither.
 */
namespace ValsaVik.RestApi
{
    public enum Privileges
    {
        Basic = 1,
        FullTrust = 2
    };
}
