/*
 * Serializable enumerations for variable data types and scopes, comparison operators including
 * crossings, how one condition links to the next, parameter data types, and how a choose list is
 * shown. Explicit values fix each member's number, so reordering members leaves it unchanged.
 */
using System;
using System.Xml.Serialization;
using Globals;

namespace talvaRel.BLL.Enum
{
    [Serializable]
    public enum DataType
    {
        None = 0,
        Integer = 1,
        Boolean = 2,
        Double = 3,
        String = 4,
        Color = 5,
        DateTime = 6,
        Literal = 7,
        Void = 8,
        Enum = 9
    }

    [Serializable]
    public enum VariableScope
    {
        None = 0,
        Extern = 1,
        Global = 2,
        System = 3,
        Function = 4,
        Parameter = 5,
        Static = 6,
        Loop = 7,
        Enum = 8
    }

    [Serializable]
    public enum Operator
    {
        None = 0,
        Select_an_operator = 1,
        EQUAL_TO = 2,
        NOT_EQUAL_TO = 3,
        GREATER_THAN = 4,
        GREATER_THAN_EQUAL = 5,
        LESS_THAN = 6,
        LESS_THAN_EQUAL = 7,
        CROSS_UP = 8,
        CROSS_DOWN = 9
    }

    [Serializable]
    public enum LogicNext
    {
        None = 0,
        RETURN_TRUE = 1,
        AND = 2,
        OR = 3
    }

    /// <summary>
    /// Uses the same numbers 0 to 6 as DataType but has no Literal, Void or Enum.
    /// </summary>
    [Serializable]
    public enum ParamterDataType
    {
        None = 0,
        Integer = 1,
        Boolean = 2,
        Double = 3,
        String = 4,
        Color = 5,
        DateTime = 6
    }

    [Serializable]
    public enum ChooseType
    {
        None = 0,
        Normal = 1,
        HideAll = 2,
        TradeFunction = 3,
        InLineLogic = 4
    }
}
