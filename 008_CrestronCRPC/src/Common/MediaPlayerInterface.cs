/*
 * Declares the media player contract, which is marked with CrpcInterface. It includes playback and
 * tuning commands that return bool, player properties, and four events whose arguments derive from
 * CrpcEventArgs. Three enums list shuffle, repeat and icon choices, numbered from 0 in declaration
 * order, while the interface properties with the same names are typed int. StatusMsg, Busy and
 * Rating return the plain holder classes. The StatusMsgChanged and BusyChanged arguments use keys
 * named like those holders' properties.
 */
using System;
using System.Collections.Generic;
using Crestron.CRPC.Common;

namespace Crestron.CRPC.Common
{
    /// <summary>
    /// Off is 0 in each of these enums, and inserting a member shifts the numbers of every member
    /// after it.
    /// </summary>
    public enum ShuffleState 
    {
        Off,
        Track,
        Album
    }

    public enum RepeatState
    {
        Off,
        Track,
        All
    }

    public enum PlayerIcon
    { 
        Default,
        XM,
        Sirius,
        AMFM,
        ADMS,
        iPod,
        InternetRadio,
        SatelliteRadio,
        Pandora,
        Librivox
    }

    /// <summary>
    /// Resolves to CrpcInterfaceAttribute from the enclosing Crestron.CRPC namespace. No Name,
    /// Version or Id is set here.
    /// </summary>
    [CrpcInterface]
    public interface IMediaPlayer
    {
        #region MediaPlayer methods
        bool Play();

        bool PlayAll();

        bool Pause();

        bool Stop();

        bool Rewind();

        bool Ffwd();

        bool NextTrack();

        bool PreviousTrack();

        bool NextPreset();

        bool PreviousPreset();

        bool TuneUp();

        bool TuneDown();

        bool ScanUp();

        bool ScanDown();

        bool NextCategory();

        bool PreviousCategory();

        bool BandSelect(String band);

        bool Shuffle();

        bool Repeat();

        bool ThumbsUp();

        bool ThumbsDown();

        bool BookmarkArtist();

        bool BookmarkTrack();

        bool Star(int id);

        /// <summary>
        /// Takes an int state as well as localExit, whereas IMenu.StatusMsgResponse has no state
        /// argument.
        /// </summary>
        bool StatusMsgResponse(int id, String userInput, int state, bool localExit);

        bool DirectTune(String band, String frequency);

        /// <summary>
        /// Returns a string-to-string dictionary for a uuid, not the MenuItem array that
        /// IMenu.GetData returns.
        /// </summary>
        Dictionary<String, String> GetMenu(String uuid);
        #endregion

        #region MediaPlayer properties

        int Version { get; }

        int Instance { get; }

        /// <summary>
        /// Language and ActionsSupported are the only properties here with setters.
        /// </summary>
        String Language { get; set; }

        String[] ActionsSupported { get; set; }

        String[] ActionsAvailable { get; }

        String[] PropertiesSupported { get; }

        int RewindSpeed { get; }

        int FfwdSpeed { get; }

        String ProviderName { get; }

        string PlayerState { get; }

        int PlayerIcon { get; }

        string PlayerIconURL { get; }

        string PlayerName { get; }

        string StreamState { get; }

        string MediaType { get; }

        string Title { get; }

        string Artist { get; }

        string Album { get; }

        string Genre { get; }

        string Composer { get; }

        string AlbumArtUrl { get; }

        string StationName { get; }

        int ElapsedSec { get; }

        int TrackSec { get; }

        int TrackNum { get; }

        int TrackCnt { get; }

        String NextTitle { get; }

        bool MediaReady { get; }

        int ShuffleState { get; }

        int RepeatState { get; }

        String[] TextLines { get; }

        String[] Band { get; }

        MediaPlayerStatusMsg StatusMsg { get; }

        MediaPlayerBusy Busy { get; }

        MediaPlayerRating Rating { get; }

        #endregion

        #region MediaPlayer events
        /// <summary>
        /// Each event uses CrpcEventHandler, so handlers receive the sender and a CrpcEventArgs
        /// subtype whose data sits in EventParameters.
        /// </summary>
        event CrpcEventHandler<MediaPlayerStateChangedEventArgs> StateChanged;

        event CrpcEventHandler<MediaPlayerStatusMsgEventArgs> StatusMsgChanged;

        event CrpcEventHandler<MediaPlayerBusyEventArgs> BusyChanged;

        event CrpcEventHandler<MediaPlayerStateChangedByBrowseContextEventArgs> StateChangedByBrowseContext;
        #endregion


    }
}
