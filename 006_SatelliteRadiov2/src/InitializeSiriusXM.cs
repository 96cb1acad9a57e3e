/*
 * Connects a CRPC service to the host program: InitializeSiriusXMMain registers the player and
 * menu by name, outgoing service text goes out through MessageOut, and packets passed to MessageIn
 * are fed back into the service.
 */
using Crestron.CRPC;
using Crestron.SimplSharp;
using CRPCConnectionHelper;

namespace Satellite_Radio_v2
{
    public class InitializeSiriusXM
    {
        CRPCConnection CRPCService = new CRPCConnection(); 
        
        DelegateFnString _messageOut;
        public DelegateFnString MessageOut { get { return _messageOut; } set { _messageOut = value; } }
      
        public void InitializeSiriusXMMain(ushort port, ushort adapterID, SiriusXM MediaPlayer, SiriusXMMenu MediaMenu)
        {
            simplsharpstringcallback simplsharpCallback = new simplsharpstringcallback(myTransport_Sendback);
            
            CRPCService.Initialize(simplsharpCallback, port, adapterID, false, false);

            // Registration follows Initialize, so the string callback is already wired when the
            // objects are added.
            CRPCService.AddObject<SiriusXM>(MediaPlayer, MediaPlayer.Name, true);
            CRPCService.AddObject<SiriusXMMenu>(MediaMenu, MediaMenu.Name, true);
            // The player records the name the menu was registered under.
            MediaPlayer.SiriusXMMenuName = MediaMenu.Name;
        }
        public void myTransport_Sendback(string stream)
        {
            // With no MessageOut assigned, outgoing data is silently dropped.
            if (this.MessageOut != null)
            {
                this.MessageOut(new SimplSharpString(stream));
            }
        }
        public void MessageIn(string pkt)
        {
            CRPCService.OnJoinData(pkt);
        }
    }
}
