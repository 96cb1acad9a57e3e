/*
 * Marks an interface for the RPC layer. Id here is plain text, unlike CrpcObjectAttribute, which
 * parses a Guid.
 */
using System;

namespace Crestron.CRPC
{
    [AttributeUsage(AttributeTargets.Interface)]
    public class CrpcInterfaceAttribute : Attribute
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public string Id { get; set; }
    }

}
