/*
 * Checks capturing and signal-generator creation through MAPort on the simulated platform. Each
 * test opens a port with TestPort.Open on a platform and an application file from the test data.
 * It then compares the captured values, the error codes and descriptions, and the device
 * properties that come back.
 */
using System;
using System.Collections.Generic;
using ASAM.HILAPI.Implementation.Common.ValueContainer;
using ASAM.HILAPI.Interfaces.Common.Capturing;
using ASAM.HILAPI.Interfaces.Common.ValueContainer;
using HILAPI.torneTec.MAPort.Stimulus;
using Xunit;
using MAPortException = ASAM.HILAPI.Implementation.MAPort.Error.MAPortException;

namespace HILAPI.torneTec.MAPort.Tests
{
    public class CaptureAndSignalGeneratorTests
    {
        [Fact]
        public void CaptureHoldsTheStartValueAndTheValueAfterEachWrite()
        {
            MAPort port = TestPort.Open("DS1006", "single.txt");
            ICapture capture = port.CreateCapture("Periodic Task 1");
            capture.Variables = new List<string> { "Model/Int", "Model/Float" };

            capture.Start();
            port.Write("Model/Int", new IntValue(10));
            port.Write("Model/Float", new FloatValue(2.5));
            capture.Stop();
            port.Write("Model/Int", new IntValue(11));
            IDictionary<string, IBaseValue> signals = capture.Fetch();

            // Start samples Int -3 and Float 1.5. Writing 10 then samples 10 and 1.5, and writing
            // 2.5 samples 10 and 2.5. The write of 11 comes after Stop and adds nothing, so each
            // signal holds exactly three samples.
            Assert.Equal(new long[] { -3, 10, 10 }, ((IntVectorValue)signals["Model/Int"]).Value);
            Assert.Equal(new[] { 1.5, 1.5, 2.5 }, ((FloatVectorValue)signals["Model/Float"]).Value);
        }

        [Fact]
        public void CaptureErrorsBecomeMAPortExceptions()
        {
            MAPort mpPort = TestPort.Open("DS1006", "mp.txt");
            // On the multiprocessor application the test expects a bare task name to fail with
            // vendor code 1035, while the same task prefixed with the member application name is
            // accepted.
            Assert.Equal(1035UL, Assert.Throws<MAPortException>(() => mpPort.CreateCapture("Periodic Task 1")).VendorCode);
            Assert.NotNull(mpPort.CreateCapture("master/Periodic Task 1"));

            MAPort port = TestPort.Open("DS1006", "single.txt");
            Assert.Equal(21UL, Assert.Throws<MAPortException>(() => port.CreateCapture("Unknown Task")).Code);
            ICapture capture = port.CreateCapture("HostService");
            // The wrapper capture's SetVariables checks IsReadable for every name, so a write-only
            // variable is refused.
            Assert.Throws<MAPortException>(() => capture.Variables = new List<string> { "Model/WriteOnly" });
            // Fetch before Start fails, because the wrapper capture holds no samples until it has
            // been started.
            Assert.Equal("Could not fetch the captured data.", Assert.Throws<MAPortException>(() => capture.Fetch()).CodeDescription);
            capture.Variables = new List<string> { "Model/IntVector" };
            capture.Start();
            Assert.Contains("Model/IntVector", Assert.Throws<MAPortException>(() => capture.Fetch()).CodeDescription);
        }

        [Fact]
        public void CreateSignalGeneratorDescribesTheSystem()
        {
            SignalGenerator single = (SignalGenerator)TestPort.Open("DS1006", "single.txt").CreateSignalGenerator();
            Assert.Equal("DS1006", single.DeviceConnectionID);
            Assert.False(single.IsMPMember);
            Assert.False(single.IsSCALEXIO);

            SignalGenerator mp = (SignalGenerator)TestPort.Open("DS1006", "mp.txt").CreateSignalGenerator();
            Assert.True(mp.IsMPMember);
            Assert.Equal(new Dictionary<string, string> { { "master", "DS1006" }, { "slave", "DS1006_2" } }, mp.MemberApp2PlatformID);
            Assert.Equal(new[] { "DS1006", "DS1006_2" }, mp.MPDeviceIDs);

            // TestPort.Open gives a SCALEXIO port the platform's unique ID as its device ID. The
            // expected member IDs join that ID and each member name with '/'.
            SignalGenerator scalexio = (SignalGenerator)TestPort.Open("SCALEXIO", "mp.txt").CreateSignalGenerator();
            Assert.True(scalexio.IsSCALEXIO);
            Assert.Equal("0042-1701", scalexio.DeviceConnectionID);
            Assert.Equal(new[] { "0042-1701/master", "0042-1701/slave" }, scalexio.MPDeviceIDs);
        }
    }
}
