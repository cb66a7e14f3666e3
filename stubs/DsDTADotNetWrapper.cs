// Stand-in for dSPACE's DsDTADotNetWrapper, the access to a dSPACE real-time platform. It simulates
// the platform: the registered platforms come from the text file that the environment variable
// DSDTA_PLATFORMS names, and Initialize loads an application file in place of the real application.
// README.md gives both formats.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DsDTADotNetWrapper
{
    public enum DsEDTADotNetWrapperDataTypes
    {
        dsDATATYPE_NotSupported,
        dsDATATYPE_Int, dsDATATYPE_IntVector, dsDATATYPE_IntMatrix,
        dsDATATYPE_Float, dsDATATYPE_FloatVector, dsDATATYPE_FloatMatrix,
        dsDATATYPE_UInt, dsDATATYPE_UIntVector, dsDATATYPE_UIntMatrix,
        dsDATATYPE_Boolean, dsDATATYPE_BooleanVector, dsDATATYPE_BooleanMatrix,
        dsDATATYPE_String, dsDATATYPE_StringVector, dsDATATYPE_StringMatrix
    }

    public class DsDTADotNetException : Exception
    {
        private readonly uint errorCode;

        public DsDTADotNetException(uint errorCode, string message)
            : base(message)
        {
            this.errorCode = errorCode;
        }

        public uint getErrorCode()
        {
            return errorCode;
        }
    }

    public class DsDTAApplicationDN
    {
        //	Constants
        internal const uint PLATFORM_NOT_FOUND = 1;
        internal const uint APPLICATION_NOT_LOADED = 2;
        internal const uint INVALID_APPLICATION = 3;
        internal const uint VARIABLE_NOT_FOUND = 4;
        internal const uint ACCESS_DENIED = 5;
        internal const uint INVALID_VALUE = 6;
        internal const uint TASK_NOT_FOUND = 7;
        internal const uint CAPTURE_NOT_READY = 8;
        internal const uint MEMBER_NOT_FOUND = 9;

        private class Variable
        {
            public DsEDTADotNetWrapperDataTypes Type;
            public bool Readable;
            public bool Writable;
            public object Value;
        }

        private bool loaded;
        private string platformClass;
        private readonly Dictionary<string, int> tasks = new Dictionary<string, int>();
        private readonly Dictionary<string, string> members = new Dictionary<string, string>();
        private readonly Dictionary<string, Variable> variables = new Dictionary<string, Variable>();
        private readonly List<DsDTACaptureDN> captures = new List<DsDTACaptureDN>();

        public static IList<string> getRegisteredPlatformNames()
        {
            return readPlatforms().Keys.ToList();
        }

        public static void getPlatformInformation(string platformIdentifier, ref string platformClass, ref string name, ref string uniqueId)
        {
            string[] platform = findPlatform(platformIdentifier);
            platformClass = platform[1];
            name = platform[2];
            uniqueId = platform[3];
        }

        public void Initialize(string platformIdentifier, string applicationPath)
        {
            platformClass = findPlatform(platformIdentifier)[1];
            if (!File.Exists(applicationPath))
            {
                throw new DsDTADotNetException(INVALID_APPLICATION, "Application file '" + applicationPath + "' not found.");
            }
            foreach (string[] fields in readLines(applicationPath))
            {
                switch (fields[0])
                {
                    case "task":
                        tasks[fields[1]] = tasks.Count;
                        break;
                    case "member":
                        members[fields[1]] = fields[2];
                        break;
                    case "var":
                        Variable variable = new Variable { Readable = fields[3].Contains('r'), Writable = fields[3].Contains('w') };
                        if (!Enum.TryParse("dsDATATYPE_" + fields[2], out variable.Type))
                        {
                            throw new DsDTADotNetException(INVALID_APPLICATION, "Unknown data type '" + fields[2] + "'.");
                        }
                        variable.Value = toStored(variable.Type, fields[4]);
                        variables[fields[1]] = variable;
                        break;
                    default:
                        throw new DsDTADotNetException(INVALID_APPLICATION, "Unknown line '" + string.Join(";", fields) + "' in " + applicationPath + ".");
                }
            }
            loaded = true;
        }

        public void deleteApplObj()
        {
            loaded = false;
        }

        public bool IsSCALEXIO()
        {
            checkLoaded();
            return platformClass == "SCALEXIO";
        }

        public bool IsMPSystem()
        {
            checkLoaded();
            return members.Count > 0;
        }

        public IList<string> getMemberApplicationNames()
        {
            checkLoaded();
            return members.Keys.ToList();
        }

        public string getPlatformIdentifierByMemberApplicationName(string memberApplicationName)
        {
            checkLoaded();
            if (!members.TryGetValue(memberApplicationName, out string platformIdentifier))
            {
                throw new DsDTADotNetException(MEMBER_NOT_FOUND, "Member application '" + memberApplicationName + "' not found.");
            }
            return platformIdentifier;
        }

        public IDictionary getAvailableTasks()
        {
            checkLoaded();
            return new Dictionary<string, int>(tasks);
        }

        public IList<string> getVariableNames()
        {
            checkLoaded();
            return variables.Keys.ToList();
        }

        public DsEDTADotNetWrapperDataTypes GetDataType(string variableName)
        {
            return findVariable(variableName).Type;
        }

        public bool IsReadable(string variableName)
        {
            return findVariable(variableName).Readable;
        }

        public bool IsWritable(string variableName)
        {
            return findVariable(variableName).Writable;
        }

        public IDictionary<string, object> Read(string variableName)
        {
            Variable variable = findVariable(variableName);
            if (!variable.Readable)
            {
                throw new DsDTADotNetException(ACCESS_DENIED, "Variable '" + variableName + "' is not readable.");
            }
            return new Dictionary<string, object> { { "Type", variable.Type }, { "Value", toStored(variable.Type, variable.Value) } };
        }

        public void Write(string variableName, object value)
        {
            Variable variable = findVariable(variableName);
            if (!variable.Writable)
            {
                throw new DsDTADotNetException(ACCESS_DENIED, "Variable '" + variableName + "' is not writable.");
            }
            variable.Value = toStored(variable.Type, value);
            foreach (DsDTACaptureDN capture in captures)
            {
                capture.takeSample();
            }
        }

        /// <summary>
        /// The task name is only checked against the loaded list, and the option argument is
        /// ignored. Samples come at Start and after each Write rather than with the task's own
        /// period, as a capture on a real dSPACE platform does.
        /// </summary>
        public DsDTACaptureDN createCapture(string task, bool option)
        {
            checkLoaded();
            if (!tasks.ContainsKey(task))
            {
                throw new DsDTADotNetException(TASK_NOT_FOUND, "Task '" + task + "' not found.");
            }
            DsDTACaptureDN capture = new DsDTACaptureDN(this);
            captures.Add(capture);
            return capture;
        }

        private void checkLoaded()
        {
            if (!loaded)
            {
                throw new DsDTADotNetException(APPLICATION_NOT_LOADED, "No application is loaded.");
            }
        }

        private Variable findVariable(string variableName)
        {
            checkLoaded();
            if (!variables.TryGetValue(variableName, out Variable variable))
            {
                throw new DsDTADotNetException(VARIABLE_NOT_FOUND, "Variable '" + variableName + "' not found.");
            }
            return variable;
        }

        // The lines of a platform or application file split into their fields, blank and '#' lines skipped.
        private static IEnumerable<string[]> readLines(string path)
        {
            return File.ReadAllLines(path)
                .Where(line => line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
                .Select(line => (line + ";;;;").Split(';').Select(field => field.Trim()).ToArray());
        }

        private static Dictionary<string, string[]> readPlatforms()
        {
            string path = Environment.GetEnvironmentVariable("DSDTA_PLATFORMS");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                throw new DsDTADotNetException(PLATFORM_NOT_FOUND, "No platform file: DSDTA_PLATFORMS names none.");
            }
            Dictionary<string, string[]> platforms = new Dictionary<string, string[]>();
            foreach (string[] platform in readLines(path))
            {
                platforms[platform[0]] = platform;
            }
            return platforms;
        }

        private static string[] findPlatform(string platformIdentifier)
        {
            if (!readPlatforms().TryGetValue(platformIdentifier, out string[] platform))
            {
                throw new DsDTADotNetException(PLATFORM_NOT_FOUND, "Platform '" + platformIdentifier + "' is not registered.");
            }
            return platform;
        }

        // A value in the shape the variable's data type keeps: long, double or ulong, a List of them for
        // a vector, a List of rows for a matrix. Text from the application file is parsed in the same way.
        private static object toStored(DsEDTADotNetWrapperDataTypes type, object value)
        {
            try
            {
                switch (type)
                {
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_Int: return convert<long>(value, 0);
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_IntVector: return convert<long>(value, 1);
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_IntMatrix: return convert<long>(value, 2);
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_Float: return convert<double>(value, 0);
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_FloatVector: return convert<double>(value, 1);
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_FloatMatrix: return convert<double>(value, 2);
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_UInt: return convert<ulong>(value, 0);
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_UIntVector: return convert<ulong>(value, 1);
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_UIntMatrix: return convert<ulong>(value, 2);
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                throw new DsDTADotNetException(INVALID_VALUE, "Value does not fit " + type + ": " + e.Message);
            }
            throw new DsDTADotNetException(INVALID_VALUE, type + " is not supported.");
        }

        // rank 0: a scalar (a bool becomes 1 or 0); 1: a vector, text split at spaces; 2: a matrix, text split at '|'.
        private static object convert<T>(object value, int rank)
        {
            if (rank == 0)
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            if (value is string text)
            {
                value = text.Split(rank == 1 ? ' ' : '|', StringSplitOptions.RemoveEmptyEntries);
            }
            IEnumerable<object> items = ((IEnumerable)value).Cast<object>();
            if (rank == 1)
            {
                return items.Select(item => (T)convert<T>(item, 0)).ToList();
            }
            return items.Select(row => (IList<T>)convert<T>(row, 1)).ToList();
        }
    }

    public class DsDTACaptureDN
    {
        private readonly DsDTAApplicationDN application;
        private List<string> variables = new List<string>();
        private Dictionary<string, List<object>> samples;
        private bool running;

        internal DsDTACaptureDN(DsDTAApplicationDN application)
        {
            this.application = application;
        }

        public void SetVariables(IList<string> variableNames)
        {
            foreach (string variableName in variableNames)
            {
                if (!application.IsReadable(variableName))
                {
                    throw new DsDTADotNetException(DsDTAApplicationDN.ACCESS_DENIED, "Variable '" + variableName + "' is not readable.");
                }
            }
            variables = new List<string>(variableNames);
        }

        // Takes one sample of each variable now, and one more after every Write until Stop.
        public void Start()
        {
            if (variables.Count == 0)
            {
                throw new DsDTADotNetException(DsDTAApplicationDN.CAPTURE_NOT_READY, "No variables are set for the capture.");
            }
            samples = variables.ToDictionary(variableName => variableName, variableName => new List<object>());
            running = true;
            takeSample();
        }

        public void Stop()
        {
            running = false;
        }

        public IDictionary<string, IList<object>> Fetch()
        {
            if (samples == null)
            {
                throw new DsDTADotNetException(DsDTAApplicationDN.CAPTURE_NOT_READY, "The capture has not been started.");
            }
            return samples.ToDictionary(signal => signal.Key, signal => (IList<object>)new List<object>(signal.Value));
        }

        internal void takeSample()
        {
            if (running)
            {
                foreach (string variableName in variables)
                {
                    samples[variableName].Add(application.Read(variableName)["Value"]);
                }
            }
        }
    }
}
