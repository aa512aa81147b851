/*
 * The operators of an expression result, stored by name in the log book file.
 */
namespace DRALAREN.PelsaRa.LogBook.Models.Operators
{
    public enum OperatorType
    {
        Add,
        Subtract,
        Multiply,
        Divide,
        Percentage
    }
}
