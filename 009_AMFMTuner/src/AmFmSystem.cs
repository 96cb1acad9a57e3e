/*
 * Connects a CRPC service to the SIMPL side: Initialize registers the transport and list objects
 * under their names, FromClient feeds incoming client data into the service, and the service's
 * output returns through ToClient to the d_ToClient delegate.
 */
using Crestron.CRPC;
using Crestron.SimplSharp;
using Crestron.SimplSharpPro;
using Crestron.SimplSharp.CrestronSockets;

namespace AMFM_Tuner
{
	public class AmFmSystem
	{
		public DelegateFnString d_ToClient
		{
			get;set;
		}

		private CRPCConnectionHelper.CRPCConnection CRPCService = new CRPCConnectionHelper.CRPCConnection();

		public void Initialize(ushort port, ushort adapterID, AmFmTransport transportObj, AmFmList listObj)
		{
			simplsharpstringcallback callback = new simplsharpstringcallback(ToClient);
			CRPCService.Initialize(callback,port,adapterID, false, false);
			CRPCService.AddObject<AmFmTransport>(transportObj, transportObj.Name, true);
			CRPCService.AddObject<AmFmList>(listObj, listObj.Name, true);
			transportObj.AmFmListName = listObj.Name;

		}

		public void ToClient(string data)
		{
			// When no delegate is assigned, outgoing data is dropped.
			if(d_ToClient != null)
				d_ToClient(new SimplSharpString(data));
		}

		public void FromClient(string data)
		{
			CRPCService.OnJoinData(data);
		}
	}
}
