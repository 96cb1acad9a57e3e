/*
 * Tags a property, event or method with an optional RPC name. The parameterless constructor leaves
 * Name null.
 */
using System;

namespace Crestron.CRPC
{
    [AttributeUsage(AttributeTargets.Property
        | AttributeTargets.Event
        | AttributeTargets.Method)]
    public class CrpcMemberAttribute : Attribute
    {
        public String Name { get; set; }
        public CrpcMemberAttribute() { }
        public CrpcMemberAttribute(String name)
        {
            this.Name = name;
        }

    }
}
