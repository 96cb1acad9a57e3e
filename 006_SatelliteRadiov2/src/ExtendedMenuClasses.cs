/*
 * Exposes a SiriusXM browse menu to a CRPC client and bridges it to SIMPL+ code. SIMPL+ fills a
 * fixed pool of list slots through SetMenuListItem and sets properties such as Title or Level,
 * each of which records its new value in a pending change dictionary that TriggerStateChangedEvent
 * sends and then empties. Client calls like Select, Back or Reset are forwarded to SIMPL+
 * delegates. GetData returns slices of the filled slots, asks SIMPL+ for more items when needed,
 * and raises busy events around multi-item requests. MyLogger prints CRPC log lines to the
 * Crestron console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.CRPC;
using Crestron.CRPC.Common;
using Crestron.SimplSharp;

namespace Satellite_Radio_v2
{
    /// <summary>
    /// Each instance gets a unique Name from a counter shared by all instances, and only the first
    /// _currentListCount of its 255 preallocated slots count as filled.
    /// </summary>
    [CrpcObject("{695A53D8-4DAF-4c0b-8913-700A5972B44E}")]
    public class SiriusXMMenu : IMenu
    {

    #region Delegates

    /// <summary>
    /// Callbacks set by SIMPL+; the CRPC methods below invoke them directly to hand user actions
    /// over to SIMPL+ logic.
    /// </summary>
    public DelegateFnInt MenuLineSelectedSplus { get; set; }
    public DelegateFnInt ItemHeldSplus { get; set; }
        public DelegateFn2Int GetDataSplus { get; set; }
        public DelegateFnNoParams BackSelectedSplus { get; set; }
    public DelegateFnNoParams ResetSplus { get; set; }
    public DelegateFnNoParams LoadMoreMenuItemsSplus { get; set; }
    
    #endregion

    public readonly string Name;
    /// <summary>
    /// Holds property changes made since the last StateChanged event, keyed by CRPC member name,
    /// and is guarded by _menuDictionarySync.
    /// </summary>
    private Dictionary<string, object> menuDictionary = new Dictionary<string, object>();
    /// <summary>
    /// Static so that name generation is serialized across all instances.
    /// </summary>
    private static readonly XLockObject _sync = new XLockObject();
    private readonly XLockObject _menuDictionarySync = new XLockObject();
    private readonly XLockObject _listSync = new XLockObject();
    private List<MenuItem> _currentList = new List<MenuItem>();

    public SiriusXMMenu()
    {
        // Preallocates 255 slots so SetMenuListItem can write by index without growing the list;
        // valid indexes are 0 to 254.
        for (var i = 0; i < 255; i++)
        {
            _currentList.Add(new MenuItem());
        }
        ListSpecificFunctions = new string[] {};
        using (new XLock(_sync))
        {
            // The counter starts at 0, so the first instance is named SiriusXMMenu-00 and the
            // second SiriusXMMenu-01.
            Name = string.Format("SiriusXMMenu-{0:00}", _nameGenerator++);
        }
        Busy = new MenuBusy();
        Busy.on = false;
        Busy.timeoutSec = 0;
    }

    /// <summary>
    /// Number of leading slots holding valid items; it is raised only by SetMenuListItem with
    /// newItem 1 and reset by ClearList.
    /// </summary>
    private int _currentListCount { get; set; }

    public void ClearList()
    {
        // Old slot contents stay in place and are overwritten as SIMPL+ refills the list.
        _currentListCount = 0;
    }

    public void SetMenuListItem(int index, string L1, string L2, string URL, ushort newItem)
    {
        using (new XLock(_listSync))
        {   
            _currentList[index].L1 = L1;
            _currentList[index].L2 = L2;
            _currentList[index].URL = URL;
            // Only a 1 marks a newly added item; any other value rewrites the slot without growing
            // the count.
            if (newItem == 1)
                _currentListCount++;
        }
    }

    /// <summary>
    /// Takes a 0-based index, unlike GetData whose item is 1-based; with 5 items loaded, index 4
    /// returns the fifth L1, while index 5 logs a notice and returns an empty string.
    /// </summary>
    public string GetMenuListItem(int index)
    {
        using (new XLock(_listSync))
        {
                if (index < _currentListCount)
                    return _currentList[index].L1;
                else
                    {
                        ErrorLog.Notice("Satellite Radio - GetMenuListItem received out of bounds request. Index Requested {0}. List Size {1}", index.ToString(), _currentListCount);
                        return string.Empty;
                    }
        }
           
    }
    
    public void TriggerStateChangedEvent()
    {
        using (new XLock(_menuDictionarySync)) {
            // Changes are sent and cleared only when a handler is attached; otherwise they keep
            // accumulating until one is.
            if (StateChanged != null)
            {
                StateChanged(this, new MenuStateChangedEventArgs(menuDictionary));
                menuDictionary.Clear();
            }
        }
    }

    public void TriggerBusyEvent(int state, int timeoutval)
    {
        // Busy is updated only when a BusyChanged handler exists, so calls made before a client
        // subscribes leave it unchanged.
        if (BusyChanged != null)
        {
            // Any state other than 1 means not busy.
            bool newBusyVal = (state == 1);
            var e = new MenuBusyEventArgs(newBusyVal, timeoutval);
            Busy.on = newBusyVal;
            Busy.timeoutSec = timeoutval;
            BusyChanged(this, e);
        }
    }

    public void TriggerUpdateEvent(int item, int count)
    {
        if (ListChanged != null)
        {
            ListChanged(this, new MenuUpdateEventArgs(item, count));
        }
    }

    public void TriggerClearEvent()
    {
        if (ClearChanged != null)
        {
            ClearChanged(this, new MenuClearEventArgs());
        }
    }


    #region Properties

    
    [CrpcMember("Version")]
    public int Version { get; set; }


    [CrpcMember("Language")]
    public string Language { get; set; }


    [CrpcMember("Instance")]
    public int Instance { get; set; }


    private string _title;
    [CrpcMember("Title")]
    public string Title
    {
        get { return _title; }
        set
        {
            _title = value;
            using (new XLock(_menuDictionarySync))
            {
                // Replacing the entry keeps only the latest value, so setting Title twice before
                // an event sends just the second value.
                if (menuDictionary.Keys.Contains("Title"))
                {
                    menuDictionary.Remove("Title");
                }
                menuDictionary.Add("Title", _title);
            }
        }
    }

    private int _itemCnt;
    [CrpcMember("ItemCnt")]
    public int ItemCnt {
        get { return _itemCnt; }
        set
        {
            _itemCnt = value;
            using (new XLock(_menuDictionarySync))
            {
                if (menuDictionary.Keys.Contains("ItemCnt"))
                {
                    menuDictionary.Remove("ItemCnt");
                }
                menuDictionary.Add("ItemCnt", _itemCnt);
            }

        }
    }


    [CrpcMember("FindDesired")]
    public string FindDesired { get; set; }


    [CrpcMember("FindSupported")]
    public string[] FindSupported { get; set; }
    

    [CrpcMember("FindAvailable")]
    public bool FindAvailable { get; set; }


    private int _level;
    [CrpcMember("Level")]
    public int Level
    {
        get { return _level; }
        set
        {
            _level = value;
            using (new XLock(_menuDictionarySync))
            {
                if (menuDictionary.Keys.Contains("Level"))
                {
                    menuDictionary.Remove("Level");
                }
                menuDictionary.Add("Level", _level);
            }

        }
    }


    [CrpcMember("Sorted")]
    public string Sorted { get; set; }


    private int _maxReqItems;
    [CrpcMember("MaxReqItems")]
    public int MaxReqItems
    {
        get { return _maxReqItems; }
        set
        {
            _maxReqItems = value;
            using (new XLock(_menuDictionarySync))
            {
                if (menuDictionary.Keys.Contains("MaxReqItems"))
                {
                    menuDictionary.Remove("MaxReqItems");
                }
                menuDictionary.Add("MaxReqItems", _maxReqItems);
            }

        }
    }


    [CrpcMember("ListSpecificFunctions")]
    public string[] ListSpecificFunctions { get; set; }


    [CrpcMember("Busy")]
    public MenuBusy Busy { get; set; }


    private bool _listItemIcons;
    [CrpcMember("ListItemIcons")]
    public bool ListItemIcons
    {     
        get
        {
            return _listItemIcons;
        }
        set
        {
            _listItemIcons = value;
        }
    }

    [CrpcMember("StatusMsgMenu")]
    public MenuStatusMsg StatusMsgMenu { get; set; }

    [CrpcMember("ActionsAvailable")]
    public string[] ActionsAvailable { get; set; }

    [CrpcMember("ActionsSupported")]
    public string[] ActionsSupported { get; set; }

    private string _subtitle;
    [CrpcMember("Subtitle")]
    public string Subtitle
    {
        get { return _subtitle; }
        set
        {
            _subtitle = value;
        }
    }

    #endregion

    #region Functions

    [CrpcMember("Reset")]
    public bool Reset() 
    {
        // SIMPL+ is told first, then Level returns to 1, which is also queued for the next state
        // change event.
        ResetSplus();
        Level = 1;
        return true;       
    }

    [CrpcMember("Select")]
    public bool Select(int item)
    {
        MenuLineSelectedSplus(item);
        return true;
    }

    [CrpcMember("PressAndHold")]
    public bool PressAndHold(int item)
    {
        ItemHeldSplus(item);
        return true;
    }

    [CrpcMember("Back")]
    public bool Back() 
    {
        BackSelectedSplus();
        return true;
    }
    
    [CrpcMember("GetData")]
    public MenuItem[] GetData(int item, int count) 
    {

        // Multi-item requests show a busy indicator with a 5 second timeout.
        if (count>1)
        {
            TriggerBusyEvent(1, 5);
        }
        // Example: with 10 items loaded and ItemCnt 40, item 11 with count 10 ends at 20, beyond
        // 10, so SIMPL+ is asked to load more.
        if ((item + count - 1 > _currentListCount) && (_currentListCount < ItemCnt))
        {
            LoadMoreMenuItemsSplus();
        }
        using (new XLock(_listSync))
        {
            // Item is 1-based: item 1 with count 10 needs at least 10 loaded items and returns
            // slots 0 to 9; any other case returns null.
            if (count > 0 && item > 0 && item + count - 1 <= _currentListCount)
            {
                if (count > 1)
                {
                    // Queues TriggerBusyEvent(0, 0) to run after the CRPC reply, clearing the busy
                    // state raised above.
                    CrpcService.AddPostProcessing(new Action<int, int> (TriggerBusyEvent),0, 0);
                }

                return _currentList.Skip(item - 1).Take(count).ToArray();
            }
            return null;
        }
    }
    
    /// <summary>
    /// Find, Create, Search, PlayAll, QuickList and StatusMsgResponse do no work and return fixed
    /// results.
    /// </summary>
    [CrpcMember("Find")]
    public Dictionary<string, int> Find(string s)
    {
        return new Dictionary<string, int>();
    }

    [CrpcMember("Create")]
    public bool Create()
    {
        return true;
    }


    [CrpcMember("Search")]
    public bool Search()
    {
        return true;
    }


    [CrpcMember("PlayAll")]
    public bool PlayAll()
    {
        return true;
    }


    [CrpcMember("QuickList")]
    public bool QuickList()
    {
        return false;
    }


    [CrpcMember("StatusMsgResponse")]
    public bool StatusMsgResponse(int id, string userInput, bool localexit)
    {
        return true;
    }

    #endregion

    #region Events

    #region ListChanged

        [CrpcMember("ListChanged")]
        public event CrpcEventHandler<MenuUpdateEventArgs> ListChanged;

    #endregion

    #region ClearButtonPress

        [CrpcMember("ClearChanged")]
    public event CrpcEventHandler<MenuClearEventArgs> ClearChanged;

    #endregion

    #region Busy

        [CrpcMember("BusyChanged")]
    public event CrpcEventHandler<MenuBusyEventArgs> BusyChanged;

    #endregion

    #region StateChanged

        [CrpcMember("StateChanged")]
    public event CrpcEventHandler<MenuStateChangedEventArgs> StateChanged;

    #endregion

    #region StatusMsgMenuChanged

        [CrpcMember("StatusMsgMenuChanged")]
        public event CrpcEventHandler<MenuStatusMsgEventArgs> StatusMsgMenuChanged;

    #endregion

    #endregion

    /// <summary>
    /// Shared by all instances, and read and incremented only under _sync in the constructor.
    /// </summary>
    private static int _nameGenerator;
}

    /// <summary>
    /// Prints each CRPC log message to the Crestron console, prefixed with its level.
    /// </summary>
    public class MyLogger : ILogger
    {
        public void WriteLine(LogLevel level, string message)
        {
            CrestronConsole.PrintLine("Log {0}-- {1}", level.ToString(), message);
        }
    }
}
