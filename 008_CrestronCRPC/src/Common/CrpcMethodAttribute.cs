/*
 * Tags a method with an RPC name. The mI field starts null and is left for other code to fill with
 * the reflected method.
 */
using System;
using System.Reflection;

namespace Crestron.CRPC.Common
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CrpcMethodAttribute : Attribute
    {
        public MethodInfo mI;

        public string Name {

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

        public CrpcMethodAttribute(string name) 
        {
            _name = name;
        }
    }
}
