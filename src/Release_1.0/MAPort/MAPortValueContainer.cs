/*
 * Unwraps an ASAM value container into the plain object that the dSPACE application wrapper's
 * Write receives. The container's DataType picks the concrete container class to cast to, and the
 * cast exposes its Value: a scalar, a list, or a list of rows.
 */
using System;
using ASAM.HILAPI.Implementation.Common.ValueContainer;
using ASAM.HILAPI.Interfaces.Common.Enum;
using ASAM.HILAPI.Interfaces.Common.ValueContainer;

namespace HILAPI.torneTec.MAPort
{
	public partial class MAPort
	{
        /*
         * The value of a value container, as dnApplWrapper.Write takes it
         * */
        private Object getValueContainerValue(IBaseValue value)
        {
            switch (value.Type)
            {
                case DataType.INT:
                    return ((IntValue)value).Value;
                case DataType.INTVECTOR:
                    return ((IntVectorValue)value).Value;
                case DataType.INTMATRIX:
                    return ((IntMatrixValue)value).Value;
                case DataType.FLOAT:
                    return ((FloatValue)value).Value;
                case DataType.FLOATVECTOR:
                    return ((FloatVectorValue)value).Value;
                case DataType.FLOATMATRIX:
                    return ((FloatMatrixValue)value).Value;
                case DataType.UINT:
                    return ((UintValue)value).Value;
                case DataType.UINTVECTOR:
                    return ((UintVectorValue)value).Value;
                case DataType.UINTMATRIX:
                    return ((UintMatrixValue)value).Value;
                case DataType.BOOLEAN:
                    return ((BooleanValue)value).Value;
                case DataType.BOOLEANVECTOR:
                    return ((BooleanVectorValue)value).Value;
                case DataType.BOOLEANMATRIX:
                    return ((BooleanMatrixValue)value).Value;
                // Only the twelve numeric and boolean kinds are handled. STRING, STRINGVECTOR,
                // STRINGMATRIX and any other value end here with InvalidEnumArgumentException.
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException();
            }
        }
	}
}
