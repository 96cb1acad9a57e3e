/*
 * Declares a category tag that can be repeated on classes, methods, properties and events. It also
 * declares plain data holders for menu entries and for media player status, busy and rating state.
 * Each holder has settable properties, a parameterless constructor and no logic.
 */
using System;

namespace Crestron.CRPC.Common
{
    /// <summary>
    /// AllowMultiple lets one member carry several categories, with one attribute instance for each
    /// name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class
    | AttributeTargets.Method
    | AttributeTargets.Property
    | AttributeTargets.Event, AllowMultiple = true)]
    public class CrpcCategoryAttribute : Attribute
    {
        public CrpcCategoryAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; set; }

    }

    public class MenuItem
    {
        public string L1 { get; set; }
        public string L2 { get; set; }
        public string URL { get; set; }

        public MenuItem() { }
    }

    /// <summary>
    /// The property names match the seven keys that MediaPlayerStatusMsgEventArgs writes, from text
    /// through localExit.
    /// </summary>
    public class MediaPlayerStatusMsg
    {
        public string text { get; set; }
        public int timeoutSec { get; set; }
        public string userInputRequired { get; set; }
        public string initialUserInput { get; set; }
        public bool show { get; set; }
        public string[] textForItems { get; set; }
        public bool localExit { get; set; }

        public MediaPlayerStatusMsg() { }

    }

    public class MediaPlayerBusy
    {
        public bool on { get; set; }
        public int timeoutSec { get; set; }

        public MediaPlayerBusy() { }

    }

    public class MediaPlayerRating
    {
        public int current { get; set; }
        public int max { get; set; }
        public int system { get; set; }

        public MediaPlayerRating() { }

    }
}
