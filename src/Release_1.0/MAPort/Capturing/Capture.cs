/*
 * Adapts a DsDTACaptureDN wrapper object to the ICapture interface. Variables, Start, Stop and
 * Fetch each forward to that wrapper and rethrow any DsDTADotNetException as an MAPortException
 * that carries the wrapper's error code and message. Fetch also turns the raw per-variable sample
 * lists into typed vector values, looking up each variable's data type on the MAPort given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASAM.HILAPI.Implementation.Common.ValueContainer;
using ASAM.HILAPI.Interfaces.Common.Capturing;
using ASAM.HILAPI.Interfaces.Common.Enum;
using ASAM.HILAPI.Interfaces.Common.ValueContainer;
using DsDTADotNetWrapper;
using HILAPI.torneTec.MAPort.Properties;
using MAPortException = ASAM.HILAPI.Implementation.MAPort.Error.MAPortException;

namespace HILAPI.torneTec.Common.Capturing
{
    public class Capture : ICapture
    {
        private MAPort.MAPort port;
        private DsDTACaptureDN dnCapturing;
        /// <summary>
        /// Starts empty and is replaced only after the wrapper has accepted a new list, so the
        /// getter returns the last list that was set successfully.
        /// </summary>
        private IList<string> variables = new List<string>();

        public Capture(MAPort.MAPort port, DsDTACaptureDN capture)
        {
            this.port = port;
            this.dnCapturing = capture;
        }

        public IList<string> Variables
        {
            get
            {
                return variables;
            }
            set
            {
                try
                {
                    this.dnCapturing.SetVariables(value);
                    // Taking a copy means later changes to the caller's list do not change the
                    // stored one; if SetVariables threw, this line is skipped and the old list
                    // stays.
                    variables = new List<string>(value);
                }
                catch (DsDTADotNetException e)
                {
                    throw captureException(Resources.CAPTURE_COULD_NOT_SET_VARIABLES, e);
                }
            }
        }

        public void Start()
        {
            try
            {
                this.dnCapturing.Start();
            }
            catch (DsDTADotNetException e)
            {
                throw captureException(Resources.CAPTURE_COULD_NOT_START_CAPTURE, e);
            }
        }

        public void Stop()
        {
            try
            {
                this.dnCapturing.Stop();
            }
            catch (DsDTADotNetException e)
            {
                throw captureException(Resources.CAPTURE_COULD_NOT_STOP_CAPTURE, e);
            }
        }

        /*
         * The samples of each captured variable as one vector, keyed by the variable's name
         * */
        public IDictionary<string, IBaseValue> Fetch()
        {
            IDictionary<string, IList<object>> samples;
            try
            {
                samples = this.dnCapturing.Fetch();
            }
            catch (DsDTADotNetException e)
            {
                throw captureException(Resources.CAPTURE_COULD_NOT_FETCH_DATA, e);
            }

            Dictionary<string, IBaseValue> signals = new Dictionary<string, IBaseValue>();
            foreach (KeyValuePair<string, IList<object>> signal in samples)
            {
                // The data type comes from the port, not from the samples, so it decides which
                // vector type is built and which element type the cast below expects.
                DataType dataType = this.port.GetDataType(signal.Key);
                switch (dataType)
                {
                    case DataType.INT:
                        // Cast unboxes each sample, so the wrapper must deliver boxed long values
                        // for INT, double for FLOAT and ulong for UINT; a boxed int, for example,
                        // throws InvalidCastException.
                        signals.Add(signal.Key, new IntVectorValue(signal.Value.Cast<long>().ToList()));
                        break;
                    case DataType.FLOAT:
                        signals.Add(signal.Key, new FloatVectorValue(signal.Value.Cast<double>().ToList()));
                        break;
                    case DataType.UINT:
                        signals.Add(signal.Key, new UintVectorValue(signal.Value.Cast<ulong>().ToList()));
                        break;
                    // Any other data type aborts the whole fetch with code and vendor code 0, and
                    // the partly filled dictionary is discarded.
                    default:
                        string exceptionMessage = String.Format(Resources.COULD_NOT_EXTRACT_SIGNALVALUE, signal.Key);
                        throw new MAPortException(0, exceptionMessage, 0, String.Format("DataType not supported: {0}", dataType));
                }
            }
            return signals;
        }

        /*
         * A wrapper exception as MAPortException, with the wrapper's code and message
         * */
        private static MAPortException captureException(string exceptionMessage, DsDTADotNetException e)
        {
            // The wrapper's error code is used as both the code and the vendor code of the new
            // exception.
            uint exceptionVendorErrnoCode = e.getErrorCode();
            return new MAPortException(exceptionVendorErrnoCode, exceptionMessage, exceptionVendorErrnoCode, e.Message);
        }
    }
}
