/*
 * Declares the menu contract, which is marked with CrpcInterface. It includes navigation commands
 * that return bool, paged data retrieval, search, menu state properties and five events. MenuBusy
 * and MenuStatusMsg are the plain holders returned by Busy and StatusMsgMenu. Their property names
 * match the keys of MenuBusyEventArgs and MenuStatusMsgEventArgs.
 */
using System;
using System.Collections.Generic;

namespace Crestron.CRPC.Common
{
    [CrpcInterface]
    public interface IMenu
    {
        #region Menu methods

        bool Reset();

        bool Select(int item);

        bool PressAndHold(int item);

        bool Back();

        /// <summary>
        /// Takes a start item and a count, the same pair that MenuUpdateEventArgs reports for
        /// ListChanged.
        /// </summary>
        MenuItem[] GetData(int item, int count);

        Dictionary<string, int> Find(string query);

        bool Create();

        bool PlayAll();

        bool StatusMsgResponse(int id, string userInput, bool localExit);

        bool QuickList();

        #endregion


        #region Menu properties

        int Version { get; }

        /// <summary>
        /// Language, FindDesired and ActionsSupported are the only settable properties.
        /// </summary>
        string Language { get; set; }

        int Instance { get; }

        string Title { get; }

        string Subtitle { get; }

        int ItemCnt { get; }

        string FindDesired { get; set; }

        string[] FindSupported { get; }

        bool FindAvailable { get; }

        int Level { get; }

        string Sorted { get; }

        int MaxReqItems { get; }

        string[] ListSpecificFunctions { get; }

        string[] ActionsSupported { get; set; }

        string[] ActionsAvailable { get; }

        MenuBusy Busy { get; }

        MenuStatusMsg StatusMsgMenu { get; }

        bool ListItemIcons { get; }

        #endregion

        #region Menu events
        event CrpcEventHandler<MenuUpdateEventArgs> ListChanged;

        event CrpcEventHandler<MenuClearEventArgs> ClearChanged;

        event CrpcEventHandler<MenuBusyEventArgs> BusyChanged;

        event CrpcEventHandler<MenuStateChangedEventArgs> StateChanged;

        event CrpcEventHandler<MenuStatusMsgEventArgs> StatusMsgMenuChanged;

        #endregion


    }

    /// <summary>
    /// Has the same shape as MediaPlayerBusy but is kept as a separate type.
    /// </summary>
    public class MenuBusy
    {
        public bool on { get; set; }
        public int timeoutSec { get; set; }

        public MenuBusy() { }
    }

    public class MenuStatusMsg
    {
        public string text { get; set; }
        public int timeoutSec { get; set; }
        public string userInputRequired { get; set; }
        public string initialUserInput { get; set; }
        public bool show { get; set; }
        public string[] textForItems { get; set; }
        public bool localExit { get; set; }
        public MenuStatusMsg() { }
    }
}
