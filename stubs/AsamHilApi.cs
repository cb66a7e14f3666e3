// Stand-in for the ASAM HIL API 1.0 assemblies (the standard's interfaces, value containers and
// MAPortException), which no package registry serves. It holds only what the MAPort library and its
// example use.
using System;
using System.Collections.Generic;
using ASAM.HILAPI.Interfaces.Common.Capturing;
using ASAM.HILAPI.Interfaces.Common.Enum;
using ASAM.HILAPI.Interfaces.Common.Port;
using ASAM.HILAPI.Interfaces.Common.ValueContainer;
using ASAM.HILAPI.Interfaces.MAPort.Stimulus;

namespace ASAM.HILAPI.Interfaces.Common.Enum
{
    public enum DataType
    {
        INT, INTVECTOR, INTMATRIX,
        FLOAT, FLOATVECTOR, FLOATMATRIX,
        UINT, UINTVECTOR, UINTMATRIX,
        BOOLEAN, BOOLEANVECTOR, BOOLEANMATRIX,
        STRING, STRINGVECTOR, STRINGMATRIX
    }
}

namespace ASAM.HILAPI.Interfaces.Common.ValueContainer
{
    public interface IBaseValue
    {
        DataType Type { get; }
    }
}

namespace ASAM.HILAPI.Implementation.Common.ValueContainer
{
    public abstract class BaseValue<T> : IBaseValue
    {
        protected BaseValue(T value, DataType type)
        {
            Value = value;
            Type = type;
        }

        public T Value { get; }
        public DataType Type { get; }
    }

    public class IntValue : BaseValue<long> { public IntValue(long value) : base(value, DataType.INT) { } }
    public class IntVectorValue : BaseValue<IList<long>> { public IntVectorValue(IList<long> value) : base(value, DataType.INTVECTOR) { } }
    public class IntMatrixValue : BaseValue<IList<IList<long>>> { public IntMatrixValue(IList<IList<long>> value) : base(value, DataType.INTMATRIX) { } }
    public class FloatValue : BaseValue<double> { public FloatValue(double value) : base(value, DataType.FLOAT) { } }
    public class FloatVectorValue : BaseValue<IList<double>> { public FloatVectorValue(IList<double> value) : base(value, DataType.FLOATVECTOR) { } }
    public class FloatMatrixValue : BaseValue<IList<IList<double>>> { public FloatMatrixValue(IList<IList<double>> value) : base(value, DataType.FLOATMATRIX) { } }
    public class UintValue : BaseValue<ulong> { public UintValue(ulong value) : base(value, DataType.UINT) { } }
    public class UintVectorValue : BaseValue<IList<ulong>> { public UintVectorValue(IList<ulong> value) : base(value, DataType.UINTVECTOR) { } }
    public class UintMatrixValue : BaseValue<IList<IList<ulong>>> { public UintMatrixValue(IList<IList<ulong>> value) : base(value, DataType.UINTMATRIX) { } }
    public class BooleanValue : BaseValue<bool> { public BooleanValue(bool value) : base(value, DataType.BOOLEAN) { } }
    public class BooleanVectorValue : BaseValue<IList<bool>> { public BooleanVectorValue(IList<bool> value) : base(value, DataType.BOOLEANVECTOR) { } }
    public class BooleanMatrixValue : BaseValue<IList<IList<bool>>> { public BooleanMatrixValue(IList<IList<bool>> value) : base(value, DataType.BOOLEANMATRIX) { } }
}

namespace ASAM.HILAPI.Interfaces.Common.Port
{
    public interface IPort
    {
        void Close();
    }
}

namespace ASAM.HILAPI.Interfaces.Common.Capturing
{
    public interface ICapture
    {
        IList<string> Variables { get; set; }
        void Start();
        void Stop();
        IDictionary<string, IBaseValue> Fetch();
    }
}

namespace ASAM.HILAPI.Interfaces.MAPort.Stimulus
{
    /// <summary>
    /// ISignalGenerator has no members in this stub, unlike the ASAM HIL API interface, which
    /// declares the operations to load, start and stop a stimulus.
    /// </summary>
    public interface ISignalGenerator
    {
    }
}

namespace ASAM.HILAPI.Interfaces.MAPort
{
    public interface IMAPort : IPort
    {
        IList<string> TaskNames { get; }
        IList<string> VariableNames { get; }
        ICapture CreateCapture(string task);
        ISignalGenerator CreateSignalGenerator();
        DataType GetDataType(string variableName);
        bool IsReadable(string variableName);
        bool IsWritable(string variableName);
        IBaseValue Read(string variableName);
        void Write(string variableName, IBaseValue value);
    }
}

namespace ASAM.HILAPI.Implementation.MAPort.Error
{
    public class MAPortException : Exception
    {
        public MAPortException(ulong code, string codeDescription, ulong vendorCode, string vendorCodeDescription)
            : base(codeDescription)
        {
            Code = code;
            CodeDescription = codeDescription;
            VendorCode = vendorCode;
            VendorCodeDescription = vendorCodeDescription;
        }

        public ulong Code { get; }
        public string CodeDescription { get; }
        public ulong VendorCode { get; }
        public string VendorCodeDescription { get; }
    }
}
