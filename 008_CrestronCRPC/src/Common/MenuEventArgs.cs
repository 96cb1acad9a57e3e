/*
 * Defines the argument classes for menu events, and each writes its values into EventParameters
 * under literal keys. The keys are the same strings as the MediaPlayerEventConstants values. The
 * status message class writes the same seven keys as its media player counterpart.
 */
using System.Collections.Generic;
using Crestron.CRPC.Common;

namespace Crestron.CRPC.Common
{
    public class MenuUpdateEventArgs : CrpcEventArgs
    {
        public MenuUpdateEventArgs(int item, int count)
        {
            // item and count are the same pair of arguments that IMenu.GetData takes.
            this.EventParameters["item"] = item;
            this.EventParameters["count"] = count;
        }
    }

    public class MenuClearEventArgs : CrpcEventArgs
    {
        public MenuClearEventArgs()
        {
        }
    }

    public class MenuBusyEventArgs : CrpcEventArgs
    {
        public MenuBusyEventArgs(bool on, int timeoutSec)
        {
            this.EventParameters["on"] = on;
            this.EventParameters["timeoutSec"] = timeoutSec;
        }
    }

    public class MenuStateChangedEventArgs : CrpcEventArgs
    {
        public MenuStateChangedEventArgs()
        {
        }

        /// <summary>
        /// Copies dict through the base constructor; the parameterless overload leaves
        /// EventParameters empty.
        /// </summary>
        public MenuStateChangedEventArgs(Dictionary<string, object>dict)
            : base(dict)
        {
        }

    }


    public class MenuStatusMsgEventArgs : CrpcEventArgs
    {
        public MenuStatusMsgEventArgs(string text, int timeoutSec, string userInputRequired,
            string initialUserInput, bool show, string[] textForItems, bool localExit)
        {
            this.EventParameters["text"] = text;
            this.EventParameters["timeoutSec"] = timeoutSec;
            this.EventParameters["userInputRequired"] = userInputRequired;
            this.EventParameters["initialUserInput"] = initialUserInput;
            this.EventParameters["show"] = show;
            this.EventParameters["textForItems"] = textForItems;
            this.EventParameters["localExit"] = localExit;

        }
    }
}
