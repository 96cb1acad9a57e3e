/*
 * Publishes an AM/FM tuner station list as a menu object through CRPC, with the tuner logic itself
 * supplied by the host through the d_Select, d_PressAndHold, d_GetData and d_KeypadInput
 * delegates. Initialize has to run first, since it sizes the string buffers and creates the Busy
 * object that TriggerBusyEvent writes into. When a client asks for rows, GetData calls the host's
 * d_GetData callback, which is expected to fill the row buffer through SetData before it returns;
 * the rows are then wrapped as MenuItem objects. Each menu property setter records its new value
 * in menuDictionary, and TriggerStateChangedEvent sends that batch of changes to subscribers and
 * then empties it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Crestron.CRPC.Common;
using Crestron.CRPC;
using Crestron.SimplSharp;

namespace AMFM_Tuner
{
    //AmfmList class
    //
    //Methods need to have attribute added above them CrpcMemberAttribute("name") to register them in CRPC
    //Class members need to have attributes added above them CrpcMemberAttribute("name") to register them in CRPC if they are to be accessed through CRPC

    [CrpcObjectAttribute("B1B5776F-6B71-482a-827A-B5089890D405")]
    public class AmFmList: IMenu
    {
        /// <summary>
        /// Static lock shared by every instance so that concurrent constructors read and increment
        /// the static _nameGenerator counter one at a time and never get the same number.
        /// </summary>
        private static readonly XLockObject _sync = new XLockObject();

        /// <summary>
        /// Assigned once in the constructor and never changed, giving each instance its own label.
        /// </summary>
        public readonly string Name;

        public AmFmList()
        {
            using (new XLock(_sync))
            {
                // The format pads to at least two digits, so the first instances are named
                // AmFmList-00, AmFmList-01 and so on; from the 101st instance the number simply
                // widens to three digits.
                this.Name = string.Format("AmFmList-{0:00}", _nameGenerator++);
            }
        }

        /// <summary>
        /// Row text buffer written by SetData and read by GetData; it is sized by the gdSize
        /// argument to Initialize.
        /// </summary>
        private string[] _getData;

        private int _version;

        private int _instance;
        private string _language;
        private string _title;
        private int _itemCnt;
        private string _findDesired;
        private string[] _findSupported;

        private int _level;
        private string _sorted;
        private int _maxReqItems;
        private string[] _listSpecificFunctions;
        private bool _listItemIcons;
        private string[] _actionsSupported;
        private string[] _actionsAvailable;
        private string _subtitle;

        /// <summary>
        /// Backing delegates for the CRPC events; each one is null until a subscriber is added, and
        /// the Trigger methods return early in that case.
        /// </summary>
        private CrpcEventHandler<MenuUpdateEventArgs> _listChanged;
        private CrpcEventHandler<MenuClearEventArgs> _clearChanged;
        private CrpcEventHandler<MenuBusyEventArgs> _busyChanged;
        private CrpcEventHandler<MenuStateChangedEventArgs> _stateChanged;
        private CrpcEventHandler<MenuStatusMsgEventArgs> _statusMsgMenuChanged;
        /// <summary>
        /// Holds only the menu properties set since the last TriggerStateChangedEvent, keyed by
        /// their CRPC member names, so each state event carries just the changed values.
        /// </summary>
        private Dictionary<string, object> menuDictionary = new Dictionary<string, object>();

        private DelegateFnInt _select;
        public DelegateFnInt d_Select { get { return _select; } set { _select = value; } }

        private DelegateFnInt _pressAndHold;
        public DelegateFnInt d_PressAndHold { get { return _pressAndHold; } set { _pressAndHold = value; } }

        private DelegateFn2Ints _getDataHandler;
        public DelegateFn2Ints d_GetData { get { return _getDataHandler; } set { _getDataHandler = value; } }

        private DelegateFnString _keypadInput;
        public DelegateFnString d_KeypadInput { get { return _keypadInput; } set { _keypadInput = value; } }

        /// <summary>
        /// Must be called before GetData, SetData or TriggerBusyEvent, because those use the arrays
        /// and the Busy object created here.
        /// </summary>
        public void Initialize(int fsSize, int lsSize, int gdSize)
        {
            //initialize arrays that are used for storing chosen menu items and general menu items
            _findSupported = new string[fsSize];
            // Every slot is filled with an empty string so that a row read before the host writes
            // to it gives an empty L1 instead of null.
            for (int i = 0; i < _findSupported.Length; i++)
                _findSupported[i] = String.Empty;

            _listSpecificFunctions = new string[lsSize];
            for (int i = 0; i < _listSpecificFunctions.Length; i++)
                _listSpecificFunctions[i] = String.Empty;

            _getData = new string[gdSize];
            for (int i = 0; i < _getData.Length; i++)
                _getData[i] = String.Empty;

            // Busy starts in the off state with a zero timeout, so its value is defined even
            // before the first busy event.
            this.Busy = new MenuBusy();
            this.Busy.on = false;
            this.Busy.timeoutSec = 0;
        }

        public void ClearDictionary()
        {
            //CRPC engine gives exception if the dictionary doesn't get cleared and the trigger stateChanged event 
            //for any member attribute is set that is not also added to the dictionary
            //So need to always clear before the event is set and not use dictionary if the member attr is overwritten by another function
            if (menuDictionary.Count > 0)
                menuDictionary.Clear();
        }

        // Interface methods

        // Methods marked with CrpcMemberAttribute will be exported based on Code generation

        [CrpcMemberAttribute("Reset")]
        public bool Reset()
        {
            // Accepted with no action; the tuner list has no state to reset.
            return true;
        }

        [CrpcMemberAttribute("Select")]
        public bool Select(int item)
        {
            // Forwards the selected item number straight to the host; d_Select has to be assigned
            // before any client can call Select.
            d_Select(item);
            return true;
        }

        [CrpcMemberAttribute("PressAndHold")]
        public bool PressAndHold(int item)
        {
            d_PressAndHold(item);
            return true;
        }

        [CrpcMemberAttribute("Back")]
        public bool Back()
        {
            // Returns true with no action, which suits the list having only one level.
            return true;
        }

        [CrpcMemberAttribute("GetData")]
        public MenuItem[] GetData(int item, int count)
        {
            // Item numbers start at 1, and the requested window must lie inside 1..ItemCnt. With
            // ItemCnt 10, item 8 and count 3 give 11, which is within ItemCnt+1 and passes; count
            // 4 gives 12 and throws.
            if(!(item >= 1 && item <= this.ItemCnt && !(item + count > this.ItemCnt + 1)))
                throw new ArgumentException("GetData Parameters out of range");

            // Runs synchronously, so the host must call SetData for the requested rows before this
            // returns, or stale buffer contents are sent.
            d_GetData(item, count);

            MenuItem[] items;

            items = new MenuItem[count];
            // Rows are read from buffer index 0 up to count-1 whatever the value of item, so the
            // host writes the requested window starting at index 0. Count must also not exceed the
            // gdSize given to Initialize.
            for (int i = 0; i < count; i++)
                items[i] = new MenuItem { L1 = _getData[i], L2 = "", URL = "" };

            return items;
        }

        /// <summary>
        /// Index i is zero-based within the current GetData window and must be below the gdSize
        /// buffer length.
        /// </summary>
        public void SetData(int i, string s)
        {
            _getData[i] = s;
        }

        [CrpcMemberAttribute("Find")]
        public Dictionary<string, int> Find(string query)
        {
            // The query is ignored; every call answers with one "Find" entry set to 0.
            Dictionary<string, int> result = new Dictionary<string, int>();
            result.Add("Find", 0);
            return result;
        }

        [CrpcMemberAttribute("Create")]
        public bool Create()
        {
            // Returns true with no action, like PlayAll below.
            return true;
        }

        [CrpcMemberAttribute("PlayAll")]
        public bool PlayAll()
        {
            return true;
        }

        [CrpcMemberAttribute("KeypadInput")]
        public bool KeypadInput(string input)
        {
            // Passes the entered text to the host through d_KeypadInput, which must be assigned
            // first.
            d_KeypadInput(input);
            return true;
        }

        [CrpcMemberAttribute("QuickList")]
        public bool QuickList()
        {
            // Always throws, so a CRPC caller of QuickList gets an error instead of a result.
            throw new ArgumentException("QuickList not supported by AMFM tuner");
        }

        [CrpcMemberAttribute("StatusMsgResponse")]
        public bool StatusMsgResponse(int id, string userInput, bool localexit)
        {
            //nothing needed to do here but this function needs to exist for drawing menu without exceptions
            return true;
        }

        [CrpcMemberAttribute("Version")]
        public int Version
        {
            get { return _version; }

            set
            {
                // Each of the following setters follows the same pattern: store the backing field,
                // then replace any earlier dictionary entry for the same key, so that several sets
                // between state events leave only the latest value queued.
                _version = value;

                if (menuDictionary.Keys.Contains("Version"))
                    menuDictionary.Remove("Version");

                //Dictionary does not allow using same key more than once/clear after every time the menu event statechanged is triggered
                menuDictionary.Add("Version", value);
            }
        }
        [CrpcMemberAttribute("Instance")]
        public int Instance
        {
            get { return _instance; }
            set
            {
                _instance = value;
                if (menuDictionary.Keys.Contains("Instance"))
                    menuDictionary.Remove("Instance");
                menuDictionary.Add("Instance", value);
            }
        }
        [CrpcMemberAttribute("Language")]
        public string Language
        {
            get { return _language; }
            set
            {
                _language = value;
                if (menuDictionary.Keys.Contains("Language"))
                    menuDictionary.Remove("Language");
                menuDictionary.Add("Language", value);
            }
        }
        [CrpcMemberAttribute("Title")]
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                if (menuDictionary.Keys.Contains("Title"))
                    menuDictionary.Remove("Title");
                menuDictionary.Add("Title", value);
            }
        }
        [CrpcMemberAttribute("ItemCnt")]
        public int ItemCnt
        {
            get { return _itemCnt; }
            set
            {
                // GetData checks its range against this value, so it must be set to the real
                // number of stations before clients request rows.
                _itemCnt = value;
                if (menuDictionary.Keys.Contains("ItemCnt"))
                    menuDictionary.Remove("ItemCnt");
                menuDictionary.Add("ItemCnt", value);
            }
        }
        [CrpcMemberAttribute("FindDesired")]
        public string FindDesired
        {
            get { return _findDesired; }
            set
            {
                _findDesired = value;
                if (menuDictionary.Keys.Contains("FindDesired"))
                    menuDictionary.Remove("FindDesired");
                menuDictionary.Add("FindDesired", value);
            }
        }
        [CrpcMemberAttribute("FindSupported")]
        public string[] FindSupported
        {
            get { return _findSupported; }
            set
            {
                // Assigning a new array here replaces the one Initialize sized with fsSize, along
                // with its empty-string defaults.
                _findSupported = value;
                if (menuDictionary.Keys.Contains("FindSupported"))
                    menuDictionary.Remove("FindSupported");
                menuDictionary.Add("FindSupported", value);
            }
        }
        [CrpcMemberAttribute("FindAvailable")]
        public bool FindAvailable
        {
            // Fixed at false with no setter, so this value never enters menuDictionary or the
            // state event.
            get { return false; }
        }
        [CrpcMemberAttribute("Level")]
        public int Level
        {
            get { return _level; }
            set
            {
                _level = value;
                if (menuDictionary.Keys.Contains("Level"))
                    menuDictionary.Remove("Level");
                menuDictionary.Add("Level", value);
            }
        }
        [CrpcMemberAttribute("Sorted")]
        public string Sorted
        {
            get { return _sorted; }
            set
            {
                _sorted = value;
                if (menuDictionary.Keys.Contains("Sorted"))
                    menuDictionary.Remove("Sorted");
                menuDictionary.Add("Sorted", value);
            }
        }
        [CrpcMemberAttribute("MaxReqItems")]
        public int MaxReqItems
        {
            get { return _maxReqItems; }
            set
            {
                _maxReqItems = value;
                if (menuDictionary.Keys.Contains("MaxReqItems"))
                    menuDictionary.Remove("MaxReqItems");
                menuDictionary.Add("MaxReqItems", value);
            }
        }
        [CrpcMemberAttribute("ListSpecificFunctions")]
        public string[] ListSpecificFunctions
        {
            get { return _listSpecificFunctions; }
            set
            {
                // Replaces the array created in Initialize from lsSize.
                _listSpecificFunctions = value;
                if (menuDictionary.Keys.Contains("ListSpecificFunctions"))
                    menuDictionary.Remove("ListSpecificFunctions");
                menuDictionary.Add("ListSpecificFunctions", value);
            }
        }

        private MenuBusy _busy;
        [CrpcMemberAttribute("Busy")]
        public MenuBusy Busy { get { return _busy; } set { _busy = value; } }

        [CrpcMemberAttribute("ListItemIcons")]
        public bool ListItemIcons
        {
            get { return _listItemIcons; }
            set
            {
                _listItemIcons = value;
                if (menuDictionary.Keys.Contains("ListItemIcons"))
                    menuDictionary.Remove("ListItemIcons");
                menuDictionary.Add("ListItemIcons", value);
            }
        }

        private MenuStatusMsg _statusMsgMenu;
        [CrpcMemberAttribute("StatusMsgMenu")]
        public MenuStatusMsg StatusMsgMenu { get { return _statusMsgMenu; } set { _statusMsgMenu = value; } }

        [CrpcMemberAttribute("ActionsSupported")]
        public string[] ActionsSupported
        {
            get { return _actionsSupported; }
            set
            {
                _actionsSupported = value;
                if (menuDictionary.Keys.Contains("ActionsSupported"))
                    menuDictionary.Remove("ActionsSupported");
                menuDictionary.Add("ActionsSupported", value);
            }
        }

        [CrpcMemberAttribute("ActionsAvailable")]
        public string[] ActionsAvailable
        {
            get { return _actionsAvailable; }
            set
            {
                _actionsAvailable = value;
                if (menuDictionary.Keys.Contains("ActionsAvailable"))
                    menuDictionary.Remove("ActionsAvailable");
                menuDictionary.Add("ActionsAvailable", value);
            }
        }
        [CrpcMemberAttribute("Subtitle")]
        public string Subtitle
        {
            get { return _subtitle; }
            set
            {
                _subtitle = value;
                if (menuDictionary.Keys.Contains("Subtitle"))
                    menuDictionary.Remove("Subtitle");
                menuDictionary.Add("Subtitle", value);
            }
        }

        [CrpcMemberAttribute("ListChanged")]
        public event CrpcEventHandler<MenuUpdateEventArgs> ListChanged
        {
            // Synchronized accessors lock on the instance, so subscribers added or removed from
            // different threads do not overwrite each other's changes to the delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _listChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _listChanged -= value; }
        }

        /// <summary>
        /// Static counter shared across instances, advanced under _sync in the constructor.
        /// </summary>
        private static int _nameGenerator;

        public void TriggerUpdateEvent(int item, int count)
        {
            // Nothing is built or sent when no client has subscribed.
            if (_listChanged == null)
                return;

            var eventArgs = new MenuUpdateEventArgs(item, count);

            // Handler exceptions are logged and swallowed, so the host's call returns normally
            // even if a CRPC subscriber fails.
            try
            {
                _listChanged(this, eventArgs);
            }
            catch (Exception)
            {
                ErrorLog.Error("Failed AMFM Update event");
            }
        }

        [CrpcMemberAttribute("ClearChanged")]
        public event CrpcEventHandler<MenuClearEventArgs> ClearChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _clearChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _clearChanged -= value; }
        }

        public void TriggerClearEvent()
        {
            // Same pattern as the update event: skip when there are no subscribers, otherwise log
            // any handler exception without rethrowing it.
            if (_clearChanged == null)
                return;

            var eventArgs = new MenuClearEventArgs();

            try
            {
                _clearChanged(this, eventArgs);
            }
            catch (Exception)
            {
                ErrorLog.Error("Failed AMFM Clear event");
            }
            
        }

        [CrpcMemberAttribute("BusyChanged")]
        public event CrpcEventHandler<MenuBusyEventArgs> BusyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _busyChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _busyChanged -= value; }
        }
        
        public void TriggerBusyEvent(bool on, int timeoutSec)
        {
            // The early return comes before the Busy fields are written, so with no subscriber the
            // stored Busy state is left unchanged.
            if (_busyChanged == null)
                return;

            var eventArgs = new MenuBusyEventArgs(on, timeoutSec);

            // Keeps the Busy property in step with the event, so a client that reads Busy later
            // sees the same on and timeout values.
            Busy.on = on;
            Busy.timeoutSec = timeoutSec;
            try
            {
                _busyChanged(this, eventArgs);
            }
            catch (Exception e)
            {
                ErrorLog.Error(String.Format("Failed AMFM List Busy event {0}",e));
            }
        }

        /// <summary>
        /// Integer form for hosts that pass flags as numbers: any nonzero ion means busy on. Unlike
        /// TriggerBusyEvent, it does not update the Busy property.
        /// </summary>
        public void _TriggerBusyEvent(int ion, int timeoutSec)
        {
            bool on = ion != 0;

            if (_busyChanged == null)
                return;
            
            var eventArgs = new MenuBusyEventArgs(on, timeoutSec);

            try
            {
                _busyChanged(this, eventArgs);
            }
            catch (Exception e)
            {
                ErrorLog.Error(String.Format("_Failed AMFM List Busy event {0}", e));
            }
        }

        [CrpcMemberAttribute("StateChanged")]
        public event CrpcEventHandler<MenuStateChangedEventArgs> StateChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _stateChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _stateChanged -= value; }
        }

        /// <summary>
        /// Call this after setting one or more menu properties; it sends everything queued in
        /// menuDictionary since the last call.
        /// </summary>
        public void TriggerStateChangedEvent()
        {
            // Returning here when there are no subscribers skips the Clear at the end, so queued
            // values build up and are all sent by the next call that has a subscriber.
            if (_stateChanged == null)
                return;

            var eventArgs = new MenuStateChangedEventArgs(menuDictionary);

            try
            {
                _stateChanged(this, eventArgs);
            }
            catch (Exception)
            {
                ErrorLog.Error("Failed AMFM List State Change Event");
            }

            // Runs after the handlers finish, even if they threw, so the next state event starts
            // from an empty set of changes.
            menuDictionary.Clear();
        }

        [CrpcMemberAttribute("StatusMsgMenuChanged")]
        public event CrpcEventHandler<MenuStatusMsgEventArgs> StatusMsgMenuChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _statusMsgMenuChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _statusMsgMenuChanged -= value; }
        }

        public void TriggerStatusMsgEvent(string text, int timeOutSec, string userInputRequired, string initialUserInput, bool show, string[] textForItems, bool localExit)
        {
            // All arguments are passed to subscribers as given; the StatusMsgMenu property is not
            // updated here.
            if (_statusMsgMenuChanged == null)
                return;

            var eventArgs = new MenuStatusMsgEventArgs(text, timeOutSec, userInputRequired, initialUserInput, show, textForItems, localExit);

            try
            {
                _statusMsgMenuChanged(this, eventArgs);
            }
            catch (Exception)
            {
                ErrorLog.Error("Failed AMFM Status Message event");
            }
        }
    }

    //Delegate __ Function definitions to pass different function definitions as arguments to each other

    public delegate void DelegateFnInt(int myInt);
    /// <summary>
    /// The delegate types below let the host hand its own handlers to AmFmList; the ones that carry
    /// strings take SimplSharpString rather than string.
    /// </summary>
    public delegate void DelegateFnNoParams();
    public delegate void DelegateFn2Strings(SimplSharpString myString1, SimplSharpString myString2);
    public delegate void DelegateFn2Ints(int myInt1, int myInt2);
    public delegate void DelegateFnString(SimplSharpString myString);
    public delegate void DelegateFnIntStringInt(int OneInt, SimplSharpString OneString, int TwoInt);
}
