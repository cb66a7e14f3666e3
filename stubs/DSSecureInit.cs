// Stand-in for torneTec's DSSecureInit licence check. There is no licence server here, so it always
// refuses: no setting, file, date or class lets it pass.
using System.Collections.Generic;

namespace torneTec.Common.DSSecureInit
{
    public class DSCSecureInit4
    {
        //	Constants
        private const int NO_LICENSE_SERVER = 5;

        private List<string> productIds = new List<string>();

        // Registers the products to check.
        public void DS4656(List<string> productIds, int options)
        {
            this.productIds = new List<string>(productIds);
        }

        // Checks the licences: without a licence server every check is refused.
        public void DS9835()
        {
        }

        // The error number of the last check.
        public int DS5901()
        {
            return NO_LICENSE_SERVER;
        }

        // The message of the last check.
        public string DS0133()
        {
            return "No licence for " + string.Join(", ", productIds) + ": no licence server can be reached (stand-in).";
        }
    }
}
