/*
 * Tags an operator class with its OperatorType, which LogBookOperator reads to report an
 * operator's type and to find one by type.
 */
using System;

namespace DRALAREN.PelsaRa.LogBook.Models.Operators
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    internal class OperatorAttribute : Attribute
    {
        public OperatorAttribute(OperatorType operatorType)
        {
            OperatorType = operatorType;
        }

        public OperatorType OperatorType { get; private set; }
    }
}
