/*
 * Wraps one DsDTAApplicationDN application object behind the ASAM IMAPort interface. The
 * constructor runs the Monitor check, reads PlatformIdentifier and ApplicationPath from the
 * configuration, initializes the wrapper and fixes the device ID; later members forward to that
 * wrapper until Dispose or Close releases it. Each DsDTADotNetException is rethrown as a
 * MAPortException that pairs a MAPortErrorCodes value and resource message with the vendor's code
 * and message. createConfigurationDict builds the constructor's dictionary from a schema-validated
 * XML file. In this file the plain name MAPortException resolves through the using alias to the
 * ASAM implementation type, not to the Error-namespace subclass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using ASAM.HILAPI.Implementation.Common.ValueContainer;
using ASAM.HILAPI.Interfaces.Common.Capturing;
using ASAM.HILAPI.Interfaces.Common.Enum;
using ASAM.HILAPI.Interfaces.Common.ValueContainer;
using ASAM.HILAPI.Interfaces.MAPort;
using ASAM.HILAPI.Interfaces.MAPort.Stimulus;
using DsDTADotNetWrapper;
using HILAPI.torneTec.Common.Capturing;
using HILAPI.torneTec.MAPort.Error;
using HILAPI.torneTec.MAPort.Properties;
using HILAPI.torneTec.MAPort.Stimulus;
using ASAM.HILAPI.Interfaces.Common.Port;
using MAPortException = ASAM.HILAPI.Implementation.MAPort.Error.MAPortException;

namespace HILAPI.torneTec.MAPort.Error
{
    /// <summary>
    /// Port-level codes, cast to ulong and used as the Code of most MAPortExceptions thrown here
    /// and in Monitor; the constructor's dictionary and internal-error cases, ValidationCallBack
    /// and Write's type-mismatch checks also reuse the same value as vendor code. The messages for
    /// the _S entries used here are formatted with the variable name.
    /// </summary>
    public enum MAPortErrorCodes
    {
        NO_VALID_LICENSE = 99,
        COULD_NOT_CREATE_PORT_INSTANCE = 35,
        COULD_NOT_READ_VARIABLE_S = 36,
        COULD_NOT_WRITE_VARIABLE_S = 37,
        COULD_NOT_GET_AVAILABLE_TASKS = 38,
        COULD_NOT_GET_DATA_TYPE = 39,
        COULD_NOT_GET_AVAILABLE_VARIABLES = 40,

        MAPORT_SYSTEMTYPE_NOT_SUPPORTED_S = 62,

        COULD_NOT_CREATE_CAPTURE = 21,

        eCOMMON_VARIABLE_NOT_FOUND = 1024,
        eCOMMON_TASK_MP_MC_WRONG_FORMAT = 1035
    }
}

namespace HILAPI.torneTec.MAPort
{
    public enum ConnectionType
    {
        BUS = 1,
        NET = 2,
    }

    public enum PlatformTypes
    {
        DS1401 = 0,
        DS1005 = 3,
        DS1006 = 17,
        SCALEXIO = 22,
    }

	public partial class MAPort : IMAPort, IPort, IDisposable
	{
		/// <summary>
		/// The application object every instance member forwards to; it is built and initialized in
		/// the constructor and released by deleteApplObj, either on a failed constructor or in
		/// Dispose(true).
		/// </summary>
		private DsDTAApplicationDN dnApplWrapper;
        /// <summary>
        /// Device identifier given to each SignalGenerator: the UniqueId from
        /// getPlatformInformation on SCALEXIO, otherwise the configured PlatformIdentifier.
        /// </summary>
        private String DeviceID;

        /*
         * IDisposable
         * */
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /*
         * Konstruktor
         * */
		public MAPort(IDictionary<String, String> configurationDict)
		{
            // The Monitor check comes before the wrapper is even created, so a failing check
            // throws its NO_VALID_LICENSE MAPortException without touching the platform.
            Monitor2.Monitor mon = new Monitor2.Monitor();
            mon.CheckMonitor();

			this.dnApplWrapper = new DsDTAApplicationDN();

            //	Constants
            ulong exceptionErrnoCode = (ulong)MAPortErrorCodes.COULD_NOT_CREATE_PORT_INSTANCE;
            // Every constructor failure reports COULD_NOT_CREATE_PORT_INSTANCE with this resource
            // message; only the vendor code and vendor message vary by cause.
            string exceptionMessage = Resources.COULD_NOT_CREATE_PORT_INSTANCE;

            // Extract key. If key does not exist tell it to the user and throw exception.
            string platformIdentifier;
            string appPath;
            try
            {
                // Both keys are required and looked up by exact name; a missing one throws
                // KeyNotFoundException, whose message becomes the vendor message while the port
                // code is reused as vendor code.
                platformIdentifier = configurationDict["PlatformIdentifier"];
                appPath = configurationDict["ApplicationPath"];
            }
            catch (KeyNotFoundException e)
            {
                string vendorExceptionMessage = e.Message;
                throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionErrnoCode, vendorExceptionMessage);
            }
            catch (System.Exception e)
            {
                // Any other failure here, for example a null dictionary raising
                // NullReferenceException, gets INTERNAL_ERROR formatted with the marker "1",
                // followed by the original message.
                string vendorExceptionMessage = String.Format(Resources.INTERNAL_ERROR, "1");
                vendorExceptionMessage += "\n" + e.Message;
                throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionErrnoCode, vendorExceptionMessage);
            }

			if (this.dnApplWrapper == null)
			{
                string vendorExceptionMessage = String.Format(Resources.INTERNAL_ERROR, "2");
                throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionErrnoCode, vendorExceptionMessage);
			}

            // register on platform
			try
			{
				// Initialize binds the wrapper to the platform and application file. On failure
				// the half-built application object is released with deleteApplObj before
				// rethrowing, because a throwing constructor leaves the caller no instance to
				// Dispose.
				this.dnApplWrapper.Initialize(platformIdentifier, appPath);
			}
			catch (DsDTADotNetException e)
			{
                string vendorExceptionMessage = e.Message;
                uint vendorExceptionErrnoCode = e.getErrorCode();
                this.dnApplWrapper.deleteApplObj();
                throw new MAPortException(exceptionErrnoCode, exceptionMessage, vendorExceptionErrnoCode, vendorExceptionMessage);
			}

            string DeviceClass = null, DeviceName = null, UniqueId = null;

            //if the platform is a scalexio an exact Id is needed to create the connection
            if (this.dnApplWrapper.IsSCALEXIO())
            {
                try
                {
                    // getPlatformInformation is static and fills all three strings by ref, but
                    // only UniqueId is kept; its failure likewise releases the application object
                    // before rethrowing with the vendor's code.
                    DsDTAApplicationDN.getPlatformInformation(platformIdentifier, ref DeviceClass, ref DeviceName, ref UniqueId);
                    this.DeviceID = UniqueId;
                }
                catch (DsDTADotNetException e)
                {
                    string vendorExceptionMessage = e.Message;
                    uint vendorExceptionErrnoCode = e.getErrorCode();
                    this.dnApplWrapper.deleteApplObj();
                    throw new MAPortException(exceptionErrnoCode, exceptionMessage, vendorExceptionErrnoCode, vendorExceptionMessage);
                }
            }
            else
            {
                // Other platforms use the configured PlatformIdentifier unchanged as DeviceID.
                this.DeviceID = platformIdentifier;
            }
        }

        /// <summary>
        /// This callback must be registered for the validation event during validation of an xml document.
        /// In the event of an error, this is notified and error dialogs are generated.
        /// </summary>
        /// <param name="sender">The source of the call back (unused)</param>
        /// <param name="args">The event arguments. Includes the error message</param>
        static void ValidationCallBack(object sender, ValidationEventArgs args)
        {

            //	Constants
            ulong exceptionErrnoCode = (ulong)MAPortErrorCodes.COULD_NOT_CREATE_PORT_INSTANCE;
            // Validation problems are reported like constructor failures, as
            // COULD_NOT_CREATE_PORT_INSTANCE, with the parser's text as vendor message.
            string exceptionMessage = Resources.COULD_NOT_CREATE_PORT_INSTANCE;

            string vendorExceptionMessage;
            // Warnings, which reach this callback because createConfigurationDict sets
            // ReportValidationWarnings, get a fixed prefix; errors keep the parser's message.
            if (args.Severity == XmlSeverityType.Warning)
            {
                vendorExceptionMessage = "\tWarning: Matching schema not found.  No validation occurred." + args.Message;
            }
            else
            {
                vendorExceptionMessage = args.Message;
            }

            // Both severities throw, so the first warning or error aborts loading; the exception
            // leaves through the validating reader into the caller of createConfigurationDict.
            throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionErrnoCode, vendorExceptionMessage);

        }

		/// <summary>
		/// Returns one entry per non-comment child of the root Configuration element, keyed by
		/// element name with its cleaned text as value, e.g. &lt;PlatformIdentifier&gt; "abc"
		/// &lt;/PlatformIdentifier&gt; is trimmed to "abc", loses its quotes and yields
		/// PlatformIdentifier → abc.
		/// </summary>
		public static Dictionary<string, string> createConfigurationDict(string xmlPath)
		{
            Dictionary<string, string> retDict = new Dictionary<string, string>();

			try
			{
                XmlReaderSettings settings = new XmlReaderSettings();

                // The schema is the configuration resource string itself, read through a
                // StringReader; the same callback is attached to the schema set and to the
                // document reader, so both schema and document problems throw.
                XmlTextReader reader = new XmlTextReader(new StringReader(Resources.configuration));
                settings.Schemas.Add(null, reader);
                settings.Schemas.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
                settings.ValidationType = ValidationType.Schema;
                // Adding ReportValidationWarnings to the existing flags makes warnings reach the
                // callback as well, not only errors.
                settings.ValidationFlags = settings.ValidationFlags | XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);

                // XmlReader.Create opens xmlPath itself; validation runs as Load pulls nodes, so
                // the callback throws from inside Load.
                XmlReader documentReader = XmlReader.Create(xmlPath, settings);

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(documentReader);
                // SelectNodes from the document node matches only a root element named
                // Configuration; otherwise Item(0) is null and the following ChildNodes access
                // throws NullReferenceException.
                XmlNodeList configurationChilds = xmlDoc.SelectNodes("Configuration");

                XmlNode configurationNode = configurationChilds.Item(0);
                XmlNodeList dictElements = configurationNode.ChildNodes;

                foreach (XmlNode node in dictElements)
                {
                    // Comment children are skipped; any other child node becomes a dictionary
                    // entry keyed by its Name.
                    if (!node.NodeType.Equals(XmlNodeType.Comment))
                    {
                        string nodename = node.Name;

                        // FirstChild is expected to be the element's text; an empty element has no
                        // child and a child element has a null Value, and either makes the next
                        // lines throw NullReferenceException.
                        XmlNode child = node.FirstChild;
                        string val = child.Value;

                        // remove trailing whitespace
                        val = val.Trim();

                        // if there are quotes, remove them, too
                        if (val.Contains("\""))
                        {
                            // All double quotes are removed, not only enclosing ones: "abc"
                            // becomes abc and a"b becomes ab.
                            val = val.Replace("\"", "");
                        }

                        // Add throws ArgumentException for an element name that occurs twice, so a
                        // duplicate key aborts the whole load.
                        retDict.Add(nodename, val);
                    }
                }
			}
            catch (Error.MAPortException e)
            {
                // Only the Error-namespace MAPortException is caught and rethrown here; IO, XML
                // and other exceptions leave the method untouched.
                throw e;
            }

			return retDict;
		}

        /// <summary>
        /// Returns the platform names registered with DsDTAApplicationDN, cast to
        /// List&lt;String&gt;; a wrapper failure uses the vendor's code as both port and vendor
        /// code, with a fixed message.
        /// </summary>
        public static List<String> getAvailablePlatforms()
        {
            List<String> retList = new List<String>();

            try
            {
                retList = (List<String>)DsDTAApplicationDN.getRegisteredPlatformNames();
            }
            catch (DsDTADotNetException e)
            {
                string vendorExceptionMessage = e.Message;
                uint vendorExceptionErrnoCode = e.getErrorCode();
                throw new Error.MAPortException(vendorExceptionErrnoCode, "Could not get available platforms", vendorExceptionErrnoCode, vendorExceptionMessage);
            }

            return retList;
        }

		/// <summary>
		/// Creates a capture for one task and wraps the wrapper's capture object in a Capture bound
		/// to this port.
		/// </summary>
		public ICapture CreateCapture(string task)
		{
            ICapture retCapturing = null;
            DsDTACaptureDN dnCapturing = null;
            
            String[] stringsplit;
            string exceptionVendorMessage = null;
            uint exceptionVendorErrnoCode;

            //	Constants
            ulong exceptionErrnoCode = (ulong)MAPortErrorCodes.COULD_NOT_CREATE_CAPTURE;
            string exceptionMessage = Resources.COULD_NOT_CREATE_CAPTURE;

            // On multiprocessor systems task must read "member/task"; only the part after the
            // first slash is used, e.g. "m1/taskA" gives "taskA" and "a/b/c" gives "b", while a
            // name without a slash is rejected with eCOMMON_TASK_MP_MC_WRONG_FORMAT as vendor
            // code.
            if (this.dnApplWrapper.IsMPSystem())
            {
                stringsplit = task.Split('/');
                if (stringsplit.Length > 1)
                {
                    task = stringsplit[1];
                }
                else
                {
                    exceptionVendorMessage = Resources.eCOMMON_TASK_MP_MC_WRONG_FORMAT;
                    exceptionVendorErrnoCode = (uint)MAPortErrorCodes.eCOMMON_TASK_MP_MC_WRONG_FORMAT;
                    throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionVendorErrnoCode, exceptionVendorMessage);
                }
            }
            
            // Create Capturing
			try
			{
                // Wrapper failures here carry COULD_NOT_CREATE_CAPTURE with the vendor's code and
                // message; other exception types, from the wrapper or the Capture constructor,
                // pass through unchanged.
                dnCapturing = this.dnApplWrapper.createCapture(task, false);
                retCapturing = new Capture(this, dnCapturing);
			}
			catch (DsDTADotNetException e)
			{
                exceptionVendorMessage = e.Message;
                exceptionVendorErrnoCode = e.getErrorCode();
                throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionVendorErrnoCode, exceptionVendorMessage);
			}
			return retCapturing;
		}

        /// <summary>
        /// Fills a new SignalGenerator with DeviceID, the IsMPMember and IsSCALEXIO flags and, on
        /// multiprocessor systems, per-member identifiers. Unlike the other members, wrapper
        /// exceptions here are not translated into MAPortException.
        /// </summary>
        public ISignalGenerator CreateSignalGenerator()
		{
            SignalGenerator result = new SignalGenerator();
            result.DeviceConnectionID = this.DeviceID;

            Dictionary<string, string> memberApp2PlatformIDs = new Dictionary<string, string>();

            bool isScalexio = this.dnApplWrapper.IsSCALEXIO();
            bool isMPSystem = this.dnApplWrapper.IsMPSystem();

            if (isMPSystem)
            {
                IList <string> memberAppNames = this.dnApplWrapper.getMemberApplicationNames();
                string[] allMemberAppIdentifiers = new string[memberAppNames.Count];

                // Non-SCALEXIO: each member application name is resolved to its own platform
                // identifier, stored under the name in MemberApp2PlatformID and at the same index
                // in MPDeviceIDs; a repeated member name makes Add throw.
                if (!isScalexio)
                {
                    for (int i = 0; i < memberAppNames.Count; i++)
                    {
                        String platformIdentifier = this.dnApplWrapper.getPlatformIdentifierByMemberApplicationName(memberAppNames[i]);

                        memberApp2PlatformIDs.Add(memberAppNames[i], platformIdentifier);
                        allMemberAppIdentifiers[i] = platformIdentifier;
                    }

                    result.MemberApp2PlatformID = memberApp2PlatformIDs;
                }
                else
                {
                    for (int i = 0; i < memberAppNames.Count; i++)
                    {
                        // SCALEXIO: the identifiers are composed rather than looked up, e.g.
                        // DeviceID "abc" and member "m1" give "abc/m1"; MemberApp2PlatformID is
                        // left unset in this case.
                        String scalexioDeviceID = this.DeviceID + '/' + memberAppNames[i];

                        allMemberAppIdentifiers[i] = scalexioDeviceID;
                    }
                }

                // MPDeviceIDs follows the order of getMemberApplicationNames; on single-processor
                // systems neither it nor MemberApp2PlatformID is set.
                result.MPDeviceIDs = allMemberAppIdentifiers;
            }

            result.IsMPMember = isMPSystem;
            result.IsSCALEXIO = isScalexio;

            return result;
		}

		/// <summary>
		/// Maps the wrapper's type enum one to one onto ASAM DataType, and Write relies on it for
		/// its type check. Any other wrapper type throws InvalidEnumArgumentException, which
		/// escapes unwrapped because only DsDTADotNetException is caught.
		/// </summary>
		public DataType GetDataType(String variableName)
		{
            DsEDTADotNetWrapperDataTypes variableDataType;

            //	Constants
            ulong exceptionErrnoCode = (ulong)MAPortErrorCodes.COULD_NOT_GET_DATA_TYPE;
            string exceptionMessage = String.Format(Resources.COULD_NOT_GET_DATA_TYPE, variableName);

            string exceptionVendorMessage;
            uint exceptionVendorErrnoCode;

            try
            {
                variableDataType = this.dnApplWrapper.GetDataType(variableName);

                switch (variableDataType)
                {
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_Int:
                        return DataType.INT;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_IntVector:
                        return DataType.INTVECTOR;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_IntMatrix:
                        return DataType.INTMATRIX;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_Float:
                        return DataType.FLOAT;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_FloatVector:
                        return DataType.FLOATVECTOR;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_FloatMatrix:
                        return DataType.FLOATMATRIX;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_UInt:
                        return DataType.UINT;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_UIntVector:
                        return DataType.UINTVECTOR;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_UIntMatrix:
                        return DataType.UINTMATRIX;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_Boolean:
                        return DataType.BOOLEAN;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_BooleanVector:
                        return DataType.BOOLEANVECTOR;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_BooleanMatrix:
                        return DataType.BOOLEANMATRIX;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_String:
                        return DataType.STRING;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_StringVector:
                        return DataType.STRINGVECTOR;
                    case DsEDTADotNetWrapperDataTypes.dsDATATYPE_StringMatrix:
                        return DataType.STRINGMATRIX;
                    default:
                        throw new System.ComponentModel.InvalidEnumArgumentException();
                }
            }
            catch (DsDTADotNetException e)
            {
                exceptionVendorMessage = e.Message;
                exceptionVendorErrnoCode = e.getErrorCode();
                throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionVendorErrnoCode, exceptionVendorMessage);
            }
		}

		/// <summary>
		/// Any wrapper failure, not only an unknown variable, is reported as
		/// eCOMMON_VARIABLE_NOT_FOUND, and the vendor's code tells the causes apart.
		/// </summary>
		public Boolean IsReadable(String variableName)
		{
            //	Constants
            ulong exceptionErrnoCode = (ulong)MAPortErrorCodes.eCOMMON_VARIABLE_NOT_FOUND;
            string exceptionMessage = String.Format(Resources.eCOMMON_VARIABLE_NOT_FOUND, variableName);

            string exceptionVendorMessage;
            uint exceptionVendorErrnoCode;
            try
            {
                return this.dnApplWrapper.IsReadable(variableName);
            }
            catch (DsDTADotNetException e)
            {
                exceptionVendorMessage = e.Message;
                exceptionVendorErrnoCode = e.getErrorCode();
                throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionVendorErrnoCode, exceptionVendorMessage);
            }
		}

		/// <summary>
		/// Same error mapping as IsReadable.
		/// </summary>
		public Boolean IsWritable(String variableName)
		{
            //	Constants
            ulong exceptionErrnoCode = (ulong)MAPortErrorCodes.eCOMMON_VARIABLE_NOT_FOUND;
            string exceptionMessage = String.Format(Resources.eCOMMON_VARIABLE_NOT_FOUND, variableName);

            string exceptionVendorMessage;
            uint exceptionVendorErrnoCode;
            try
            {
                return this.dnApplWrapper.IsWritable(variableName);
            }
            catch (DsDTADotNetException e)
            {
                exceptionVendorMessage = e.Message;
                exceptionVendorErrnoCode = e.getErrorCode();
                throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionVendorErrnoCode, exceptionVendorMessage);
            }
		}

		/// <summary>
		/// The wrapper returns a dictionary whose "Type" entry holds a DsEDTADotNetWrapperDataTypes
		/// value and whose "Value" entry holds the data; Read converts that pair into the matching
		/// ASAM value object.
		/// </summary>
		public IBaseValue Read(String variableName)
		{
            Dictionary<string, object> valueDict = new Dictionary<string, object>();
            DsEDTADotNetWrapperDataTypes readValueType = DsEDTADotNetWrapperDataTypes.dsDATATYPE_NotSupported;

            object data = null;

            try
            {
                // Only the wrapper call is guarded; cast and conversion errors below are not
                // translated into MAPortException.
                valueDict = (Dictionary<string, object>)dnApplWrapper.Read(variableName);
            }
            catch (DsDTADotNetException e)
            {
                //	Constants
                ulong exceptionErrnoCode = (ulong)MAPortErrorCodes.COULD_NOT_READ_VARIABLE_S;
                string exceptionMessage = String.Format(Resources.COULD_NOT_READ_VARIABLE_S, variableName);

                string exceptionVendorMessage = e.Message;
                uint exceptionVendorErrnoCode = e.getErrorCode();
                throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionVendorErrnoCode, exceptionVendorMessage);
            }

            // Without a "Type" entry readValueType stays dsDATATYPE_NotSupported and the switch
            // falls to the default throw; a missing "Value" leaves data null.
            if (valueDict.TryGetValue("Type", out object type)){
                readValueType = (DsEDTADotNetWrapperDataTypes)type;
                valueDict.TryGetValue("Value", out data);
            }

            switch (readValueType)
            {
                case DsEDTADotNetWrapperDataTypes.dsDATATYPE_Int:
                    long intValue;
                    // Unboxing must name the exact boxed type, so Int64 is handled apart; a boxed
                    // int such as 5 is unboxed as int and widened to 5L, and any other boxed type
                    // throws InvalidCastException.
                    if (data is Int64)
                    {
                        intValue = (long)data;
                    }
                    else
                    {
                        intValue = (int)data;
                    }
                    return new IntValue(intValue);
                    
                case DsEDTADotNetWrapperDataTypes.dsDATATYPE_IntVector:
                    // Collection values are cast, not converted, so the wrapper must deliver
                    // exactly these list types or InvalidCastException escapes.
                    return new IntVectorValue((List<long>)data);

                case DsEDTADotNetWrapperDataTypes.dsDATATYPE_IntMatrix:
                    return new IntMatrixValue((IList<IList<long>>)data);

                case DsEDTADotNetWrapperDataTypes.dsDATATYPE_Float:
                    // The scalar must be boxed as double; a boxed float would fail this unbox.
                    return new FloatValue((double)data);

                case DsEDTADotNetWrapperDataTypes.dsDATATYPE_FloatVector:
                    return new FloatVectorValue((List<double>)data);

                case DsEDTADotNetWrapperDataTypes.dsDATATYPE_FloatMatrix:
                    return new FloatMatrixValue((IList<IList<double>>)data);

                case DsEDTADotNetWrapperDataTypes.dsDATATYPE_UInt:
                    ulong uintValue;
                    // Same exact-unboxing rule as the integer case: UInt64 is taken directly,
                    // anything else is unboxed as uint and widened to ulong.
                    if (data is UInt64)
                    {
                        uintValue = (ulong)data;
                    }
                    else
                    {
                        uintValue = (uint)data;
                    }
                    return new UintValue(uintValue);
                    

                case DsEDTADotNetWrapperDataTypes.dsDATATYPE_UIntVector:
                    return new UintVectorValue((List<ulong>)data);

                case DsEDTADotNetWrapperDataTypes.dsDATATYPE_UIntMatrix:
                    return new UintMatrixValue((IList<IList<ulong>>)data);

                // Reached for a missing Type entry and for any type without a case above; the
                // thrown Exception carries no code or message.
                default:
                    throw new Exception();
            }
        }

        /// <summary>
        /// Builds a new list from the keys of the wrapper's task dictionary on each get; the values
        /// are ignored and each key must be a string for the foreach cast.
        /// </summary>
        public IList<string> TaskNames
        {

            get
            {
                //	Constants
                ulong exceptionErrnoCode = (ulong)MAPortErrorCodes.COULD_NOT_GET_AVAILABLE_TASKS;
                string exceptionMessage = Resources.COULD_NOT_GET_AVAILABLE_TASKS;

                string exceptionVendorMessage;
                uint exceptionVendorErrnoCode;
                IList<string> taskList = new List<string>();

                IDictionary availableTasks;
                
                try
                {
                    availableTasks = this.dnApplWrapper.getAvailableTasks();
                }
                catch (DsDTADotNetException e)
                {
                    exceptionVendorMessage = e.Message;
                    exceptionVendorErrnoCode = e.getErrorCode();
                    throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionVendorErrnoCode, exceptionVendorMessage);
                }

                foreach (string item in availableTasks.Keys)
                {
                    taskList.Add(item);
                }

                return taskList;
            }
        }

        /// <summary>
        /// Each get queries the wrapper again and returns its result cast to IList&lt;string&gt;;
        /// failures carry COULD_NOT_GET_AVAILABLE_VARIABLES.
        /// </summary>
        public IList<string> VariableNames
        {

            get
            {
                //	Constants
                ulong exceptionErrnoCode = (ulong)MAPortErrorCodes.COULD_NOT_GET_AVAILABLE_VARIABLES;
                string exceptionMessage = Resources.COULD_NOT_GET_AVAILABLE_VARIABLES;

                string exceptionVendorMessage;
                uint exceptionVendorErrnoCode;

                try
                {
                    return (IList<string>)dnApplWrapper.getVariableNames();
                }
                catch (DsDTADotNetException e)
                {
                    exceptionVendorMessage = e.Message;
                    exceptionVendorErrnoCode = e.getErrorCode();
                    throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionVendorErrnoCode, exceptionVendorMessage);
                }
            }
        }

		/// <summary>
		/// Checks the value's DataType against the variable's before writing; a GetDataType failure
		/// already arrives as MAPortException and passes through, since only DsDTADotNetException
		/// is caught.
		/// </summary>
		public void Write(String variableName, IBaseValue value)
		{
            string exceptionVendorMessage;
            ulong exceptionVendorErrnoCode;
            try
            {
                DataType variableDataType = this.GetDataType(variableName);

                // Mismatches are rejected, except that BOOLEAN, BOOLEANVECTOR and BOOLEANMATRIX
                // values may go into UINT, UINTVECTOR and UINTMATRIX variables of the same shape:
                // a BOOLEAN value for a UINT variable is written, but a BOOLEANVECTOR for a UINT
                // variable or a FLOAT for an INT variable throws, with the port code reused as
                // vendor code.
                if (!value.Type.Equals(variableDataType))
                {
                    //	Constants
                    ulong exceptionErrnoCode = (ulong)MAPortErrorCodes.COULD_NOT_WRITE_VARIABLE_S;
                    string exceptionMessage = String.Format(Resources.COULD_NOT_WRITE_VARIABLE_S, variableName);
                    string dataTypeMismatchMessage = String.Format("DataType missmatch. Got: {0}, Expected: {1}", value.Type.ToString(), variableDataType.ToString());

                    if(variableDataType.Equals(DataType.UINT))
                    {
                        if(!value.Type.Equals(DataType.BOOLEAN))
                        {
                            throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionErrnoCode, dataTypeMismatchMessage);
                        }
                    }else if(variableDataType.Equals(DataType.UINTVECTOR))
                    {
                        if(!value.Type.Equals(DataType.BOOLEANVECTOR))
                        {
                            throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionErrnoCode, dataTypeMismatchMessage);
                        }
                    }else if(variableDataType.Equals(DataType.UINTMATRIX))
                    {
                        if(!value.Type.Equals(DataType.BOOLEANMATRIX))
                        {
                            throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionErrnoCode, dataTypeMismatchMessage);
                        }
                    }else
                    {
                        throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionErrnoCode, dataTypeMismatchMessage);
                    }
                }
                // A DsDTADotNetException from this line becomes COULD_NOT_WRITE_VARIABLE_S with
                // the vendor's code and message.
                this.dnApplWrapper.Write(variableName, getValueContainerValue(value));
            }
            catch (DsDTADotNetException e)
            {
                //	Constants
                ulong exceptionErrnoCode = (ulong)MAPortErrorCodes.COULD_NOT_WRITE_VARIABLE_S;
                string exceptionMessage = String.Format(Resources.COULD_NOT_WRITE_VARIABLE_S, variableName);

                exceptionVendorMessage = e.Message;
                exceptionVendorErrnoCode = e.getErrorCode();
                throw new MAPortException(exceptionErrnoCode, exceptionMessage, exceptionVendorErrnoCode, exceptionVendorMessage);
            }
		}

        /// <summary>
        /// Only explicit disposal (fDisposing true) releases the application object; no disposed
        /// flag is kept, so each further Dispose or Close calls deleteApplObj again.
        /// </summary>
        protected virtual void Dispose(bool fDisposing)
		{
			if (fDisposing)
			{
				this.dnApplWrapper.deleteApplObj();
			}
		}
        /// <summary>
        /// Close is the same as Dispose.
        /// </summary>
        public void Close()
        {
            Dispose();
        }
	}
}
