/*
 * Carries event data as a string-to-object dictionary that derived argument classes fill by key.
 */
using System;
using System.Collections.Generic;

namespace Crestron.CRPC.Common
{
    public class CrpcEventArgs : EventArgs
    {
        public Dictionary<string, object> EventParameters;

        public CrpcEventArgs()
        {
            EventParameters = new Dictionary<string, object>();
        }

        /// <summary>
        /// Copies the entries into a new dictionary, so later edits to the caller's dictionary
        /// don't show here. A null dict throws ArgumentNullException.
        /// </summary>
        public CrpcEventArgs(Dictionary<string, object> dict)
        {
            EventParameters = new Dictionary<string, object>(dict);
        }
    }
}
