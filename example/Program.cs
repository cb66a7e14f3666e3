// Example: reads the port configuration, lists the registered platforms, opens the MAPort and reads and
// writes its variables. Run from this folder: DSDTA_PLATFORMS=platforms.txt dotnet run -- config.xml
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ASAM.HILAPI.Implementation.Common.ValueContainer;
using ASAM.HILAPI.Interfaces.MAPort;
using MAPortException = ASAM.HILAPI.Implementation.MAPort.Error.MAPortException;
using Port = HILAPI.torneTec.MAPort.MAPort;

// Runs the port workflow once from top to bottom: it loads the configuration from the first
// argument, or config.xml if none is given, and prints it with the registered platforms. It then
// opens the port, prints the task names and every readable variable, writes 42.5 to Model/Speed,
// reads it back and closes the port. An MAPortException at any step prints its codes and returns
// 1.
try
{
    Dictionary<string, string> configuration = Port.createConfigurationDict(args.Length > 0 ? args[0] : "config.xml");
    foreach (KeyValuePair<string, string> entry in configuration)
    {
        Console.WriteLine("{0}: {1}", entry.Key, entry.Value);
    }
    Console.WriteLine("Registered platforms: " + string.Join(", ", Port.getAvailablePlatforms()));

    IMAPort port = new Port(configuration);
    Console.WriteLine("Tasks: " + string.Join(", ", port.TaskNames));
    foreach (string name in port.VariableNames.Where(port.IsReadable))
    {
        // Read returns values of different concrete types, so dynamic resolves the Value member at
        // runtime rather than casting to one container type.
        Console.WriteLine("{0} ({1}) = {2}", name, port.GetDataType(name), show(((dynamic)port.Read(name)).Value));
    }
    port.Write("Model/Speed", new FloatValue(42.5));
    // The cast assumes Model/Speed reads back as a FloatValue; any other type throws
    // InvalidCastException, which the catch below does not handle.
    Console.WriteLine("Model/Speed after Write: " + show(((FloatValue)port.Read("Model/Speed")).Value));
    port.Close();
    return 0;
}
catch (MAPortException e)
{
    Console.WriteLine("MAPortException {0}: {1}", e.Code, e.CodeDescription);
    Console.WriteLine("  vendor code {0}: {1}", e.VendorCode, e.VendorCodeDescription);
    return 1;
}

static string show(object value)
{
    // Vector values are printed recursively as space-separated items in brackets, so a vector of
    // 1.5 and 2 prints as [1.5 2] and nested lists give nested brackets.
    if (value is IEnumerable items)
    {
        return "[" + string.Join(" ", items.Cast<object>().Select(show)) + "]";
    }
    // Invariant culture keeps the decimal point as a dot whatever the machine's locale is.
    return Convert.ToString(value, CultureInfo.InvariantCulture);
}
