/*
 * Manages one WCF client connection over HTTPS, trying a primary address first and then a
 * secondary one. Connect must succeed before GetWebServiceStatus, which uses the shared client
 * field. Each connection attempt returns its exception instead of throwing, and only the last
 * failure is kept in LastException.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using BrideVan.SolutionCenter.Client.GuardianWebService;
namespace BrideVan.SolutionCenter.Client.WebServices
{
	public class Guardian
	{
		/// <summary>
		/// Static and settable, so changing either address affects the next connection attempt of
		/// every instance.
		/// </summary>
		public static string ServicePrimaryAddress { get; set; } = new UriBuilder(@"https", WebConstants.ServicePrimaryAddress, WebConstants.GuardianServicePortNumber, WebConstants.GuardianServiceEndpointAddress).ToString();
		public static string ServiceSecondaryAddress { get; set; } = new UriBuilder(@"https", WebConstants.ServiceSecondaryAddress, WebConstants.GuardianServicePortNumber, WebConstants.GuardianServiceEndpointAddress).ToString();
		GuardianClient client;
		Exception lastException;
		public Exception LastException
		{
			get
			{
				return lastException;
			}
		}
		public bool Connect()
		{
			return ConnectToService();
		}
		public bool Disconnect()
		{
			return DisconnectFromService();
		}
		public void GetWebServiceStatus(string ServiceName)
		{
			var SI = new ServiceInfoRequest();
			SI.SecurityToken = WebConstants.AuthorizationKey;
			SI.WebServiceName = ServiceName;
			// Requires a prior successful Connect; without a client this throws
			// NullReferenceException.
			client.GetServiceInfo(SI);
		}
		private bool ConnectToService()
		{
			// An already open client is reused; one in any other state is replaced.
			if (client != null && client.State == CommunicationState.Opened)
			{
				return true;
			}
			// Transport security means HTTPS, and the reader quota sets the longest string content
			// accepted in replies.
			var HttpBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
			var Quotas = new XmlDictionaryReaderQuotas();
			Quotas.MaxStringContentLength = WebConstants.WebClientMaxStringLengthQuota;
			HttpBinding.ReaderQuotas = Quotas;
			var Addr1 = new EndpointAddress(ServicePrimaryAddress);
			var E1 = OpenWebServiceConnection(HttpBinding, Addr1);
			if (E1 == null)
			{
				// The timeout is set only after the ping succeeds, so the ping itself runs with
				// the default operation timeout.
				client.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(WebConstants.ClientServiceTimeout);
				return true;
			}
			var Addr2 = new EndpointAddress(ServiceSecondaryAddress);
			var E2 = OpenWebServiceConnection(HttpBinding, Addr2);
			if (E2 == null)
			{
				client.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(WebConstants.ClientServiceTimeout);
				return true;
			}
			// The primary address's error is dropped; only the secondary one is kept.
			lastException = E2;
			return false;
		}
		private Exception OpenWebServiceConnection(Binding ConnectionBinding, EndpointAddress ServiceAddress)
		{
			try
			{
				client = new GuardianClient(ConnectionBinding, ServiceAddress);
				client.Open();
				// The attempt counts as a success only once the ping call returns.
				client.PingService();
				return null;
			}
			catch (Exception E)
			{
				// A client still in the Created state is left alone; any other is aborted, so a
				// half-open channel is not kept open.
				if (client.State != CommunicationState.Created)
				{
					client.Abort();
				}
				return E;
			}
		}
		private bool DisconnectFromService()
		{
			// Only an open client is closed; otherwise nothing happens, and true is returned
			// either way.
			if (client != null && client.State == CommunicationState.Opened)
			{
				client.Close();
			}
			return true;
		}
	}
}
