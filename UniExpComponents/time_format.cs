/*
 * Declares an enumeration of three time formats with fixed values 0, 1 and 2.
 */
namespace UniExpComponents
{
    public enum time_format
    {
        MIN_POINT_SEC = 0,
        MIN_FEN_SEC_MIAO = 1,
        SEC_MIAO = 2,
    }
}
