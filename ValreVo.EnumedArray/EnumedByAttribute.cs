/*
 * An attribute that stores one Type, set once by its constructor in a readonly field.
 */
using System;

namespace ValreVo.EnumedArray
{
    public class EnumedByAttribute : Attribute
    {
        public readonly Type AttributeType;

        public EnumedByAttribute(Type attributeType)
        {
            AttributeType = attributeType;
        }
    }
}
