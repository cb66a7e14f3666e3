/*
 * Lets tests reach an MAPort without its licence check. A module initializer points the wrapper
 * stub at the test platform file. Open initializes a wrapper on a test application, then places it
 * and the device ID into an MAPort whose constructor never ran.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using DsDTADotNetWrapper;

namespace HILAPI.torneTec.MAPort.Tests
{
    internal static class TestPort
    {
        public static readonly string Data = Path.Combine(AppContext.BaseDirectory, "data");

        /// <summary>
        /// Runs when the test assembly loads, before any test, so readPlatforms already finds
        /// DSDTA_PLATFORMS set.
        /// </summary>
        [ModuleInitializer]
        internal static void RegisterTestPlatforms()
        {
            Environment.SetEnvironmentVariable("DSDTA_PLATFORMS", Path.Combine(Data, "platforms.txt"));
        }

        // Behind the licence check: the port as its constructor leaves it, on a test platform and application.
        public static MAPort Open(string platformIdentifier, string application)
        {
            DsDTAApplicationDN dnApplWrapper = new DsDTAApplicationDN();
            dnApplWrapper.Initialize(platformIdentifier, Path.Combine(Data, application));
            string deviceClass = null, deviceName = null, uniqueId = null;
            DsDTAApplicationDN.getPlatformInformation(platformIdentifier, ref deviceClass, ref deviceName, ref uniqueId);

            // GetUninitializedObject runs no constructor and no field initializers, so every field
            // except the two set below keeps its default value.
            MAPort port = (MAPort)RuntimeHelpers.GetUninitializedObject(typeof(MAPort));
            setField(port, "dnApplWrapper", dnApplWrapper);
            // SCALEXIO ports use the platform's unique ID; other platforms use the identifier
            // passed in.
            setField(port, "DeviceID", dnApplWrapper.IsSCALEXIO() ? uniqueId : platformIdentifier);
            return port;
        }

        private static void setField(MAPort port, string name, object value)
        {
            // This finds private instance fields only. A misspelt name makes GetField return null,
            // and SetValue then throws NullReferenceException.
            typeof(MAPort).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(port, value);
        }
    }
}
