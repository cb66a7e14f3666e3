/*
 * Checks MAPort's static helpers, its licence refusal, and its task and variable access on the
 * simulated platform. The helper tests call static methods on files in the test data. The other
 * tests take a port from TestPort.Open, which skips the constructor, and expect either values from
 * single.txt or an MAPortException with a given Code. The codes asserted here therefore fix which
 * wrapper failure maps to which error number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ASAM.HILAPI.Implementation.Common.ValueContainer;
using ASAM.HILAPI.Interfaces.Common.Enum;
using Xunit;
using MAPortException = ASAM.HILAPI.Implementation.MAPort.Error.MAPortException;

namespace HILAPI.torneTec.MAPort.Tests
{
    public class MAPortTests
    {
        [Fact]
        public void CreateConfigurationDictReadsTheKeysAndRejectsAFileThatBreaksTheSchema()
        {
            Dictionary<string, string> configuration = MAPort.createConfigurationDict(Path.Combine(TestPort.Data, "config.xml"));

            // The dictionary must hold exactly these two entries, with the application path kept
            // as the bare file name single.txt.
            Assert.Equal(new Dictionary<string, string> { { "PlatformIdentifier", "DS1006" }, { "ApplicationPath", "single.txt" } }, configuration);
            MAPortException e = Assert.Throws<MAPortException>(() => MAPort.createConfigurationDict(Path.Combine(TestPort.Data, "bad-config.xml")));
            // A file that breaks the schema must raise code 35 instead of returning a partial
            // dictionary.
            Assert.Equal(35UL, e.Code);
        }

        [Fact]
        public void GetAvailablePlatformsListsTheRegisteredPlatforms()
        {
            // The names come from the platform file that TestPort's module initializer registers,
            // and the assertion also fixes their order.
            Assert.Equal(new[] { "DS1006", "DS1006_2", "SCALEXIO" }, MAPort.getAvailablePlatforms());
        }

        [Fact]
        public void NewMAPortIsRefusedByTheLicenceCheck()
        {
            Dictionary<string, string> configuration = MAPort.createConfigurationDict(Path.Combine(TestPort.Data, "config.xml"));

            // The DSSecureInit stub always reports that no licence server can be reached, so
            // constructing a port must fail. ThrowsAny also accepts a subclass of MAPortException.
            MAPortException e = Assert.ThrowsAny<MAPortException>(() => new MAPort(configuration));
            Assert.Equal(99UL, e.Code);
            Assert.NotEqual(0UL, e.VendorCode);
        }

        [Fact]
        public void TaskNamesAndVariableNamesListTheApplication()
        {
            MAPort port = TestPort.Open("DS1006", "single.txt");

            // Order matters: HostService is expected before Periodic Task 1.
            Assert.Equal(new[] { "HostService", "Periodic Task 1" }, port.TaskNames);
            // The count must match the number of variable lines in single.txt.
            Assert.Equal(11, port.VariableNames.Count);
            Assert.Contains("Model/FloatMatrix", port.VariableNames);
        }

        [Fact]
        public void VariableQueriesAnswerAndAnUnknownVariableThrows()
        {
            MAPort port = TestPort.Open("DS1006", "single.txt");

            Assert.Equal(DataType.UINTVECTOR, port.GetDataType("Model/UIntVector"));
            Assert.False(port.IsReadable("Model/WriteOnly"));
            Assert.False(port.IsWritable("Model/ReadOnly"));
            Assert.True(port.IsWritable("Model/Int"));
            // The same unknown name gives different codes: 39 from GetDataType, but 1024 from
            // IsReadable and IsWritable. A change to one query's error handling must keep these
            // codes apart.
            Assert.Equal(39UL, Assert.Throws<MAPortException>(() => port.GetDataType("Model/Unknown")).Code);
            Assert.Equal(1024UL, Assert.Throws<MAPortException>(() => port.IsReadable("Model/Unknown")).Code);
            Assert.Equal(1024UL, Assert.Throws<MAPortException>(() => port.IsWritable("Model/Unknown")).Code);
        }

        [Fact]
        public void ReadReturnsTheMatchingContainerForEachDataType()
        {
            MAPort port = TestPort.Open("DS1006", "single.txt");

            Assert.Equal(-3L, ((IntValue)port.Read("Model/Int")).Value);
            Assert.Equal(new long[] { 1, 2, 3 }, ((IntVectorValue)port.Read("Model/IntVector")).Value);
            Assert.Equal(new[] { new long[] { 1, 2 }, new long[] { 3, 4 } }, ((IntMatrixValue)port.Read("Model/IntMatrix")).Value);
            Assert.Equal(1.5, ((FloatValue)port.Read("Model/Float")).Value);
            Assert.Equal(new[] { 0.5, -2 }, ((FloatVectorValue)port.Read("Model/FloatVector")).Value);
            Assert.Equal(new[] { new[] { 1.5, 2 }, new[] { 3, 4.25 } }, ((FloatMatrixValue)port.Read("Model/FloatMatrix")).Value);
            Assert.Equal(7UL, ((UintValue)port.Read("Model/UInt")).Value);
            Assert.Equal(new ulong[] { 8, 9 }, ((UintVectorValue)port.Read("Model/UIntVector")).Value);
            Assert.Equal(new[] { new ulong[] { 1 }, new ulong[] { 2 } }, ((UintMatrixValue)port.Read("Model/UIntMatrix")).Value);
            // Reading a write-only variable fails in the wrapper's Read and is expected to surface
            // as code 36.
            Assert.Equal(36UL, Assert.Throws<MAPortException>(() => port.Read("Model/WriteOnly")).Code);
        }

        [Fact]
        public void WriteStoresAValueThatReadsBack()
        {
            MAPort port = TestPort.Open("DS1006", "single.txt");

            // The written matrix has one row of two values and replaces the 2x2 start value
            // entirely.
            port.Write("Model/IntMatrix", new IntMatrixValue(new List<IList<long>> { new List<long> { 5, 6 } }));
            // A boolean container is accepted for unsigned targets, because the wrapper converts
            // true to 1 and false to 0 through Convert.ChangeType. So [[true],[false]] reads back
            // as [[1],[0]].
            port.Write("Model/UInt", new BooleanValue(true));
            port.Write("Model/UIntMatrix", new BooleanMatrixValue(new List<IList<bool>> { new List<bool> { true }, new List<bool> { false } }));

            Assert.Equal(new[] { new long[] { 5, 6 } }, ((IntMatrixValue)port.Read("Model/IntMatrix")).Value);
            Assert.Equal(1UL, ((UintValue)port.Read("Model/UInt")).Value);
            Assert.Equal(new[] { new ulong[] { 1 }, new ulong[] { 0 } }, ((UintMatrixValue)port.Read("Model/UIntMatrix")).Value);
        }

        [Fact]
        public void WriteRefusesAWrongContainerAndAReadOnlyVariable()
        {
            MAPort port = TestPort.Open("DS1006", "single.txt");

            // Three different refusals share code 37: an IntValue for a float, a scalar boolean
            // for a vector (the wrapper cannot enumerate a bool), and any value for a read-only
            // variable.
            Assert.Equal(37UL, Assert.Throws<MAPortException>(() => port.Write("Model/Float", new IntValue(4))).Code);
            Assert.Equal(37UL, Assert.Throws<MAPortException>(() => port.Write("Model/UIntVector", new BooleanValue(true))).Code);
            Assert.Equal(37UL, Assert.Throws<MAPortException>(() => port.Write("Model/ReadOnly", new FloatValue(4))).Code);
            // Failed writes must leave the stored values unchanged, at 1.5 and 2.5.
            Assert.Equal(1.5, ((FloatValue)port.Read("Model/Float")).Value);
            Assert.Equal(2.5, ((FloatValue)port.Read("Model/ReadOnly")).Value);
        }

        [Fact]
        public void CloseEndsThePort()
        {
            MAPort port = TestPort.Open("DS1006", "single.txt");

            port.Close();

            // After Close, the test expects a read to give code 36 and TaskNames to give code 38.
            Assert.Equal(36UL, Assert.Throws<MAPortException>(() => port.Read("Model/Int")).Code);
            Assert.Equal(38UL, Assert.Throws<MAPortException>(() => port.TaskNames).Code);
        }
    }
}
