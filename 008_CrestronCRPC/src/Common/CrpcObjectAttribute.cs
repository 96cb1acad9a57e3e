/*
 * Tags a class as an RPC object whose identity is a GUID parsed from text.
 */
using System;

namespace Crestron.CRPC.Common
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CrpcObjectAttribute : Attribute
    {
        /// <summary>
        /// new Guid throws FormatException for text that isn't a GUID and ArgumentNullException for
        /// null. A bad id therefore fails when reflection creates the attribute.
        /// </summary>
        public CrpcObjectAttribute(string id)
        {
            this.Id = new Guid(id);
        }

        public string Name { get; set; }
        public string Version { get; set; }
        public Guid Id { get; private set; }
    }
}
