using System.Collections.Generic;

namespace Crestron.CRPC.Common
{
    /// <summary>
    /// Plain connection info whose parameters dictionary is ready to be written.
    /// </summary>
    public class ConnectionInfo : IConnectionInfo
    {
        private readonly Dictionary<string, string> _connectionParameters = new Dictionary<string, string>();

        public string Type { get; set; }

        public Dictionary<string, string> ConnectionParameters
        {
            get { return _connectionParameters; }
        }
    }
}
