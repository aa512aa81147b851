/*
 * The comparisons a criteria uses, stored by name, so renaming breaks saved files.
 */
namespace DRALAREN.PelsaRa.LogBook.Models.Comparers
{
    public enum ComparerType
    {
        Greater,
        Less,
        LessOrEqual,
        CheckRightOperator
    }
}
