/*
 * Attaches a named parameter to a property, event or method, along with a dictionary built from
 * parallel arrays of names and values. AllowMultiple lets one member carry several of these.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Crestron.CRPC
{
    [AttributeUsage(AttributeTargets.Property
        | AttributeTargets.Event
        | AttributeTargets.Method, AllowMultiple = true)]
    public class CrpcMemberInfoParamsAttribute : Attribute
    {
        public Dictionary<string, object> ParameterDictionary { get; set; }
        public string ParamName { get; set; }

        public CrpcMemberInfoParamsAttribute(string param, string[] names, object[] values)
        {
            ParameterDictionary = new Dictionary<string, object>();
            ParamName = param;
            _name = names;
            _value = values;

            // Mismatched lengths throw CustomAttributeFormatException, which surfaces when
            // reflection creates the attribute. Null arrays throw NullReferenceException here.
            if (names.Length != values.Length)
            {
                throw new CustomAttributeFormatException("The given names and values are not matching.");
            }

            // Add throws ArgumentException on a repeated name, for example names {"a","a"}. A null
            // name throws ArgumentNullException.
            for (int i = 0, n = names.Length; i < n; ++i)
            {
                ParameterDictionary.Add(names[i], values[i]);
            }
        }

        private string[] _name;
        private object[] _value;
    }
}
