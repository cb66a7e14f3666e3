/*
 * Port-specific exception that hands its four values unchanged to the ASAM base MAPortException
 * and overrides ToString to print Code, CodeDescription, VendorCode and VendorCodeDescription as
 * tab-aligned labelled lines, each ending in CRLF.
 */
using System;

namespace HILAPI.torneTec.MAPort.Error
{
    
    public class MAPortException : ASAM.HILAPI.Implementation.MAPort.Error.MAPortException
    {
        public MAPortException(ulong code, string codedescription, ulong vendorcode, string vendorcodedescription)
            :base(code, codedescription, vendorcode, vendorcodedescription)
        {
        }

        public override String ToString()
        {
            string str = "Code:\t\t\t\t\t" + this.Code + "\r\n";
            str = str + "CodeDescription:\t\t" + CodeDescription + "\r\n";
            str = str + "VendorCode:\t\t\t\t" + VendorCode + "\r\n";
            str = str + "VendorCodeDescription:\t" + VendorCodeDescription + "\r\n";
            return str;
        }
    }
}
