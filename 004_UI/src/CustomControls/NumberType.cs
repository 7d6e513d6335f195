/*
 * Two numeric kinds, Interger and Decimal, held as a single value.
 */
namespace UI.CustomControls
{
    public enum NumberType
    {
        Interger,
        Decimal
    }

}
