/*
 * Exposes an AM/FM tuner as a CRPC media player object. Remote tune, scan, band and preset actions
 * are forwarded to delegates that are assigned through the d_ properties. Transport, rating and
 * bookmark actions that a tuner cannot perform throw ArgumentException. State goes the other way
 * through property setters: some setters record each new value in a dictionary guarded by
 * _dictionarySync, and TriggerStateChangedEvent sends that batch to subscribers and empties it.
 * Initialize must run before the array-backed properties and their index setters are used. Status
 * message and busy events can be raised with typed arguments or with integer flags, where any
 * nonzero value means true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.CRPC;
using Crestron.CRPC.Common;
using Crestron.SimplSharp;

namespace AMFM_Tuner
{
    /// <summary>
    /// Each instance is one tuner transport and gets a distinct Name from a counter shared by all
    /// instances.
    /// </summary>
    [CrpcObject("{98F02D15-B21E-4e9e-AF08-EB03C12DF6E4}")]
    public class AmFmTransport : IMediaPlayer
    {
        /// <summary>
        /// Static lock shared by every instance, so two constructors running at the same time
        /// cannot read the same counter value and produce duplicate names.
        /// </summary>
        private static readonly XLockObject _sync = new XLockObject();
        /// <summary>
        /// Fixed in the constructor and never changed afterwards; it has no CrpcMember attribute,
        /// so it is not exposed as a CRPC property.
        /// </summary>
        public readonly string Name;
        /// <summary>
        /// Only ever grows: each constructor takes the current value and then increments it.
        /// </summary>
        private static int _nameGenerator = 0;
        /// <summary>
        /// Per-instance lock for mediaPlayerDictionary. Every method that adds to, removes from or
        /// clears the dictionary holds it, so a StateChanged snapshot never sees a setter's remove
        /// done without its matching add.
        /// </summary>
        private CCriticalSection _dictionarySync = new CCriticalSection();
        /// <summary>
        /// Read only by GetMenu, which returns its current value on each call, so a later
        /// assignment shows up in the next GetMenu result.
        /// </summary>
        public string AmFmListName = string.Empty;
        /// <summary>
        /// Pending changes keyed by CRPC property name. It holds at most one entry per key because
        /// each recording step removes the old entry before adding the new one, and it is emptied
        /// each time TriggerStateChangedEvent sends it.
        /// </summary>
        private Dictionary<string,object> mediaPlayerDictionary = new Dictionary<string, object>();
        //Function delegate setups
        private DelegateFnString d_bandSelect;
        private DelegateFn2Strings d_directTune;
        private DelegateFnNoParams d_tuneUp;
        private DelegateFnNoParams d_tuneDown;
        private DelegateFnNoParams d_scanUp;
        private DelegateFnNoParams d_scanDown;
        /// <summary>
        /// Called with 1 by NextPreset and with -1 by PreviousPreset.
        /// </summary>
        private DelegateFnInt d_cyclePreset;
        private DelegateFnInt d_savePreset;
        private DelegateFnInt d_recallPreset;
        private DelegateFnInt d_clearPreset;
        /// <summary>
        /// Receives the message id, the user's input and the state from StatusMsgResponse, and is
        /// called only when localExit is false.
        /// </summary>
        private DelegateFnIntStringInt d_statusMsgResponse;

        /// <summary>
        /// Each action method invokes its delegate directly. Each of these must therefore be
        /// assigned before the matching CRPC action is called, or the call throws
        /// NullReferenceException back to the CRPC caller.
        /// </summary>
        public DelegateFnString d_BandSelect
        {
            get { return d_bandSelect; }
            set { d_bandSelect = value; }
        }
        public DelegateFn2Strings d_DirectTune
        {
            get { return d_directTune; }
            set { d_directTune = value; }
        }
        public DelegateFnNoParams d_TuneUp
        {
            get { return d_tuneUp; }
            set { d_tuneUp = value; }
        }
        public DelegateFnNoParams d_TuneDown
        {
            get { return d_tuneDown; }
            set { d_tuneDown = value; }
        }
        public DelegateFnNoParams d_ScanUp
        {
            get { return d_scanUp; }
            set { d_scanUp = value; }
        }
        public DelegateFnNoParams d_ScanDown
        {
            get { return d_scanDown; }
            set { d_scanDown = value; }
        }
        public DelegateFnInt d_CyclePreset
        {
            get { return d_cyclePreset; }
            set { d_cyclePreset = value; }
        }
        public DelegateFnInt d_SavePreset
        {
            get { return d_savePreset; }
            set { d_savePreset = value; }
        }
        public DelegateFnInt d_RecallPreset
        {
            get { return d_recallPreset; }
            set { d_recallPreset = value; }
        }
        public DelegateFnInt d_ClearPreset
        {
            get { return d_clearPreset; }
            set { d_clearPreset = value; }
        }
        public DelegateFnIntStringInt d_StatusMsgResponse
        {
            get { return d_statusMsgResponse; }
            set { d_statusMsgResponse = value; }
        }

        #region Private Members


        /// <summary>
        /// Backing fields for the CRPC properties. Only the fields whose setters or Set methods
        /// also write mediaPlayerDictionary are ever reported through StateChanged.
        /// </summary>
        private int _rewindSpeed;
        private int _ffwdSpeed;
        private string _playerState;
        private string _title;
        private string _artist;
        private string _album;
        private string _genre;
        private string _composer;
        private string _albumArtUrl;
        private string _stationName;
        private int _elapsedSec;
        private int _trackSec;
        private int _trackNum;
        private int _trackCnt;
        private string _nextTitle;
        private int _shuffleState;
        private int _repeatState;
        /// <summary>
        /// Stored as given by the StatusMsg property. The status message events build their own
        /// argument objects and do not read this field.
        /// </summary>
        private MediaPlayerStatusMsg _statusMsg;
        private MediaPlayerRating _rating;
        private int _version;
        private int _instance;
        private string _language;
        /// <summary>
        /// The five array fields stay null until Initialize creates them with the sizes it is
        /// given.
        /// </summary>
        private string[] _actionsSupported;
        private string[] _actionsAvailable;
        private string[] _propertiesSupported;
        private string _providerName;
        private int _playerIcon;
        private string _playerName;
        private string _streamState;
        private string _mediaType;
        private string _playerIconURL;
        private string[] _textLines;
        private string[] _band;
        /// <summary>
        /// Null until Initialize assigns a new MediaPlayerBusy.
        /// </summary>
        private MediaPlayerBusy _busy;

        #endregion

        /// <summary>
        /// Names run AmFmTransport-00, AmFmTransport-01 and so on. The 00 format only pads to at
        /// least two digits, so the 101st instance becomes AmFmTransport-100.
        /// </summary>
        public AmFmTransport()
        {
            using (new XLock(_sync))
            {
                Name = string.Format("AmFmTransport-{0:00}", _nameGenerator++);
            }
        }

        /// <summary>
        /// Init CRPC Properties Supported List for this transport 
        /// </summary>
        /// <param name="psSize">The number of CRPC properties this transport supports.</param>
        /// <param name="asSize">The number of CRPC actions this transport supports.</param>
        /// <param name="aaSize">The number of CRPC actions available property this transport supports.</param>
        /// <param name="tlSize">The number of available and supported text lines</param>
        /// <param name="bSize">The number of supported and available bands.</param>
        public void Initialize(int psSize, int asSize, int aaSize, int tlSize, int bSize)
        {
            // Each array is filled with empty strings so that CRPC readers get empty text rather
            // than null entries. Calling Initialize again discards the old arrays and their
            // values, and a negative size throws.
            _propertiesSupported = new string[psSize];
            for (int i = 0; i < _propertiesSupported.Length; i++ )
            {
                _propertiesSupported[i] = string.Empty;
            }
            _actionsSupported = new string[asSize];
            for (int i = 0; i < _actionsSupported.Length; i++)
            {
                _actionsSupported[i] = string.Empty;
            }

            _actionsAvailable = new string[aaSize];
            for (int i = 0; i < _actionsAvailable.Length; i++)
            {
                _actionsAvailable[i] = string.Empty;
            }

            // tlSize fixes the indexes SetMetaData accepts. With tlSize 4 the valid indexes are 0
            // to 3, and SetMetaData(4, s) throws IndexOutOfRangeException.
            _textLines = new string[tlSize];
            for (int i = 0; i < _textLines.Length; i++)
            {
                _textLines[i] = string.Empty;
            }
            // bSize plays the same role for SetProviders and the Band array.
            _band = new string[bSize];
            for (int i = 0; i < _band.Length; i++)
            {
                _band[i] = string.Empty;
            }
            // Busy is replaced with a fresh object on every Initialize, which drops any earlier
            // value.
            Busy = new MediaPlayerBusy();
        }

        #region CrpcMembers

        #region Action Methods

        /// <summary>
        /// Drops pending changes without sending them, so they will not appear in the next
        /// StateChanged event. The property fields keep their values.
        /// </summary>
        public void ClearDictionary()
        {
            try
            {
                _dictionarySync.Enter();
                if (mediaPlayerDictionary.Count > 0)
                {
                    mediaPlayerDictionary.Clear();
                }
            }
            finally
            {
                _dictionarySync.Leave();
            }
        }

        /// <summary>
        /// Every action from here down to QuickList throws ArgumentException instead of returning
        /// false. The CRPC caller therefore receives a failure for operations a tuner does not
        /// offer, and the bool return is never reached.
        /// </summary>
        [CrpcMember("Play")]
        public bool Play()
        {
            throw new ArgumentException("Play not supported by AMFM tuner");
        }

        [CrpcMember("PlayAll")]
        public bool PlayAll()
        {
            throw new ArgumentException("PlayAll (Transport) not supported by AMFM tuner");
        }

        [CrpcMember("Pause")]
        public bool Pause()
        {
            throw new ArgumentException("Pause not supported by AMFM tuner");
        }

        [CrpcMember("Stop")]
        public bool Stop()
        {
            throw new ArgumentException("Stop not supported by AMFM tuner");
        }

        [CrpcMember("Rewind")]
        public bool Rewind()
        {
            throw new ArgumentException("Rewiind not supported by AMFM tuner");
        }

        [CrpcMember("Ffwd")]
        public bool Ffwd()
        {
            throw new ArgumentException("Ffwd not supported by AMFM tuner");
        }

        [CrpcMember("NextTrack")]
        public bool NextTrack()
        {
            throw new ArgumentException("NextTrack not supported by AMFM tuner");
        }

        [CrpcMember("PreviousTrack")]
        public bool PreviousTrack()
        {
            throw new ArgumentException("Previous Track not supported by AMFM tuner");
        }

        [CrpcMember("NextCategory")]
        public bool NextCategory()
        {
            throw new ArgumentException("Next Category not supported by AMFM tuner");
        }

        [CrpcMember("PreviousCategory")]
        public bool PreviousCategory()
        {
            throw new ArgumentException("PreviousCategory not supported by AMFM tuner");
        }

        [CrpcMember("Shuffle")]
        public bool Shuffle()
        {
            throw new ArgumentException("Shuffle not supported by AMFM tuner");
        }

        [CrpcMember("Repeat")]
        public bool Repeat()
        {
            throw new ArgumentException("Repeat not supported by AMFM tuner");
        }

        [CrpcMember("ThumbsUp")]
        public bool ThumbsUp()
        {
            throw new ArgumentException("ThumbsUp not supported by AMFM tuner");
        }

        [CrpcMember("ThumbsDown")]
        public bool ThumbsDown()
        {
            throw new ArgumentException("ThumbsDown not supported by AMFM tuner");
        }

        [CrpcMember("BookmarkArtist")]
        public bool BookmarkArtist()
        {
            throw new ArgumentException("BookmarkArtist not supported by AMFM tuner");
        }

        [CrpcMember("BookmarkTrack")]
        public bool BookmarkTrack()
        {
            throw new ArgumentException("BookmarkTrack not supported by AMFM tuner");
        }

        /// <summary>
        /// The id argument is ignored; the call fails the same way whatever rating is asked for.
        /// </summary>
        [CrpcMember("Star")]
        public bool Star(int id)
        {
            throw new ArgumentException("Star rating not supported by AMFM tuner");
        }

        [CrpcMember("QuickList")]
        public bool QuickList()
        {
            throw new ArgumentException("QuickList not supported by AMFM tuner");
        }

        /// <summary>
        /// The tune and scan actions call their delegates with no arguments and report true once
        /// the delegate returns. An exception thrown by the delegate reaches the caller instead.
        /// </summary>
        [CrpcMember("TuneUp")]
        public bool TuneUp()
        {
            d_TuneUp();
            return true;
        }

        [CrpcMember("TuneDown")]
        public bool TuneDown()
        {
            d_TuneDown();
            return true;
        }

        [CrpcMember("ScanUp")]
        public bool ScanUp()
        {
            d_ScanUp();
            return true;
        }

        [CrpcMember("ScanDown")]
        public bool ScanDown()
        {
            d_ScanDown();
            return true;
        }

        [CrpcMember("BandSelect")]
        public bool BandSelect(string band)
        {
            // Returns early, doing nothing, unless the request switches band. With ProviderName
            // "AM", a band of "FM" or "fm" passes on, while "AM", "Fm" or any other text returns
            // early. A null band always passes on. When ProviderName is neither "AM" nor "FM",
            // every non-null band returns early. The early return still reports true.
            if (band != null && !(ProviderName == "AM" && (band == "FM" || band == "fm")) && !(ProviderName == "FM" && (band == "AM" || band == "am"))) return true;

            // Busy is raised with a 5-second timeout before the switch is requested, and nothing
            // in this method turns it off. Handler exceptions are swallowed, so a failed busy
            // notification does not stop the band change.
            _TriggerBusyEvent(1, 5);
            d_BandSelect(new SimplSharpString(band));
            return true;
        }

        [CrpcMember("NextPreset")]
        public bool NextPreset()
        {
            // Passes a step of one preset forward; PreviousPreset passes -1 to the same delegate.
            d_CyclePreset(1);
            return true;
        }

        [CrpcMember("PreviousPreset")]
        public bool PreviousPreset()
        {
            d_CyclePreset(-1);
            return true;
        }
        [CrpcMember("StatusMsgResponse")]
        public bool StatusMsgResponse(int id, string userInput, int state, bool localExit)
        {
            // When localExit is true the delegate is not called and the response is dropped, yet
            // the method still returns true.
            if(!localExit) d_StatusMsgResponse(id, new SimplSharpString(userInput), state);
            return true;
        }

        [CrpcMember("DirectTune")]
        public bool DirectTune(string band, string frequency)
        {
            // Band and frequency are passed on as given. Unlike BandSelect, this method makes no
            // check against ProviderName or Band and raises no busy event.
            d_DirectTune(new SimplSharpString(band), new SimplSharpString(frequency));
            return true;
        }

        #endregion

        #region Get Methods

        [CrpcMember("GetMenu")]
        public Dictionary<string, string> GetMenu(string uuid)
        {
            // This dictionary is built fresh on each call.
            // uuid is not used, and the result always holds just the instanceName key.
            Dictionary<string, string> menuDictionary = new Dictionary<string, string>();
            menuDictionary.Add("instanceName", AmFmListName);
            return menuDictionary;
        }

        #endregion

        #region Properties
        /// <summary>
        /// RewindSpeed through Rating are plain stored values. Setting one changes what its getter
        /// returns but adds nothing to mediaPlayerDictionary, so no StateChanged event carries it.
        /// </summary>
        [CrpcMember("RewindSpeed")]
        public int RewindSpeed
        {
            get { return _rewindSpeed; }
            set { _rewindSpeed = value; }
        }

        [CrpcMember("FfwdSpeed")]
        public int FfwdSpeed
        {
            get { return _ffwdSpeed; }
            set { _ffwdSpeed = value; }
        }

        [CrpcMember("PlayerState")]
        public string PlayerState
        {
            get { return _playerState; }
            set { _playerState = value; }
        }

        [CrpcMember("Title")]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [CrpcMember("Artist")]
        public string Artist
        {
            get { return _artist; }
            set { _artist = value; }
        }

        [CrpcMember("Album")]
        public string Album
        {
            get { return _album; }
            set { _album = value; }
        }

        [CrpcMember("Genre")]
        public string Genre
        {
            get { return _genre; }
            set { _genre = value; }
        }

        [CrpcMember("Composer")]
        public string Composer
        {
            get { return _composer; }
            set { _composer = value; }
        }

        [CrpcMember("AlbumArtUrl")]
        public string AlbumArtUrl
        {
            get { return _albumArtUrl; }
            set { _albumArtUrl = value; }
        }

        [CrpcMember("StationName")]
        public string StationName
        {
            get { return _stationName; }
            set { _stationName = value; }
        }

        /// <summary>
        /// No range is enforced on the time and track counters; whatever value is set is returned
        /// unchanged.
        /// </summary>
        [CrpcMember("ElapsedSec")]
        public int ElapsedSec
        {
            get { return _elapsedSec; }
            set { _elapsedSec = value; }
        }

        [CrpcMember("TrackSec")]
        public int TrackSec
        {
            get { return _trackSec; }
            set { _trackSec = value; }
        }

        [CrpcMember("TrackNum")]
        public int TrackNum
        {
            get { return _trackNum; }
            set { _trackNum = value; }
        }

        [CrpcMember("TrackCnt")]
        public int TrackCnt
        {
            get { return _trackCnt; }
            set { _trackCnt = value; }
        }

        [CrpcMember("NextTitle")]
        public string NextTitle
        {
            get { return _nextTitle; }
            set { _nextTitle = value; }
        }

        [CrpcMember("ShuffleState")]
        public int ShuffleState
        {
            get { return _shuffleState; }
            set { _shuffleState = value; }
        }

        [CrpcMember("RepeatState")]
        public int RepeatState
        {
            get { return _repeatState; }
            set { _repeatState = value; }
        }

        /// <summary>
        /// Contains the data about a status message to be displayed on the AMFM tuner
        /// </summary>
        [CrpcMember("StatusMsg")]
        public MediaPlayerStatusMsg StatusMsg
        {
            get { return _statusMsg; }
            set { _statusMsg = value;  }
        }

        [CrpcMember("Rating")]
        public MediaPlayerRating Rating
        {
            get { return _rating; }
            set { _rating = value; }
        }

        /// <summary>
        /// From Version through MediaType, each setter writes its field and replaces the dictionary
        /// entry under _dictionarySync, so the value becomes part of the next StateChanged batch.
        /// </summary>
        [CrpcMember("Version")]
        public int Version
        {
            get { return _version; }
            set 
            {
                try
                {
                    _dictionarySync.Enter();
                    _version = value;
                    // Remove before Add is needed because Dictionary.Add throws on an existing
                    // key. For example, setting Version to 2 and then to 3 before a trigger leaves
                    // a single entry, Version = 3.
                    if (mediaPlayerDictionary.Keys.Contains("Version")) mediaPlayerDictionary.Remove("Version");
                    mediaPlayerDictionary.Add("Version", value);
                }
                finally
                {
                    _dictionarySync.Leave();
                }
            }
        }

        [CrpcMember("Instance")]
        public int Instance
        {
            get { return _instance; }
            set 
            {
                try
                {
                    _dictionarySync.Enter();
                    _instance = value;
                    if (mediaPlayerDictionary.Keys.Contains("Instance")) mediaPlayerDictionary.Remove("Instance");
                    mediaPlayerDictionary.Add("Instance", value);
                }
                finally
                {
                    _dictionarySync.Leave();
                }
            }
        }

        [CrpcMember("Language")]
        public string Language
        {
            get { return _language; }
            set 
            {
                try
                {
                    _dictionarySync.Enter();
                    _language = value;
                    if (mediaPlayerDictionary.Keys.Contains("Language")) mediaPlayerDictionary.Remove("Language");
                    mediaPlayerDictionary.Add("Language", value);
                }
                finally
                {
                    _dictionarySync.Leave();
                }
            }
        }

        /// <summary>
        /// The array itself is stored in both the field and the dictionary, with no copy made here.
        /// Changing its entries later also changes what the pending entry refers to. Assigning here
        /// also replaces the array made by Initialize, so the size given there no longer applies.
        /// </summary>
        [CrpcMember("ActionsSupported")]
        public string[] ActionsSupported
        {
            get { return _actionsSupported; }
            set 
            {
                try
                {
                    _dictionarySync.Enter();
                    _actionsSupported = value;
                    if (mediaPlayerDictionary.Keys.Contains("ActionsSupported")) mediaPlayerDictionary.Remove("ActionsSupported");
                    mediaPlayerDictionary.Add("ActionsSupported", value);
                }
                finally
                {
                    _dictionarySync.Leave();
                }
            }
        }

        [CrpcMember("ActionsAvailable")]
        public string[] ActionsAvailable
        {
            get { return _actionsAvailable; }
            set 
            {
                try
                {
                    _dictionarySync.Enter();
                    _actionsAvailable = value;
                    if (mediaPlayerDictionary.Keys.Contains("ActionsAvailable")) mediaPlayerDictionary.Remove("ActionsAvailable");
                    mediaPlayerDictionary.Add("ActionsAvailable", value);
                }
                finally
                {
                    _dictionarySync.Leave();
                }
            }
        }

        [CrpcMember("PropertiesSupported")]
        public string[] PropertiesSupported
        {
            get { return _propertiesSupported; }
            set 
            {
                try
                {
                    _dictionarySync.Enter();
                    _propertiesSupported = value;
                    if (mediaPlayerDictionary.Keys.Contains("PropertiesSupported")) mediaPlayerDictionary.Remove("PropertiesSupported");
                    mediaPlayerDictionary.Add("PropertiesSupported", value);
                }
                finally
                {
                    _dictionarySync.Leave();
                }
            }
        }

        /// <summary>
        /// BandSelect compares this value with "AM" and "FM" exactly. The letter case it is set in
        /// therefore decides whether band requests are acted on.
        /// </summary>
        [CrpcMember("ProviderName")]
        public string ProviderName
        {
            get { return _providerName; }
            set
            {
                try
                {
                    _dictionarySync.Enter();
                    _providerName = value;
                    if (mediaPlayerDictionary.Keys.Contains("ProviderName")) mediaPlayerDictionary.Remove("ProviderName");
                    mediaPlayerDictionary.Add("ProviderName", value);
                }
                finally
                {
                    _dictionarySync.Leave();
                }
            }
        }

        [CrpcMember("PlayerIcon")]
        public int PlayerIcon
        {
            get { return _playerIcon; }
            set
            {
                try
                {
                    _dictionarySync.Enter();
                    _playerIcon = value;
                    if (mediaPlayerDictionary.Keys.Contains("PlayerIcon")) mediaPlayerDictionary.Remove("PlayerIcon");
                    mediaPlayerDictionary.Add("PlayerIcon", value);
                }
                finally
                {
                    _dictionarySync.Leave();
                }
            }
        }

        [CrpcMember("PlayerName")]
        public string PlayerName
        {
            get { return _playerName; }
            set
            {
                try
                {
                    _dictionarySync.Enter();
                    _playerName = value;
                    if (mediaPlayerDictionary.Keys.Contains("PlayerName")) mediaPlayerDictionary.Remove("PlayerName");
                    mediaPlayerDictionary.Add("PlayerName", value);
                }
                finally
                {
                    _dictionarySync.Leave();
                }
            }
        }

        [CrpcMember("StreamState")]
        public string StreamState
        {
            get { return _streamState; }
            set
            {
                try
                {
                    _dictionarySync.Enter();
                    _streamState = value;
                    if (mediaPlayerDictionary.Keys.Contains("StreamState")) mediaPlayerDictionary.Remove("StreamState");
                    mediaPlayerDictionary.Add("StreamState", value);
                }
                finally
                {
                    _dictionarySync.Leave();
                }
            }
        }

        [CrpcMember("MediaType")]
        public string MediaType
        {
            get { return _mediaType; }
            set
            {
                try
                {
                    _dictionarySync.Enter();
                    _mediaType = value;
                    if (mediaPlayerDictionary.Keys.Contains("MediaType")) mediaPlayerDictionary.Remove("MediaType");
                    mediaPlayerDictionary.Add("MediaType", value);
                }
                finally
                {
                    _dictionarySync.Leave();
                }
            }
        }

        /// <summary>
        /// Fixed at true, with no setter and no dictionary entry, so it never appears in a
        /// StateChanged event.
        /// </summary>
        [CrpcMember("MediaReady")]
        public bool MediaReady
        {
            get { return true; }
        }


        /// <summary>
        /// Unlike the player properties just above, this setter does not record into the
        /// dictionary.
        /// </summary>
        [CrpcMember("PlayerIconURL")]
        public string PlayerIconURL
        {
            get { return _playerIconURL; }
            set { _playerIconURL = value; }
        }

        /// <summary>
        /// Returns the live array, and null before Initialize. Writing into it directly bypasses
        /// the lock and the dictionary, so only SetMetaData reports a change.
        /// </summary>
        [CrpcMember("TextLines")]
        public string[] TextLines
        {
            get { return _textLines; }
        }

        /// <summary>
        /// Replaces one line and then records the whole array under the TextLines key, not just
        /// index i. Several calls before a trigger therefore collapse into one entry:
        /// SetMetaData(0, a) followed by SetMetaData(2, b) leaves a single TextLines entry pointing
        /// at an array that holds both.
        /// </summary>
        public void SetMetaData(int i, string s)
        {
            try
            {
                _dictionarySync.Enter();
                // An index outside the size given to Initialize throws before the dictionary is
                // touched, and the finally block still releases the lock.
                _textLines[i] = s;
                if (mediaPlayerDictionary.Keys.Contains("TextLines")) mediaPlayerDictionary.Remove("TextLines");
                mediaPlayerDictionary.Add("TextLines", _textLines);
            }
            finally
            {
                _dictionarySync.Leave();
            }
        }

        /// <summary>
        /// Follows the same pattern as TextLines and SetMetaData, for the band list under the Band
        /// key.
        /// </summary>
        [CrpcMember("Band")]
        public string[] Band
        {
            get { return _band; }
        }

        /// <summary>
        /// i must lie within the bSize given to Initialize; the whole _band array is recorded, not
        /// just entry i.
        /// </summary>
        public void SetProviders(int i, string s)
        {
            try
            {
                _dictionarySync.Enter();
                _band[i] = s;
                if (mediaPlayerDictionary.Keys.Contains("Band")) mediaPlayerDictionary.Remove("Band");
                mediaPlayerDictionary.Add("Band", _band);
            }
            finally
            {
                _dictionarySync.Leave();
            }
        }

        /// <summary>
        /// Plain stored value that Initialize sets fresh. The busy events build their own arguments
        /// and do not update it.
        /// </summary>
        [CrpcMember("Busy")]
        public MediaPlayerBusy Busy
        {
            get
            {
                return _busy;
            }
            set
            {
                _busy = value;
            }
        }
        #endregion //Properties

        #region Events
        [CrpcMember("StateChanged")]
        public event CrpcEventHandler<MediaPlayerStateChangedEventArgs> StateChanged;
        /// <summary>
        /// Setter calls made between two calls of this method go out together as one event, so the
        /// caller decides when a batch is complete.
        /// </summary>
        public void TriggerStateChangedEvent()
        {
            if (StateChanged != null)
            {
                // The event carries only the keys set since the last trigger: the args copy the
                // dictionary and it is cleared under the same hold of _dictionarySync, so a change
                // made meanwhile goes out with the next event.
                MediaPlayerStateChangedEventArgs args;
                // The clear runs even when a handler throws, so a failed delivery still drops the
                // pending changes. With no subscriber nothing is cleared, and changes keep piling
                // up until someone listens.
                try
                {
                    _dictionarySync.Enter();
                    args = new MediaPlayerStateChangedEventArgs(mediaPlayerDictionary);
                    mediaPlayerDictionary.Clear(); // must clear it after it has been copied
                }
                finally
                {
                    _dictionarySync.Leave();
                }
                try {
                    // Handlers run after the lock is released, so setters on other threads are not
                    // held up while slow handlers run.
                    StateChanged(this, args);
                }
                catch (Exception){
                    // Any handler exception is logged and swallowed, so the caller of this method
                    // never sees it.
                    ErrorLog.Error("Failed AMFM Transport State Change Event");
                }
            }//if
         }//StateChanged
        /// <summary>
        /// Trigger the event that notifies a front end we need a status message displayed on the AMFM tuner
        /// </summary>
        /// <param name="text">The basic text to display</param>
        /// <param name="timeOutSec">Time after which message closes automatically</param>
        /// <param name="userInputRequired">Is user input required to complete the action</param>
        /// <param name="initialUserInput">Input to start the message with</param>
        /// <param name="show">Should the message be shown or hidden</param>
        /// <param name="textForItems">Text that complements the buttons on the screen</param>
        /// <param name="localExit">Indicates whether the exit button or back buttons should only be active within the status message</param>
        [CrpcMember("StatusMsgChanged")]
        public event CrpcEventHandler<MediaPlayerStatusMsgEventArgs> StatusMsgChanged;
        /// <summary>
        /// Raised only when someone has subscribed. With no subscriber the arguments are not built,
        /// and the message is lost rather than queued.
        /// </summary>
        public void TriggerStatusMsgEvent(string text, int timeOutSec, string userInputRequired, string initialUserInput, bool show, string[] textForItems, bool localExit)
        {
            if (StatusMsgChanged != null)
            {
                var args = new MediaPlayerStatusMsgEventArgs(text, timeOutSec, userInputRequired, initialUserInput, show, textForItems, localExit);
                try
                {
                      StatusMsgChanged(this, args); 
                }
                catch (Exception)
                {
                    ErrorLog.Error("Failed AMFM Status Message event");
                }
            }//if
        }//StatusMsg
        /// <summary>
        /// Array.Resize keeps existing item texts up to the new count, new slots start as null, and
        /// shrinking drops the tail. For example, going from 3 items to 5 leaves indexes 3 and 4
        /// null until SetStatusMsgItems fills them.
        /// </summary>
        public void SetButtonCount(int c)
        {
            Array.Resize(ref _itemText, c);
        }
        /// <summary>
        /// i must be below the count last given to SetButtonCount, which is 1 before any call;
        /// otherwise the array indexer throws.
        /// </summary>
        public void SetStatusMsgItems(int i, string s)
        {
            _itemText[i] = s;
        }
        /// <summary>
        /// Starts with one null entry and is passed as the array itself to each integer-flag status
        /// message. It is not cleared between messages, so texts from an earlier message remain
        /// unless they are overwritten or resized away.
        /// </summary>
        private string[] _itemText = new string[1];
        /// <summary>
        /// Integer-flag form of TriggerStatusMsgEvent that takes the item texts from _itemText
        /// instead of a parameter. An ishow of 2 or -1 both mean show and only 0 means hide;
        /// ilocalExit works the same way.
        /// </summary>
        public void _TriggerStatusMsgEvent(string text, int timeOutSec, string userInputRequired, string initialUserInput, int ishow, int ilocalExit)
        {
            var show = ishow != 0;
            var localExit = ilocalExit != 0;
            if (StatusMsgChanged != null)
            {
                var args = new MediaPlayerStatusMsgEventArgs(text, timeOutSec, userInputRequired, initialUserInput, show, _itemText, localExit);
                try
                {
                    StatusMsgChanged(this, args);
                }
                catch (Exception)
                {
                    ErrorLog.Error("Failed AMFM State Change event");
                }
            }//if
        }//StatusMsg

        [CrpcMember("BusyChanged")]
        public event CrpcEventHandler<MediaPlayerBusyEventArgs> BusyChanged;
        /// <summary>
        /// Typed form; _TriggerBusyEvent below does the same from an integer flag.
        /// </summary>
        public void TriggerBusyEvent(bool on, int timeoutSec)
        {
            if (BusyChanged != null)
            {
                var args = new MediaPlayerBusyEventArgs(on, timeoutSec);
                try
                {
                    BusyChanged(this, args);
                }
                catch (Exception)
                {
                    ErrorLog.Error("Failed AMFM Transport Busy event");
                }
            }//if
        }//BusyChanged
        /// <summary>
        /// Any nonzero ion turns busy on and 0 turns it off. BandSelect calls this with 1 and a
        /// 5-second timeout.
        /// </summary>
        public void _TriggerBusyEvent(int ion, int timeoutSec)
        {
            var on = ion != 0;
            if (BusyChanged != null)
            {
                var args = new MediaPlayerBusyEventArgs(on, timeoutSec);
                try
                {
                    BusyChanged(this, args);
                }
                catch (Exception ex)
                {
                    // Unlike the other triggers, this log line includes the exception itself.
                    ErrorLog.Error(string.Format("_Failed AMFM Transport Busy event {0}",ex));
                }
            }//if
        }//BusyChanged

        [CrpcMember("StateChangedByBrowseContext")]
        public event CrpcEventHandler<MediaPlayerStateChangedByBrowseContextEventArgs> StateChangedByBrowseContext;
        /// <summary>
        /// Trigger the event when the instance is changed by the browse context back to otherwise
        /// </summary>
        /// <param name="instance">The instance send with the event</param>
        public void TriggerStateChangedByBrowseContextEvent(int instance)
        {
            // As with the other triggers, nothing is sent or stored when no handler is attached.
            // The instance value is passed on as given and is not written to Instance or to the
            // dictionary.
            if (StateChangedByBrowseContext != null)
            {
                var args = new MediaPlayerStateChangedByBrowseContextEventArgs(instance);
                try
                {
                    StateChangedByBrowseContext(this, args);
                }
                catch (Exception)
                {
                    ErrorLog.Error("Failed AMFM State Change by BrowseContext event");
                }
            }//if
        }//StateChangedByBrowseContext

        #endregion

        #endregion //Crpc Members

    }//AmFmTransport
}//NameSpace
