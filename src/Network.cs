using System;
using System.Net.NetworkInformation;

namespace IxnoTro.WindowsPhone
{
    public static class Network
    {
        /// <summary>
        /// This empty handler matches the signature of a network-address-changed event.
        /// </summary>
        public static void NetworkAddressChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Inteneted to be used to warn a user up-front that connection to the internet is not available
        /// </summary>
        /// <returns>A boolean to indicate if the network is available i.e. connected</returns>
        public static bool InternetIsAvailable()
        {
            // This reports whether any network interface is up. It does not prove that the
            // internet can be reached.
            return NetworkInterface.GetIsNetworkAvailable(); 
        }
    }
}
