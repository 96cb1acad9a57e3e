/*
 * Marks an event for the RPC layer with a name and the transport layer that serves it. The
 * constructor also takes two more strings, which it keeps in private fields.
 */
using System;
using System.Reflection;

namespace Crestron.CRPC.Common
{
    [AttributeUsage(AttributeTargets.Event)]
    public class CrpcEventAttribute : Attribute
    {
        public string Name
        {

            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        private string _name = string.Empty;
        private string _ev = string.Empty;
        private string _handler = string.Empty;

        /// <summary>
        /// The constructor does not set this public field, so it stays null until other code
        /// assigns it.
        /// </summary>
        public EventInfo eI;

        public IServerTransportLayer TransportLayer;

        public CrpcEventAttribute(string name, string ev, string handler, IServerTransportLayer transportlayer)
        {
            _name = name;
            _ev = ev;
            _handler = handler;
            TransportLayer = transportlayer;
        }

        

        
    }
}
