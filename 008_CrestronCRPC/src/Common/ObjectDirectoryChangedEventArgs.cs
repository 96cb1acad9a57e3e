/*
 * Carries directory change data as a copy of the caller's dictionary, made by the base
 * constructor.
 */
using System.Collections.Generic;

namespace Crestron.CRPC.Common
{
    public class ObjectDirectoryChangedEventArgs : CrpcEventArgs
    {
        public ObjectDirectoryChangedEventArgs(Dictionary<string, object> dict)
            : base(dict)
        { }		
    }
}
