/*
 * Performs the check that MAPort's constructor runs before anything else: the constructor creates
 * a DSCSecureInit4 and calls DS4656 with a one-item list holding the CRYPT_STRING resource and 0,
 * and CheckMonitor then calls DS9835 before reading the status from DS5901. Failures become a
 * MAPortException with code NO_VALID_LICENSE: a SystemException from DS4656 gives vendor code 0,
 * and a nonzero status gives that status as vendor code with DS0133's text.
 */
using System.Collections.Generic;
using torneTec.Common.DSSecureInit;
using HILAPI.torneTec.MAPort.Error;
using HILAPI.torneTec.MAPort.Properties;

namespace HILAPI.torneTec.Monitor2
{
    internal class Monitor
    {
        private DSCSecureInit4 monitorChecker = null;

        public Monitor()
        {
            monitorChecker = new DSCSecureInit4();
            List<string> plgIdDict = new List<string>();
            plgIdDict.Add(Resources.CRYPT_STRING);

            try
            {
                monitorChecker.DS4656(plgIdDict, 0);
            }
            catch (System.SystemException e)
            {
                string message = e.Message;

                ulong exceptionCode = (ulong)MAPortErrorCodes.NO_VALID_LICENSE;
                string exceptionMessage = Resources.NO_VALID_LICENSE;
                throw new MAPortException(exceptionCode, exceptionMessage, 0, exceptionMessage);
            }
        }

        public void CheckMonitor()
        {
            ulong exceptionCode = (ulong)MAPortErrorCodes.NO_VALID_LICENSE;
            string exceptionMessage = Resources.NO_VALID_LICENSE;

            if (monitorChecker != null)
            {
                monitorChecker.DS9835();

                uint errno = (uint)monitorChecker.DS5901();
                // Zero is the only passing status.
                if (errno != 0)
                {
                    string thiserrmsg = monitorChecker.DS0133();
                    throw new MAPortException(exceptionCode, exceptionMessage, errno, thiserrmsg);
                }
            }
            else
            {
                throw new MAPortException(exceptionCode, exceptionMessage, 0, exceptionMessage);
            }
        }
    }
}
