/*
 * Defines the dictionary keys for media player event data and the argument classes that fill them.
 * Each derived class first runs the parameterless CrpcEventArgs constructor, which creates an
 * empty EventParameters, and then writes its values under the constant keys. The state-changed
 * class instead copies a dictionary from the caller.
 */
using System.Collections.Generic;

namespace Crestron.CRPC.Common
{
    /// <summary>
    /// Each constant's value equals its name. The menu event arguments use the same strings as
    /// literals, so both sets of events share one set of keys.
    /// </summary>
    public static class MediaPlayerEventConstants
    {
        public const string text = "text";
        public const string timeoutSec = "timeoutSec";
        public const string userInputRequired = "userInputRequired";
        public const string initialUserInput = "initialUserInput";
        public const string show = "show";
        public const string textForItems = "textForItems";
        public const string localExit = "localExit";

        public const string on = "on";

        public const string instance = "instance";

        public const string item = "item";
        public const string count = "count";
    }

    public class MediaPlayerBusyEventArgs : CrpcEventArgs
    {
        public MediaPlayerBusyEventArgs(bool state, int timeout)
        {
            // The indexer adds or overwrites, so setting a key twice does not throw the way Add
            // would.
            this.EventParameters[MediaPlayerEventConstants.on] = state;
            this.EventParameters[MediaPlayerEventConstants.timeoutSec] = timeout;
        }
    }

    public class MediaPlayerStateChangedEventArgs : CrpcEventArgs
    {
        /// <summary>
        /// Leaves EventParameters empty; callers can fill the public field after construction.
        /// </summary>
        public MediaPlayerStateChangedEventArgs()
        {
        }

        /// <summary>
        /// Passes dict to the copying base constructor, so a null dict throws
        /// ArgumentNullException.
        /// </summary>
        public MediaPlayerStateChangedEventArgs(Dictionary<string, object> dict)
            : base(dict)
        {
        }
    }

    public class MediaPlayerStatusMsgEventArgs : CrpcEventArgs
    {
        public MediaPlayerStatusMsgEventArgs(string text, int timeoutSec, string userInputRequired, string initialUserInput,
                        bool show, string[] textForItems, bool localExit)
        {
            // These seven keys match the property names of MediaPlayerStatusMsg. Strings and the
            // array are stored as references, and null values are kept under their key.
            this.EventParameters[MediaPlayerEventConstants.text] = text;
            this.EventParameters[MediaPlayerEventConstants.timeoutSec] = timeoutSec;
            this.EventParameters[MediaPlayerEventConstants.userInputRequired] = userInputRequired;
            this.EventParameters[MediaPlayerEventConstants.initialUserInput] = initialUserInput;
            this.EventParameters[MediaPlayerEventConstants.show] = show;
            this.EventParameters[MediaPlayerEventConstants.textForItems] = textForItems;
            this.EventParameters[MediaPlayerEventConstants.localExit] = localExit;
        }
    }

    public class MediaPlayerStateChangedByBrowseContextEventArgs : CrpcEventArgs
    {
        public MediaPlayerStateChangedByBrowseContextEventArgs(int instance)
        {
            this.EventParameters[MediaPlayerEventConstants.instance] = instance;
        }
    }
}
