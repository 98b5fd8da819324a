/*
 * Three leading-zero display choices with explicit integer values zero through two.
 */
namespace EvteTo
{
    public enum eIAPadding
    {
        SuppressLeadingZeros = 0,
        CompressLeadingZeros = 1,
        ShowLeadingZeros = 2
    }
}
