/*
 * Exposes a satellite radio player over CRPC as an IMediaPlayer, with the control logic supplied
 * by SIMPL+. Navigation and dialog replies from the UI arrive as CRPC members and are passed to
 * SIMPL+ through the delegate properties, which must be assigned before the matching command
 * arrives. Other commands only return a fixed result. SIMPL+ pushes state back through
 * SetTextLine, AlbumArtUrl and MediaReady, which queue changes in a shared dictionary until
 * TriggerStateChangedEvent sends the batch and empties it. Dialogs follow a cycle:
 * AssignStatusMsgButtons sets the captions, TriggerStatusMsgEvent shows them, and
 * StatusMsgResponse reads the reply according to the save-preset or PIN-entry flag.
 */
using Crestron.AppHelperClassesv2_0;
using Crestron.CRPC.Common;
using Crestron.SimplSharp;
using System;
using Crestron.CRPC;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Satellite_Radio_v2
{
    /// <summary>
    /// A SIMPL+ bridge for one player instance, published to CRPC under a fixed object id. SIMPL+
    /// assigns the callbacks, sets the pending flags and calls the Trigger methods, while the UI
    /// side calls the CRPC members.
    /// </summary>
    [CrpcObject("74D17F3D-826C-4546-8E73-A3B1A66913EF")]
    public class SiriusXM : IMediaPlayer
    {

        /// <summary>
        /// Compacted button captions for the current dialog. The reply id is 1-based into this
        /// collection, so id 2 means StatusMsgButton[1].
        /// </summary>
        public StringCollection StatusMsgButton;

        /// <summary>
        /// Static, so one lock guards the shared counter for all instances.
        /// </summary>
        private static readonly XLockObject _sync = new XLockObject();
        /// <summary>
        /// Guards _mediaPlayerDictionary, which the property setters fill and
        /// TriggerStateChangedEvent sends and empties.
        /// </summary>
        private readonly XLockObject _mediaPlayerDictionarySync = new XLockObject();
        /// <summary>
        /// Counts constructed instances and supplies each one's Name suffix.
        /// </summary>
        private static int _nameGenerator = 0;

        private bool _mediaReady;
        /// <summary>
        /// The event backing delegates below stay null until a handler subscribes, so each Trigger
        /// method checks for null before raising.
        /// </summary>
        private CrpcEventHandler<MediaPlayerStateChangedEventArgs> _stateChangedEvent;
        private CrpcEventHandler<MediaPlayerStatusMsgEventArgs> _statusMsgChangedEvent;
        private CrpcEventHandler<MediaPlayerBusyEventArgs> _busyEvent;
        private CrpcEventHandler<MediaPlayerStateChangedByBrowseContextEventArgs> _stateChangedByBrowseContextEvent;
        /// <summary>
        /// Set once in the constructor: the first instance is "SiriusXM-00", then "SiriusXM-01".
        /// The 00 format only pads, so the hundred-and-first is "SiriusXM-100".
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Each callback is null until SIMPL+ assigns the matching property below.
        /// </summary>
        private DelegateFnNoParams _NextPresetSplus = null;
        private DelegateFnNoParams _PreviousPresetSplus = null;
        private DelegateFnNoParams _TuneUpSplus = null;
        private DelegateFnNoParams _TuneDownSplus = null;
        private DelegateFnNoParams _CategoryUpSplus = null;
        private DelegateFnNoParams _CategoryDownSplus = null;
        private DelegateFnNoParams _PINEntryCanceledSplus = null;
        private DelegateFnString _UserInputSplus = null;
        private DelegateFnInt _SavePresetSplus = null;
        private DelegateFnInt _RecallPresetSplus = null;
        private DelegateFnInt _ClearPresetSplus = null;
        private DelegateFnInt _CheckPinSplus = null;
        private DelegateFn2Strings _DirectTuneSplus = null;

        /// <summary>
        /// Backs TextLines, with room for five lines.
        /// </summary>
        StringCollection _textLine;
        /// <summary>
        /// A value of 1 makes StatusMsgResponse treat the reply as a preset save. Any other value
        /// means no save is in progress.
        /// </summary>
        private int _SavePresetPending = 0;
        /// <summary>
        /// The preset number handed to SavePresetSplus or ClearPresetSplus when the dialog reply
        /// picks Save or Clear.
        /// </summary>
        private int _PresetToSave = 0;
        private int _PinEntryPending = 0;
        string _albumArtUrl;
        /// <summary>
        /// Returned by GetMenu under "instanceName".
        /// </summary>
        public string SiriusXMMenuName = string.Empty;

        /// <summary>
        /// SIMPL+ to C# callback "next preset"
        /// </summary>
        public DelegateFnNoParams NextPresetSplus
        {
            get { return _NextPresetSplus; }
            set { _NextPresetSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback "previous preset"
        /// </summary>
        public DelegateFnNoParams PreviousPresetSplus
        {
            get { return _PreviousPresetSplus; }
            set { _PreviousPresetSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback "Tune Up"
        /// </summary>
        public DelegateFnNoParams TuneUpSplus
        {
            get { return _TuneUpSplus; }
            set { _TuneUpSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback "Tune Down"
        /// </summary>
        public DelegateFnNoParams TuneDownSplus
        {
            get { return _TuneDownSplus; }
            set { _TuneDownSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback when CategoryUp 
        /// </summary>
        public DelegateFnNoParams CategoryUpSplus
        {
            get { return _CategoryUpSplus; }
            set { _CategoryUpSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback when CategoryDown 
        /// </summary>
        public DelegateFnNoParams CategoryDownSplus
        {
            get { return _CategoryDownSplus; }
            set { _CategoryDownSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback when user cancel PIN entry
        /// </summary>
        public DelegateFnNoParams PINEntryCanceledSplus
        {
            get { return _PINEntryCanceledSplus; }
            set { _PINEntryCanceledSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback when user input is enter
        /// </summary>
        public DelegateFnString UserInputSplus
        {
            get { return _UserInputSplus; }
            set { _UserInputSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback when a Preset save over is approved by the UI.
        /// </summary>
        public DelegateFnInt SavePresetSplus
        {
            get { return _SavePresetSplus; }
            set { _SavePresetSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback when recalling a preset.
        /// </summary>
        public DelegateFnInt RecallPresetSplus
        {
            get { return _RecallPresetSplus; }
            set { _RecallPresetSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback when clearing a preset.
        /// </summary>
        public DelegateFnInt ClearPresetSplus
        {
            get { return _ClearPresetSplus; }
            set { _ClearPresetSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback when verifying pin.
        /// </summary>
        public DelegateFnInt CheckPinSplus
        {
            get { return _CheckPinSplus; }
            set { _CheckPinSplus = value; }
        }

        /// <summary>
        /// SIMPL+ to C# callback when user inputs band and freq into keypad dialog..
        /// </summary>
        public DelegateFn2Strings DirectTuneSplus
        {
            get { return _DirectTuneSplus; }
            set { _DirectTuneSplus = value; }
        }

        /// <summary>
        /// Property for querying if SavePreset is taking place.
        /// </summary>
        public int SavePresetPending
        {
            get { return _SavePresetPending; }
            // StatusMsgResponse resets this to 0 on a cancel or an unrecognised button. It leaves
            // it at 1 after Save or Clear, so SIMPL+ has to clear it then.
            set { _SavePresetPending = value; }
        }

        /// <summary>
        /// Property holding the preset to be saved.
        /// </summary>
        public int PresetToSave
        {
            get { return _PresetToSave; }
            set { _PresetToSave = value; }
        }

        /// <summary>
        /// Property for querying if PinEntry is taking place.
        /// </summary>
        public int PinEntryPending
        {
            get { return _PinEntryPending; }
            // Checked only when SavePresetPending is not 1. StatusMsgResponse never resets it.
            set { _PinEntryPending = value; }
        }

        private Dictionary<string, object> _mediaPlayerDictionary = new Dictionary<string, object>();



        public SiriusXM()
        {

            // The lock keeps two instances built at once from reading the same counter value.
            using (new XLock(_sync))
            {
                Name = string.Format("SiriusXM-{0:00}", _nameGenerator++);
            }

            // Capacity five matches the five text lines and five dialog buttons.
            _textLine = new StringCollection(5);
            StatusMsgButton = new StringCollection(5);
            StatusMsg = new MediaPlayerStatusMsg();
            // Starts with five empty slots. TriggerStatusMsgEvent replaces the array with one
            // sized to the current button count.
            StatusMsg.textForItems = new string[5];
            Busy = new MediaPlayerBusy();

        }

        #region Implement IMediaPlayer interface

        /// <summary>
        /// Play and PlayAll take no action and report success.
        /// </summary>
        [CrpcMemberAttribute("Play")]
        public bool Play()
        {
            return true;
        }

        [CrpcMemberAttribute("PlayAll")]
        public bool PlayAll()
        {
            return true;
        }

        [CrpcMemberAttribute("Pause")]
        public bool Pause()
        {
            // The transport actions from Pause to PreviousTrack take no action and report false.
            return false;
        }

        [CrpcMemberAttribute("Stop")]
        public bool Stop()
        {
            return false;
        }

        [CrpcMemberAttribute("Rewind")]
        public bool Rewind()
        {
            return false;
        }

        [CrpcMemberAttribute("Ffwd")]
        public bool Ffwd()
        {
            return false;
        }

        [CrpcMemberAttribute("NextTrack")]
        public bool NextTrack()
        {
            return false;
        }

        [CrpcMemberAttribute("PreviousTrack")]
        public bool PreviousTrack()
        {
            return false;
        }

        [CrpcMemberAttribute("NextPreset")]
        public bool NextPreset()
        {
            // Forwards straight to SIMPL+ and reports true whatever SIMPL+ does. TuneUp, TuneDown
            // and the category moves below work the same way.
            NextPresetSplus();
            return true;
        }

        [CrpcMemberAttribute("PreviousPreset")]
        public bool PreviousPreset()
        {
            PreviousPresetSplus();
            return true;
        }

        [CrpcMemberAttribute("TuneUp")]
        public bool TuneUp()
        {
            TuneUpSplus();
            return true;
        }

        [CrpcMemberAttribute("TuneDown")]
        public bool TuneDown()
        {
            TuneDownSplus();
            return true;
        }

        [CrpcMemberAttribute("ScanUp")]
        public bool ScanUp()
        {
            // Scan, band, shuffle, repeat, rating, bookmark, star and quick-list commands take no
            // action and report true.
            return true;
        }

        [CrpcMemberAttribute("ScanDown")]
        public bool ScanDown()
        {
            return true;
        }

        [CrpcMemberAttribute("NextCategory")]
        public bool NextCategory()
        {
            CategoryUpSplus();
            return true;
        }

        [CrpcMemberAttribute("PreviousCategory")]
        public bool PreviousCategory()
        {
            CategoryDownSplus();
            return true;
        }

        [CrpcMemberAttribute("BandSelect")]
        public bool BandSelect(string band)
        {
            return true;
        }

        [CrpcMemberAttribute("Shuffle")]
        public bool Shuffle()
        {
            return true;
        }

        [CrpcMemberAttribute("Repeat")]
        public bool Repeat()
        {
            return true;
        }

        [CrpcMemberAttribute("ThumbsUp")]
        public bool ThumbsUp()
        {
            return true;
        }

        [CrpcMemberAttribute("ThumbsDown")]
        public bool ThumbsDown()
        {
            return true;
        }

        [CrpcMemberAttribute("BookmarkArtist")]
        public bool BookmarkArtist()
        {
            return true;
        }

        [CrpcMemberAttribute("BookmarkTrack")]
        public bool BookmarkTrack()
        {
            return true;
        }

        [CrpcMemberAttribute("Star")]
        public bool Star(int id)
        {
            return true;
        }

        [CrpcMemberAttribute("QuickList")]
        public bool QuickList()
        {
            return true;
        }

        [CrpcMemberAttribute("UserInput")]
        public bool UserInput(string input)
        {
            // The UI text is wrapped as a SimplSharpString before it crosses to SIMPL+.
            UserInputSplus(new SimplSharpString(input));

            return true;
        }

        [CrpcMemberAttribute("StatusMsgResponse")]
        public bool StatusMsgResponse(int id, string userInput, int state, bool localExit)
        {
            // Receives the pending save's PIN, or the parsed PIN entry.
            int pin;

            if (SavePresetPending == 1)
            {      // If StatusMsg action was for preset in progress, send action to preset save/runtime functionality in SIMPL+.
                // An id of 0 or less is a cancel. A positive id picks a button whose caption is
                // compared case-insensitively. For example, with buttons ["Save","Clear"], id 2
                // calls ClearPresetSplus(PresetToSave).
                if (id > 0)
                {
                    //  Selection made...
                    if (String.Compare(StatusMsgButton[id - 1], "Save", true) == 0)
                    {     // If Save url, update preset to the device
                        SavePresetSplus(PresetToSave);         // Opens up dialog to check for PIN to over write the current preset
                    }
                    else if (String.Compare(StatusMsgButton[id - 1], "Clear", true) == 0)
                    {     // Else, notify that the preset is to be cleared.
                        ClearPresetSplus(PresetToSave);
                    }
                    else
                    {
                        SavePresetPending = 0;
                    }
                }
                else
                {
                    //  Selection cancelled
                    SavePresetPending = 0;
                }

                // Every save-preset reply ends here. show 0 hides the dialog, and the current
                // buttons are sent along with it.
                TriggerStatusMsgEvent("", 0, "", 0);
            }
            else if (PinEntryPending == 1)
            {
                // Only id 1 counts as OK. Any other id, 0 included, goes to the cancel callback.
                if (id == 1)          // OK button
                {
                    // Length is checked before parsing. "" or "123456" sends 0, "1234" sends 1234,
                    // and "70000" passes the length check but fails the range check, so it also
                    // sends 0.
                    if ((userInput.Length > 0) && (userInput.Length <= 5))
                    {
                        // Five digits can reach 99999, so the range is checked again after
                        // conversion; input that is not a number is out of range.
                        if (int.TryParse(userInput, out pin) && pin <= 65535)
                        {       // This is to make sure the user does not overrun the SIMPL+ integer type.
                            CheckPinSplus(pin);
                        }
                        else
                        {
                            // 0 is sent in place of the entry whenever the text cannot be used as
                            // a PIN.
                            CheckPinSplus(0);
                        }
                    }
                    else
                    {
                        CheckPinSplus(0);
                    }
                }
                else
                {    // Cancelled pin entry...
                    PINEntryCanceledSplus();
                }
            }
            return true;
        }

        [CrpcMemberAttribute("DirectTune")]
        public bool DirectTune(string band, string frequency)
        {
            // Band is passed on unchecked. For example, frequency "101" is forwarded and "123456"
            // is dropped.
            int frequencyNumber;

            // The number is used only as a range check. Band and frequency reach SIMPL+ as the
            // original strings. A frequency longer than five characters, not a number, or above
            // 65535, is dropped without a callback, yet true is still returned.
            if (frequency.Length <= 5)
            {
                if (int.TryParse(frequency, out frequencyNumber) && frequencyNumber <= 65535)
                {       // This is to make sure the user does not overrun the SIMPL+ integer type.
                    DirectTuneSplus((SimplSharpString)band, (SimplSharpString)frequency);
                }
            }

            return true;
        }

        [CrpcMemberAttribute("GetMenu")]
        public Dictionary<string, string> GetMenu(string uuid)
        {
            // A new dictionary is built on each call with a single key. The uuid argument is not
            // read.
            Dictionary<string, string> menuDictionary = new Dictionary<string, string>();
            menuDictionary.Add("instanceName", SiriusXMMenuName);
            return menuDictionary;
        }

        [CrpcMemberAttribute("Version")]
        public int Version { get; set; }

        [CrpcMemberAttribute("Instance")]
        public int Instance { get; set; }

        [CrpcMemberAttribute("Language")]
        public string Language { get; set; }

        [CrpcMemberAttribute("ActionsSupported")]
        public string[] ActionsSupported { get; set; }

        [CrpcMemberAttribute("ActionsAvailable")]
        public string[] ActionsAvailable { get; set; }

        [CrpcMemberAttribute("PropertiesSupported")]
        public string[] PropertiesSupported { get; set; }

        [CrpcMemberAttribute("RewindSpeed")]
        public int RewindSpeed { get; set; }

        [CrpcMemberAttribute("FfwdSpeed")]
        public int FfwdSpeed { get; set; }

        [CrpcMemberAttribute("ProviderName")]
        public string ProviderName { get; set; }

        [CrpcMemberAttribute("PlayerState")]
        public string PlayerState { get; set; }

        [CrpcMemberAttribute("PlayerIcon")]
        public int PlayerIcon { get; set; }

        [CrpcMemberAttribute("PlayerName")]
        public string PlayerName { get; set; }

        [CrpcMemberAttribute("StreamState")]
        public string StreamState { get; set; }

        [CrpcMemberAttribute("MediaType")]
        public string MediaType { get; set; }

        /// <summary>
        /// Title through Composer carry no CrpcMember attribute.
        /// </summary>
        public string Title { get; set; }

        public string Artist { get; set; }

        public string Album { get; set; }

        public string Genre { get; set; }

        public string Composer { get; set; }

        [CrpcMemberAttribute("AlbumArtURL")]
        public string AlbumArtUrl
        {
            get
            {
                return _albumArtUrl;
            }
            set
            {
                // The field is stored first, so the getter already returns the new value before
                // the queued change is sent.
                _albumArtUrl = value;
                using (new XLock(_mediaPlayerDictionarySync))
                {
                    // Dictionary.Add throws on a key it already holds, so any earlier queued value
                    // is removed first. Only the latest URL is sent by the next
                    // TriggerStateChangedEvent.
                    if (_mediaPlayerDictionary.Keys.Contains("AlbumArtUrl"))
                        _mediaPlayerDictionary.Remove("AlbumArtUrl");
                    _mediaPlayerDictionary.Add("AlbumArtUrl", value);
                }
            }
        }

        [CrpcMemberAttribute("StationName")]
        public string StationName { get; set; }

        [CrpcMemberAttribute("ElapsedSec")]
        public int ElapsedSec { get; set; }

        [CrpcMemberAttribute("TrackSec")]
        public int TrackSec { get; set; }

        [CrpcMemberAttribute("TrackNum")]
        public int TrackNum { get; set; }

        [CrpcMemberAttribute("TrackCnt")]
        public int TrackCnt { get; set; }

        [CrpcMemberAttribute("NextTitle")]
        public string NextTitle { get; set; }

        [CrpcMemberAttribute("MaxPresets")]
        public int MaxPresets { get; set; }

        [CrpcMemberAttribute("PresetNames")]
        public string[] PresetNames { get; set; }

        [CrpcMemberAttribute("MediaReady")]
        public bool MediaReady
        {
            get
            {
                return _mediaReady;
            }

            set
            {
                // Each set queues the value even if it has not changed, so a repeated value is
                // still sent.
                _mediaReady = value;

                using (new XLock(_mediaPlayerDictionarySync))
                {
                    if (_mediaPlayerDictionary.Keys.Contains("MediaReady"))
                        _mediaPlayerDictionary.Remove("MediaReady");
                    // The queued entry is a bool, not a string like the URL.
                    _mediaPlayerDictionary.Add("MediaReady", _mediaReady);
                }
            }
        }

        [CrpcMemberAttribute("ShuffleState")]
        public int ShuffleState { get; set; }

        [CrpcMemberAttribute("RepeatState")]
        public int RepeatState { get; set; }

        [CrpcMemberAttribute("TextLines")]
        public string[] TextLines
        {
            get
            {
                // Read-only over the collection that SetTextLine fills. The setter of SetTextLine
                // is the only writer here.
                return _textLine.AllElements;
            }
        }

        [CrpcMemberAttribute("Band")]
        public string[] Band { get; set; }

        /// <summary>
        /// TriggerStatusMsgEvent rewrites this object, so a reader sees the last dialog sent.
        /// </summary>
        [CrpcMemberAttribute("StatusMsg")]
        public MediaPlayerStatusMsg StatusMsg { get; set; }

        /// <summary>
        /// TriggerBusyEvent updates this object before raising BusyChanged.
        /// </summary>
        [CrpcMemberAttribute("Busy")]
        public MediaPlayerBusy Busy { get; set; }

        [CrpcMemberAttribute("Rating")]
        public MediaPlayerRating Rating { get; set; }

        [CrpcMemberAttribute("PlayerIconURL")]
        public string PlayerIconURL { get; set; }

        #endregion Implement IMediaPlayer interface

        [CrpcMemberAttribute("StateChanged")]
        public event CrpcEventHandler<MediaPlayerStateChangedEventArgs> StateChanged
        {
            // Synchronized accessors lock on the instance while the handler chain is rebuilt.
            // Removing a handler that was never added leaves the chain as it was.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _stateChangedEvent = (CrpcEventHandler<MediaPlayerStateChangedEventArgs>)Delegate.Combine(_stateChangedEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _stateChangedEvent = (CrpcEventHandler<MediaPlayerStateChangedEventArgs>)Delegate.Remove(_stateChangedEvent, value);
            }
        }

        [CrpcMemberAttribute("StatusMsgChanged")]
        public event CrpcEventHandler<MediaPlayerStatusMsgEventArgs> StatusMsgChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _statusMsgChangedEvent = (CrpcEventHandler<MediaPlayerStatusMsgEventArgs>)Delegate.Combine(_statusMsgChangedEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _statusMsgChangedEvent = (CrpcEventHandler<MediaPlayerStatusMsgEventArgs>)Delegate.Remove(_statusMsgChangedEvent, value);
            }
        }

        [CrpcMemberAttribute("BusyChanged")]
        public event CrpcEventHandler<MediaPlayerBusyEventArgs> BusyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _busyEvent = (CrpcEventHandler<MediaPlayerBusyEventArgs>)Delegate.Combine(_busyEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _busyEvent = (CrpcEventHandler<MediaPlayerBusyEventArgs>)Delegate.Remove(_busyEvent, value);
            }
        }

        [CrpcMemberAttribute("StateChangedByBrowseContext")]
        public event CrpcEventHandler<MediaPlayerStateChangedByBrowseContextEventArgs> StateChangedByBrowseContext
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _stateChangedByBrowseContextEvent = (CrpcEventHandler<MediaPlayerStateChangedByBrowseContextEventArgs>)Delegate.Combine(_stateChangedByBrowseContextEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _stateChangedByBrowseContextEvent = (CrpcEventHandler<MediaPlayerStateChangedByBrowseContextEventArgs>)Delegate.Remove(_stateChangedByBrowseContextEvent, value);
            }

        }

        public void initialize(int numActions, int numProperties)
        {
            // Each call replaces the arrays with new, empty ones of the given sizes. Any earlier
            // contents are lost, so call this before filling them.
            ActionsSupported = new string[numActions];
            ActionsAvailable = new string[numActions];
            PropertiesSupported = new string[numProperties];
        }

        /// <summary>
        /// Assign the StatusMsg button text, but do not trigger a event change.
        /// </summary>
        /// <param name="text1"></param>
        /// <param name="text2"></param>
        /// <param name="text3"></param>
        /// <param name="text4"></param>
        /// <param name="text5"></param>
        public void AssignStatusMsgButtons(string text1, string text2, string text3, string text4, string text5)
        {
            // For example, ("Save", "", "Clear", null, "") leaves ["Save","Clear"] with ArraySize
            // 2. A later reply with id 2 then means Clear.
            int i, j;

            string[] temp = new string[5];
            temp[0] = text1; temp[1] = text2; temp[2] = text3; temp[3] = text4; temp[4] = text5;


            StatusMsgButton.ArraySize = 5;        // Max size of CrComLib array is 5.
            j = 0;
            for (i = 0; i < StatusMsgButton.ArraySize; i++)
            {
                // Null and empty captions are skipped, and j counts and places only the captions
                // kept.
                if ((temp[i] != "") && (temp[i] != null))
                {
                    StatusMsgButton[j] = temp[i];
                    j++;
                }
            }
            // Shrinking to the kept count drops captions left over from a longer earlier dialog.
            StatusMsgButton.ArraySize = j;
        }

        /// <summary>
        /// Sets TextLine index with string and can be added to the _mediaPlayerDictionary if necessary.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="text"></param>
        public void SetTextLine(int index, string text, int addToDictionary)
        {
            // A null is stored as "", so lines set here never carry null.
            if (text != null)
            {
                // index addresses one of the five lines in the collection.
                _textLine[index] = text;
            }
            else
            {
                _textLine[index] = "";
            }
            // With addToDictionary set to 1, the whole text-line array is queued, not just this
            // index. Callers can set several lines with 0 and pass 1 on the last one to queue a
            // single update.
            if (addToDictionary == 1)
            {
                using (new XLock(_mediaPlayerDictionarySync))
                {
                    if (_mediaPlayerDictionary.Keys.Contains("TextLines"))
                        _mediaPlayerDictionary.Remove("TextLines");
                    _mediaPlayerDictionary.Add("TextLines", _textLine.AllElements);
                }
            }

        }


        public void TriggerBusyEvent(int state, int timeoutval)
        {
            // Only state 1 means busy. Every other value, including 2, turns busy off.
            bool on = state == 1;
            Busy.on = on;
            Busy.timeoutSec = timeoutval;
            // Busy changes go out at once through their own event. They are not queued in the
            // state dictionary.
            if (_busyEvent != null)
            {
                _busyEvent(this, new MediaPlayerBusyEventArgs(on, timeoutval));
            }
        }


        public void TriggerStateChangedEvent()
        {
            // The same lock as the setters, so no change can slip in between sending and clearing.
            // Handlers run while the lock is held.
            using (new XLock(_mediaPlayerDictionarySync))
            {
                // With no subscriber or nothing queued, the queue is kept. Keys are replaced on
                // each set, so it holds at most the three keys AlbumArtUrl, MediaReady and
                // TextLines.
                if ((_stateChangedEvent != null) && (_mediaPlayerDictionary.Count > 0))
                {
                    _stateChangedEvent(this, new MediaPlayerStateChangedEventArgs(_mediaPlayerDictionary));
                    // Clearing after sending means each queued change is sent once.
                    _mediaPlayerDictionary.Clear();
                }
            }
        }


        public void TriggerStatusMsgEvent(string text, int timeoutSec, string userInputRequired, int show)
        {
            // Only show 1 displays the dialog. 0 is used to hide it, as in StatusMsgResponse.
            bool on = show == 1;
            int i;

            StatusMsg.text = text;
            StatusMsg.timeoutSec = timeoutSec;
            StatusMsg.userInputRequired = userInputRequired;
            StatusMsg.show = on;
            // The initial input and localExit are reset on every call, not carried over from the
            // previous dialog.
            StatusMsg.initialUserInput = "";
            StatusMsg.localExit = false;
            // Sized to the compacted button count, so an empty button list gives an empty array.
            StatusMsg.textForItems = new string[StatusMsgButton.ArraySize];
            for (i = 0; i < StatusMsgButton.ArraySize; i++)
            {
                StatusMsg.textForItems[i] = StatusMsgButton[i];
            }
            if (_statusMsgChangedEvent != null)
            {
                // Sends the same values that were just written into StatusMsg, with the buttons
                // taken from the collection.
                _statusMsgChangedEvent(this, new MediaPlayerStatusMsgEventArgs(text, timeoutSec, userInputRequired, "", on, StatusMsgButton.AllElements, false));
            }
        }

        public void TriggerMediaReady(int ready)
        {
            // Only 1 and 0 change the state. Any other value leaves MediaReady as it was and
            // queues nothing.
            if (ready == 1)
                MediaReady = true;
            else if (ready == 0)
                MediaReady = false;
        }

    }
}
