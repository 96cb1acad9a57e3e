/*
 * Attaches repeatable name and value pairs to a property, event or method. Value is typed object,
 * so any constant that is legal as an attribute argument can be stored.
 */
using System;

namespace Crestron.CRPC
{
    [AttributeUsage(AttributeTargets.Property
        | AttributeTargets.Event
        | AttributeTargets.Method, AllowMultiple = true)]
    public class CrpcMemberInfoAttribute : Attribute
    {
        public String Name { get; set; }
        public object Value { get; set; }
        public CrpcMemberInfoAttribute(String name, Object value)
        {
            this.Name = name;
            this.Value = value;
        }
    }
}
