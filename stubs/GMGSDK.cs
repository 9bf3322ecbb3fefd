// Stand-in for the GMGSDK payment SDK, which can't be had here: only the connection check that the
// game reads. No purchase call is used, so none is written.
using System.Net.NetworkInformation;

namespace GMGSDK
{
	public class PaymentSdk
	{
		public bool isHaveInternet
		{
			get
			{
				return NetworkInterface.GetIsNetworkAvailable();
			}
		}
	}
}
