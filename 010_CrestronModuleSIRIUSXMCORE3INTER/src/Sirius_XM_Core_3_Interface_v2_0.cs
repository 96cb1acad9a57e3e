/*
 * Bridges a satellite radio tuner to a media player menu and now-playing display inside an S+
 * module class. Requests leave through MYHWCONNECTION.SendGuideRequest as bar-separated text
 * ending in a carriage return. Replies reach HANDLESSHARPGUIDERESPONSE, which buffers them in
 * GUIDEDATA and routes each line by its first number. SCROLLMODE holds the menu state. Opening a
 * list sends a count request, and the count reply sends the row request, paged by 80 in modes 23
 * and 24. Row replies fill the 256-slot SCROLLLIST* arrays, and a mode-specific code in the 50s
 * makes UPDATELIST copy them into MYSIRIUSMENU. FunctionMain wires the callbacks, then runs
 * FINISHINITIALIZATION either at once or after a 60 second wait.
 */
using System;
using Crestron.SimplSharp;
using Crestron.SimplSharpPro;
using Crestron.SimplSharpPro.CrestronThread;
using Crestron.SimplSharpPro.Diagnostics;
using Crestron.SimplSharpPro.DeviceSupport;
using Crestron.SimplSharpPro.GeneralIO;
using Crestron.SimplSharpPro.Ethernet;
using Crestron.SimplSharp.CrestronIO;
using System.Collections.Generic;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp.CrestronSockets;
using Crestron.SimplSharpPro.Net;

namespace CrestronModule_SIRIUS_XM_CORE_3_INTERFACE_V2_0
{
    public class CrestronModuleClass_SIRIUS_XM_CORE_3_INTERFACE_V2_0 : Crestron.Logos.SplusObjects.SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        /// <summary>
        /// Join numbers for the five digital inputs. LogosSplusInitialize builds each input with
        /// its number and adds it to m_DigitalInputList under that same number as key.
        /// </summary>
        private const uint TUNER_IS_SIRIUS__DigitalInput__ = 0;
        private const uint TUNER_IS_XM__DigitalInput__ = 1;
        private const uint TUNERREADY__DigitalInput__ = 2;
        private const uint HWMODULEREGISTERED__DigitalInput__ = 3;
        private const uint NOW_PLAYING_INFO_CHANGED__DigitalInput__ = 4;
        /// <summary>
        /// Analog and string inputs share one numbering. Entries 0 to 4 are the analog inputs and 5
        /// to 11 the string inputs, and each number is both the constructor argument and the list
        /// key in LogosSplusInitialize.
        /// </summary>
        private const uint MODULEID__AnalogSerialInput__ = 0;
        private const uint EQUIPID__AnalogSerialInput__ = 1;
        private const uint PIN_IN_USE__AnalogSerialInput__ = 2;
        private const uint ETHERNETADAPTERID__AnalogSerialInput__ = 3;
        private const uint CIP_PORT__AnalogSerialInput__ = 4;
        private const uint FROM_MEDIA_PLAYER__AnalogSerialInput__ = 5;
        private const uint CURRENTCHANNELNUMBER__AnalogSerialInput__ = 6;
        private const uint CURRENTCHANNELNAME__AnalogSerialInput__ = 7;
        private const uint CURRENTCHANNELCATEGORY__AnalogSerialInput__ = 8;
        private const uint CURRENTSONG__AnalogSerialInput__ = 9;
        private const uint CURRENTARTIST__AnalogSerialInput__ = 10;
        private const uint CURRENTCOMPOSER__AnalogSerialInput__ = 11;
        /// <summary>
        /// Digital outputs 0 to 6. READY carries the result of the hardware connect, and the other
        /// six are pulsed high then low by the TRIGGER* methods.
        /// </summary>
        private const uint READY__DigitalOutput__ = 0;
        private const uint TUNE_DOWN__DigitalOutput__ = 1;
        private const uint TUNE_UP__DigitalOutput__ = 2;
        private const uint PREVIOUS_PRESET__DigitalOutput__ = 3;
        private const uint NEXT_PRESET__DigitalOutput__ = 4;
        private const uint CATEGORY_UP__DigitalOutput__ = 5;
        private const uint CATEGORY_DOWN__DigitalOutput__ = 6;
        /// <summary>
        /// String output 0, written only by SENDSTREAM with text coming from INITSIRIUS.
        /// </summary>
        private const uint TO_MEDIA_PLAYER__AnalogSerialOutput__ = 0;
        /// <summary>
        /// TUNER_IS_SIRIUS and TUNER_IS_XM pick the player name and icon. TUNER_IS_SIRIUS also
        /// decides whether composer text is kept and shown. It is tested first everywhere, so it
        /// wins when both inputs are high.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput TUNER_IS_SIRIUS;
        Crestron.Logos.SplusObjects.DigitalInput TUNER_IS_XM;
        /// <summary>
        /// TUNERREADY picks the main menu (high) or the waiting screen (low) in
        /// FINISHINITIALIZATION and RESETMEDIAPLAYER. Its two edges drive the handlers that switch
        /// between those screens once INITIALIZED is set.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput TUNERREADY;
        /// <summary>
        /// The rising edge of HWMODULEREGISTERED makes the module try MYHWCONNECTION.Connect with
        /// EQUIPID.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput HWMODULEREGISTERED;
        Crestron.Logos.SplusObjects.DigitalInput NOW_PLAYING_INFO_CHANGED;
        /// <summary>
        /// MODULEID is the first field of every request this module sends.
        /// HANDLESSHARPGUIDERESPONSE compares it with the first number of each reply line to pick
        /// out replies meant for this module.
        /// </summary>
        Crestron.Logos.SplusObjects.AnalogInput MODULEID;
        /// <summary>
        /// EQUIPID goes to Connect. A value of 0 skips the connect, so READY stays low.
        /// </summary>
        Crestron.Logos.SplusObjects.AnalogInput EQUIPID;
        /// <summary>
        /// PIN_IN_USE is compared with the low 16 bits of the PIN the user enters in CHECKPIN.
        /// </summary>
        Crestron.Logos.SplusObjects.AnalogInput PIN_IN_USE;
        /// <summary>
        /// ETHERNETADAPTERID and CIP_PORT are read only once, when FINISHINITIALIZATION passes them
        /// to InitializeSiriusXMMain.
        /// </summary>
        Crestron.Logos.SplusObjects.AnalogInput ETHERNETADAPTERID;
        Crestron.Logos.SplusObjects.AnalogInput CIP_PORT;
        /// <summary>
        /// Every change of FROM_MEDIA_PLAYER is passed whole to INITSIRIUS.MessageIn.
        /// </summary>
        Crestron.Logos.SplusObjects.StringInput FROM_MEDIA_PLAYER;
        /// <summary>
        /// The CURRENT* string inputs are read only by POPULATENOWPLAYINGINFO to build the five
        /// now-playing text lines.
        /// </summary>
        Crestron.Logos.SplusObjects.StringInput CURRENTCHANNELNUMBER;
        Crestron.Logos.SplusObjects.StringInput CURRENTCHANNELNAME;
        Crestron.Logos.SplusObjects.StringInput CURRENTCHANNELCATEGORY;
        Crestron.Logos.SplusObjects.StringInput CURRENTSONG;
        Crestron.Logos.SplusObjects.StringInput CURRENTARTIST;
        Crestron.Logos.SplusObjects.StringInput CURRENTCOMPOSER;
        Crestron.Logos.SplusObjects.DigitalOutput READY;
        Crestron.Logos.SplusObjects.DigitalOutput TUNE_DOWN;
        Crestron.Logos.SplusObjects.DigitalOutput TUNE_UP;
        Crestron.Logos.SplusObjects.DigitalOutput PREVIOUS_PRESET;
        Crestron.Logos.SplusObjects.DigitalOutput NEXT_PRESET;
        Crestron.Logos.SplusObjects.DigitalOutput CATEGORY_UP;
        Crestron.Logos.SplusObjects.DigitalOutput CATEGORY_DOWN;
        Crestron.Logos.SplusObjects.StringOutput TO_MEDIA_PLAYER;
        /// <summary>
        /// SEMAPHORE is 1 while HANDLESSHARPGUIDERESPONSE drains GUIDEDATA. A call that arrives in
        /// the meantime only appends its text. The running loop then parses that text, because it
        /// checks for a carriage return again on every pass.
        /// </summary>
        ushort SEMAPHORE = 0;
        /// <summary>
        /// Menu state. 20 is the main menu, 29 the waiting screen, 21 categories, 22 presets, 23
        /// and 24 the two channel lists (both titled Channels) and 25 the channels of one category.
        /// Most handlers branch on this value, and count and completion replies are dropped unless
        /// they match it.
        /// </summary>
        ushort SCROLLMODE = 0;
        /// <summary>
        /// Set to 1 by both count parsers. It is the start index of the first page, and in mode 22
        /// (SCROLLINDEX - 1) is added to preset numbers, which adds 0 with that value.
        /// </summary>
        ushort SCROLLINDEX = 0;
        /// <summary>
        /// The total number of items the tuner reported for the current list. UPDATELIST checks
        /// every page against it, and GETADDITIONALITEMS stops paging once it is reached.
        /// </summary>
        ushort SCROLLMAX = 0;
        /// <summary>
        /// The category index chosen in mode 21. It is sent in the function 35 request and appended
        /// as the fifth field of the mode 25 row request.
        /// </summary>
        ushort LASTCATEGORYSELECTED = 0;
        /// <summary>
        /// Nonzero while a PIN is awaited, and LINESELECTED ignores selections during that time.
        /// When PAGEREQUESTINGPIN is 1 it holds the selected line number. When it is 2 it holds the
        /// keypad channel number.
        /// </summary>
        ushort WAITINGFORPIN = 0;
        /// <summary>
        /// 0 means no PIN flow. 1 means the PIN was asked for a list line. 2 means it was asked
        /// after a direct-tune reply (code 36). PINCORRECT uses it to decide what to send once the
        /// PIN matches.
        /// </summary>
        ushort PAGEREQUESTINGPIN = 0;
        /// <summary>
        /// One-based per-row values indexed by list position, 256 slots. PARSECHANNELDATA fills
        /// them, LINESELECTED reads the chosen line, and property lines match against them. A
        /// stored index of 256 means the row's text fields are not overwritten.
        /// </summary>
        ushort [] SCROLLLISTINDEX;
        /// <summary>
        /// Per-row status numbers. If the value with bit 4 set is present, LINESELECTED asks for a
        /// PIN instead of sending the tune request in modes 22, 24 and 25.
        /// </summary>
        ushort [] SCROLLLISTSTATUS;
        /// <summary>
        /// Low 16 bits of the last line number passed to MENULINESELECTED outside modes 20 and 29.
        /// </summary>
        ushort SELECTEDLINE = 0;
        /// <summary>
        /// The channel typed for direct tune. It is kept so a code 36 reply asking for a PIN can
        /// send it later through PINCORRECT.
        /// </summary>
        ushort KEYPADCHANNELREQUESTED = 0;
        /// <summary>
        /// Low 16 bits of the preset number handled by the last store, select or clear call. It is
        /// nonzero only when a request was sent.
        /// </summary>
        ushort PRESETMODIFIED = 0;
        /// <summary>
        /// Stays 0 until FINISHINITIALIZATION has run to its last step, so TUNERREADY edges do
        /// nothing before the menu objects are set up.
        /// </summary>
        ushort INITIALIZED = 0;
        /// <summary>
        /// Per-row text, 256 slots each, allocated in LogosSplusInitialize. The name, category,
        /// song, artist and composer arrays are filled by PARSECHANNELDATA and by property lines.
        /// Slot n holds list position n, so menu row r shows slot r + 1.
        /// </summary>
        CrestronString[] SCROLLLISTCHANNELNUMBER__DOLLAR__;
        CrestronString[] SCROLLLISTCHANNELNAME__DOLLAR__;
        CrestronString[] SCROLLLISTCHANNELCATEGORY__DOLLAR__;
        CrestronString[] SCROLLLISTCHANNELSONG__DOLLAR__;
        CrestronString[] SCROLLLISTCHANNELARTIST__DOLLAR__;
        CrestronString[] SCROLLLISTCHANNELCOMPOSER__DOLLAR__;
        CrestronString[] SCROLLLISTINDEX__DOLLAR__;
        /// <summary>
        /// Receive buffer of up to 65534 characters. Reply text is appended here, and MYREMOVE
        /// takes complete carriage-return-ended lines off its front.
        /// </summary>
        CrestronString GUIDEDATA;
        /// <summary>
        /// The four helper objects are created in LogosSimplSharpInitialize. REGDELEGATES and
        /// FINISHINITIALIZATION dereference them, so both rely on that having run first.
        /// </summary>
        Satellite_Radio_v2.SiriusXM MYSIRIUS;
        Satellite_Radio_v2.SiriusXMMenu MYSIRIUSMENU;
        Satellite_Radio_v2.InitializeSiriusXM INITSIRIUS;
        /// <summary>
        /// Sends every guide request and calls HANDLESSHARPGUIDERESPONSE with reply text through
        /// the delegate set in REGDELEGATES.
        /// </summary>
        Crestron.SatelliteRadioComInterface.SiriusXMUIInterface MYHWCONNECTION;
        /// <summary>
        /// Start position and row count of the latest row request. PARSECHANNELDATA offsets row
        /// positions by the index, UPDATELIST renders exactly this range, and GETADDITIONALITEMS
        /// starts the next page just after it.
        /// </summary>
        ushort LASTREQUESTINDEX = 0;
        ushort LASTREQUESTSIZE = 0;
        /// <summary>
        /// Callback for the 60 second wait that FunctionMain creates when
        /// WaitForInitializationComplete fails.
        /// </summary>
        private Crestron.Logos.SplusObjects.SplusObject.WaitFunction __SPLS_TMPVAR__WAITLABEL_3___Callback;
        private SplusNVRAM _SplusNVRAM;
        /// <summary>
        /// Runs on the falling edge of NOW_PLAYING_INFO_CHANGED, not the rising one, and rebuilds
        /// the now-playing text from the CURRENT* inputs.
        /// </summary>
        object NOW_PLAYING_INFO_CHANGED_OnRelease_0 ( Object __EventInfo__ )
        
            { 
            try
            {
                SignalEventArgs __SPlusSEA = (SignalEventArgs)__EventInfo__;
                SplusExecutionContext __context__ = SplusThreadStartCode(__SPlusSEA);
                
                 
                __context__.SourceCodeLine = 1264;
                POPULATENOWPLAYINGINFO (  __context__  ) ; 
                
                
            }
            catch(Exception __e__)
            { 
                ObjectCatchHandler(__e__); 
            }
            finally
            {
                ObjectFinallyHandler( __EventInfo__ );
                
            }
            return this;
            }
            
        /// <summary>
        /// Rising edge of TUNERREADY. After initialization it clears the menu, refreshes the
        /// now-playing text, shows the three-item main menu and dismisses any status message.
        /// Before INITIALIZED is set the edge is ignored, because FINISHINITIALIZATION reads
        /// TUNERREADY itself.
        /// </summary>
        object TUNERREADY_OnPush_1 ( Object __EventInfo__ )
        
            { 
            try
            {
                SignalEventArgs __SPlusSEA = (SignalEventArgs)__EventInfo__;
                SplusExecutionContext __context__ = SplusThreadStartCode(__SPlusSEA);
                
                 
                __context__.SourceCodeLine = 1270;
                if ( Functions.TestForTrue  ( ( INITIALIZED)  ) ) 
                    { 
                    __context__.SourceCodeLine = 1272;
                    MYSIRIUSMENU . TriggerClearEvent ( ) ; 
                    __context__.SourceCodeLine = 1273;
                    POPULATENOWPLAYINGINFO (  __context__  ) ; 
                    __context__.SourceCodeLine = 1274;
                    // Level, SCROLLMODE and ItemCnt must be set before UPDATELIST. UPDATELIST
                    // writes nothing while ItemCnt is 0 and picks its rows by SCROLLMODE.
                    MYSIRIUSMENU . Level = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 1275;
                    SCROLLMODE = (ushort) ( 20 ) ; 
                    __context__.SourceCodeLine = 1276;
                    MYSIRIUSMENU . ItemCnt = (int) ( 3 ) ; 
                    __context__.SourceCodeLine = 1277;
                    MYSIRIUSMENU . Title = (string)  ("Main Menu") ; 
                    __context__.SourceCodeLine = 1278;
                    UPDATELIST (  __context__  ) ; 
                    __context__.SourceCodeLine = 1280;
                    // An empty message with the last argument 0 dismisses whatever status message
                    // is showing.
                    MYSIRIUS . TriggerStatusMsgEvent ( "" , (ushort) ( 0 ) , (string)  ("confirmation") , (ushort) ( 0 ) ) ; 
                    __context__.SourceCodeLine = 1281;
                    MYSIRIUS . TriggerStateChangedEvent ( ) ; 
                    __context__.SourceCodeLine = 1282;
                    MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
                    } 
                
                
            }
            catch(Exception __e__)
            { 
                ObjectCatchHandler(__e__); 
            }
            finally
            {
                ObjectFinallyHandler( __EventInfo__ );
                
            }
            return this;
            }
            
        /// <summary>
        /// Falling edge of TUNERREADY. After initialization it replaces the menu with the
        /// single-row waiting screen (mode 29) and shows a button-less Downloading Channel Guide
        /// message.
        /// </summary>
        object TUNERREADY_OnRelease_2 ( Object __EventInfo__ )
        
            { 
            try
            {
                SignalEventArgs __SPlusSEA = (SignalEventArgs)__EventInfo__;
                SplusExecutionContext __context__ = SplusThreadStartCode(__SPlusSEA);
                
                 
                __context__.SourceCodeLine = 1290;
                if ( Functions.TestForTrue  ( ( INITIALIZED)  ) ) 
                    { 
                    __context__.SourceCodeLine = 1292;
                    MYSIRIUSMENU . TriggerClearEvent ( ) ; 
                    __context__.SourceCodeLine = 1293;
                    MYSIRIUSMENU . Level = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 1294;
                    SCROLLMODE = (ushort) ( 29 ) ; 
                    __context__.SourceCodeLine = 1295;
                    MYSIRIUSMENU . ItemCnt = (int) ( 1 ) ; 
                    __context__.SourceCodeLine = 1296;
                    MYSIRIUSMENU . Title = (string)  ("") ; 
                    __context__.SourceCodeLine = 1297;
                    UPDATELIST (  __context__  ) ; 
                    __context__.SourceCodeLine = 1299;
                    // All five button labels are blanked so the downloading message offers no
                    // buttons.
                    MYSIRIUS . AssignStatusMsgButtons ( "" , "" , "" , "" , "" ) ; 
                    __context__.SourceCodeLine = 1300;
                    MYSIRIUS . TriggerStatusMsgEvent ( "Downloading Channel Guide..." , (ushort) ( 0 ) , (string)  ("confirmation") , (ushort) ( 1 ) ) ; 
                    __context__.SourceCodeLine = 1301;
                    MYSIRIUS . TriggerStateChangedEvent ( ) ; 
                    __context__.SourceCodeLine = 1302;
                    MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
                    } 
                
                
            }
            catch(Exception __e__)
            { 
                ObjectCatchHandler(__e__); 
            }
            finally
            {
                ObjectFinallyHandler( __EventInfo__ );
                
            }
            return this;
            }
            
        /// <summary>
        /// Connects to the hardware when the module is registered. With EQUIPID 0 no connect is
        /// tried and TEMPSUCCEED stays 0, so READY goes low. Otherwise READY takes Connect's result
        /// cast to ushort.
        /// </summary>
        object HWMODULEREGISTERED_OnPush_3 ( Object __EventInfo__ )
        
            { 
            try
            {
                SignalEventArgs __SPlusSEA = (SignalEventArgs)__EventInfo__;
                SplusExecutionContext __context__ = SplusThreadStartCode(__SPlusSEA);
                
                    ushort TEMPSUCCEED = 0;
                    
                
                __context__.SourceCodeLine = 1311;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( EQUIPID  .UshortValue > 0 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 1312;
                    TEMPSUCCEED = (ushort) ( MYHWCONNECTION.Connect( EQUIPID  .IntValue) ) ; 
                    }
                
                __context__.SourceCodeLine = 1314;
                READY  .Value = (ushort) ( TEMPSUCCEED ) ; 
                
                
            }
            catch(Exception __e__)
            { 
                ObjectCatchHandler(__e__); 
            }
            finally
            {
                ObjectFinallyHandler( __EventInfo__ );
                
            }
            return this;
            }
            
        /// <summary>
        /// Forwards media-player text into INITSIRIUS. Text going the other way leaves through
        /// SENDSTREAM, which REGDELEGATES wires to INITSIRIUS.MessageOut.
        /// </summary>
        object FROM_MEDIA_PLAYER_OnChange_4 ( Object __EventInfo__ )
        
            { 
            try
            {
                SignalEventArgs __SPlusSEA = (SignalEventArgs)__EventInfo__;
                SplusExecutionContext __context__ = SplusThreadStartCode(__SPlusSEA);
                
                 
                __context__.SourceCodeLine = 1320;
                INITSIRIUS . MessageIn ( FROM_MEDIA_PLAYER .ToString() ) ; 
                
                
            }
            catch(Exception __e__)
            { 
                ObjectCatchHandler(__e__); 
            }
            finally
            {
                ObjectFinallyHandler( __EventInfo__ );
                
            }
            return this;
            }
            
        
    /// <summary>
    /// Writes rows into MYSIRIUSMENU for the current SCROLLMODE. Menu rows are zero-based and the
    /// SCROLLLIST* slots one-based, so row X reads slot X + 1. For the guide lists only the range
    /// of the last row request is written. Nothing is written while ItemCnt is 0, and modes outside
    /// 20 to 25 and 29 write nothing.
    /// </summary>
    private void UPDATELIST (  SplusExecutionContext __context__ )
        { 
        
            {
            ushort X = 0;
            
            CrestronString [] SCROLLITEM;
            // Four 20-character scratch strings, of which the main menu uses three.
            SCROLLITEM  = new CrestronString[ 4 ];
            for( uint i = 0; i < 4; i++ )
            {
                SCROLLITEM [i] = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 20, this );
            }
            
            CrestronString TMPSTR;
            TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
            
            
            __context__.SourceCodeLine = 145;
            // A request that started at position 1 begins a new list, so the old rows are cleared.
            // Later pages from GETADDITIONALITEMS start above 1 and add rows below the ones
            // already shown.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( LASTREQUESTINDEX == 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 147;
                MYSIRIUSMENU . ClearList ( ) ; 
                }
            
            __context__.SourceCodeLine = 150;
            // The low word of ItemCnt is used. A count of 0, such as right after INITSCROLLLIST,
            // leaves the menu untouched.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.LowWord( (uint) ( MYSIRIUSMENU.ItemCnt ) ) > 0 ))  ) ) 
                { 
                __context__.SourceCodeLine = 152;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 29 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 154;
                    // The waiting screen shows one fixed row at index 0.
                    MYSIRIUSMENU . SetMenuListItem ( (int) ( 0 ) , "Downloading Channel Guide" , "" , "" , (ushort) ( 1 ) ) ; 
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 157;
                    // Main menu. MENULINESELECTED later compares the selected row's text with
                    // these exact labels, so they must stay in step with it.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 20 ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 159;
                        SCROLLITEM [ 0 ] . UpdateValue ( "Presets"  ) ; 
                        __context__.SourceCodeLine = 160;
                        SCROLLITEM [ 1 ] . UpdateValue ( "Categories"  ) ; 
                        __context__.SourceCodeLine = 161;
                        SCROLLITEM [ 2 ] . UpdateValue ( "Channels"  ) ; 
                        __context__.SourceCodeLine = 163;
                        ushort __FN_FORSTART_VAL__1 = (ushort) ( 0 ) ;
                        ushort __FN_FOREND_VAL__1 = (ushort) ( 2 ) ;
                        int __FN_FORSTEP_VAL__1 = (int)1; 
                        // The loop variable X steps 0, 1, 2 and fills rows 0 to 2 with the three
                        // labels.
                        for ( X  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (X  >= __FN_FORSTART_VAL__1) && (X  <= __FN_FOREND_VAL__1) ) : ( (X  <= __FN_FORSTART_VAL__1) && (X  >= __FN_FOREND_VAL__1) ) ; X  += (ushort)__FN_FORSTEP_VAL__1) 
                            { 
                            __context__.SourceCodeLine = 165;
                            MYSIRIUSMENU . SetMenuListItem ( (int) ( X ) , SCROLLITEM[ X ] .ToString(), "" , "" , (ushort) ( 1 ) ) ; 
                            __context__.SourceCodeLine = 163;
                            } 
                        
                        }
                    
                    else 
                        {
                        __context__.SourceCodeLine = 168;
                        // Channel lists (modes 23, 24 and 25) show the name plus an
                        // artist-and-song subline.
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 23 || SCROLLMODE == 24 || SCROLLMODE == 25 ) ) ) ) 
                            { 
                            __context__.SourceCodeLine = 170;
                            // The request range must end at or before SCROLLMAX. Worked example:
                            // index 81, size 70, SCROLLMAX 150 gives 150 <= 150, so rows 80 to 149
                            // are filled from slots 81 to 150. A range ending past SCROLLMAX
                            // raises user error 12 and writes no rows.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (LASTREQUESTINDEX + LASTREQUESTSIZE) - 1 <= SCROLLMAX ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 172;
                                ushort __FN_FORSTART_VAL__2 = (ushort) ( (LASTREQUESTINDEX - 1) ) ;
                                ushort __FN_FOREND_VAL__2 = (ushort) ( (LASTREQUESTINDEX + LASTREQUESTSIZE) - 2 ) ;
                                int __FN_FORSTEP_VAL__2 = (int)1; 
                                for ( X  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (X  >= __FN_FORSTART_VAL__2) && (X  <= __FN_FOREND_VAL__2) ) : ( (X  <= __FN_FORSTART_VAL__2) && (X  >= __FN_FOREND_VAL__2) ) ; X  += (ushort)__FN_FORSTEP_VAL__2) 
                                    { 
                                    __context__.SourceCodeLine = 174;
                                    // When both artist and song are empty the joined text is
                                    // exactly " - ".
                                    TMPSTR  .UpdateValue ( SCROLLLISTCHANNELARTIST__DOLLAR__ [ Functions.ToInt32( ( (X) + 1) ) ]  + " - " + SCROLLLISTCHANNELSONG__DOLLAR__ [ Functions.ToInt32( ( (X) + 1) ) ]  ) ; 
                                    __context__.SourceCodeLine = 176;
                                    // In that case only the channel name is shown, with an empty
                                    // subline, rather than a bare dash.
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TMPSTR  == " - " ))  ) ) 
                                        {
                                        __context__.SourceCodeLine = 177;
                                        MYSIRIUSMENU . SetMenuListItem ( (int) ( X ) , SCROLLLISTCHANNELNAME__DOLLAR__[ Functions.ToInt32( ( X  + 1) ) ] .ToString(), "" , "" , (ushort) ( 1 ) ) ; 
                                        }
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 179;
                                        MYSIRIUSMENU . SetMenuListItem ( (int) ( X ) , SCROLLLISTCHANNELNAME__DOLLAR__[ Functions.ToInt32( ( X  + 1) ) ] .ToString(), TMPSTR .ToString(), "" , (ushort) ( 1 ) ) ; 
                                        }
                                    
                                    __context__.SourceCodeLine = 172;
                                    } 
                                
                                } 
                            
                            else 
                                {
                                __context__.SourceCodeLine = 185;
                                GenerateUserError( "Menu items requested go beyond the total size of the list. Code: 12" ) ;
                                }
                            
                            }
                        
                        else 
                            {
                            __context__.SourceCodeLine = 188;
                            // Presets (mode 22) use the same range check, error code and row
                            // rendering as the channel lists. Their names already carry the N.
                            // prefix set by PARSECHANNELDATA.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 22 ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 190;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (LASTREQUESTINDEX + LASTREQUESTSIZE) - 1 <= SCROLLMAX ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 192;
                                    ushort __FN_FORSTART_VAL__3 = (ushort) ( (LASTREQUESTINDEX - 1) ) ;
                                    ushort __FN_FOREND_VAL__3 = (ushort) ( (LASTREQUESTINDEX + LASTREQUESTSIZE) - 2 ) ;
                                    int __FN_FORSTEP_VAL__3 = (int)1; 
                                    for ( X  = __FN_FORSTART_VAL__3; (__FN_FORSTEP_VAL__3 > 0)  ? ( (X  >= __FN_FORSTART_VAL__3) && (X  <= __FN_FOREND_VAL__3) ) : ( (X  <= __FN_FORSTART_VAL__3) && (X  >= __FN_FOREND_VAL__3) ) ; X  += (ushort)__FN_FORSTEP_VAL__3) 
                                        { 
                                        __context__.SourceCodeLine = 195;
                                        TMPSTR  .UpdateValue ( SCROLLLISTCHANNELARTIST__DOLLAR__ [ Functions.ToInt32( ( (X) + 1) ) ]  + " - " + SCROLLLISTCHANNELSONG__DOLLAR__ [ Functions.ToInt32( ( (X) + 1) ) ]  ) ; 
                                        __context__.SourceCodeLine = 197;
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TMPSTR  == " - " ))  ) ) 
                                            {
                                            __context__.SourceCodeLine = 198;
                                            MYSIRIUSMENU . SetMenuListItem ( (int) ( X ) , SCROLLLISTCHANNELNAME__DOLLAR__[ Functions.ToInt32( ( X  + 1) ) ] .ToString(), "" , "" , (ushort) ( 1 ) ) ; 
                                            }
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 200;
                                            MYSIRIUSMENU . SetMenuListItem ( (int) ( X ) , SCROLLLISTCHANNELNAME__DOLLAR__[ Functions.ToInt32( ( X  + 1) ) ] .ToString(), TMPSTR .ToString(), "" , (ushort) ( 1 ) ) ; 
                                            }
                                        
                                        __context__.SourceCodeLine = 192;
                                        } 
                                    
                                    } 
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 205;
                                    GenerateUserError( "Menu items requested go beyond the total size of the list. Code: 12" ) ;
                                    }
                                
                                }
                            
                            else 
                                {
                                __context__.SourceCodeLine = 208;
                                // Categories (mode 21) show only the category name from each slot.
                                // A range past SCROLLMAX raises error code 13.
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 21 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 210;
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (LASTREQUESTINDEX + LASTREQUESTSIZE) - 1 <= SCROLLMAX ))  ) ) 
                                        { 
                                        __context__.SourceCodeLine = 212;
                                        ushort __FN_FORSTART_VAL__4 = (ushort) ( (LASTREQUESTINDEX - 1) ) ;
                                        ushort __FN_FOREND_VAL__4 = (ushort) ( (LASTREQUESTINDEX + LASTREQUESTSIZE) - 2 ) ;
                                        int __FN_FORSTEP_VAL__4 = (int)1; 
                                        for ( X  = __FN_FORSTART_VAL__4; (__FN_FORSTEP_VAL__4 > 0)  ? ( (X  >= __FN_FORSTART_VAL__4) && (X  <= __FN_FOREND_VAL__4) ) : ( (X  <= __FN_FORSTART_VAL__4) && (X  >= __FN_FOREND_VAL__4) ) ; X  += (ushort)__FN_FORSTEP_VAL__4) 
                                            { 
                                            __context__.SourceCodeLine = 214;
                                            MYSIRIUSMENU . SetMenuListItem ( (int) ( X ) , SCROLLLISTCHANNELCATEGORY__DOLLAR__[ Functions.ToInt32( ( X  + 1) ) ] .ToString(), "" , "" , (ushort) ( 1 ) ) ; 
                                            __context__.SourceCodeLine = 212;
                                            } 
                                        
                                        } 
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 219;
                                        GenerateUserError( "Menu items requested go beyond the total size of the list. Code: 13" ) ;
                                        }
                                    
                                    }
                                
                                }
                            
                            }
                        
                        }
                    
                    }
                
                }
            
            
            }
            
        }
        
    /// <summary>
    /// Starts a new guide list. It clears any pending PIN flow, switches SCROLLMODE, zeroes
    /// SCROLLMAX and sends the count request MODULEID|function|||CR. For example, MODULEID 5 with
    /// function 31 sends "5|31|||\r". The dispatcher accepts count codes 31 to 34 only in modes 21
    /// to 24 respectively, matching the pairs the SCROLL* methods pass in.
    /// </summary>
    private void INITSCROLLLIST (  SplusExecutionContext __context__, ushort SCROLLTYPE , ushort SCROLLFUNCTION ) 
        { 
        CrestronString TMPSTR;
        TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
        
        
        __context__.SourceCodeLine = 229;
        // Opening a list ends any PIN flow, so WAITINGFORPIN no longer blocks LINESELECTED and a
        // later PINCORRECT sends nothing.
        WAITINGFORPIN = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 230;
        PAGEREQUESTINGPIN = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 231;
        SCROLLMODE = (ushort) ( SCROLLTYPE ) ; 
        __context__.SourceCodeLine = 232;
        // SCROLLMAX is zeroed until the count reply arrives, so property lines scan no slots in
        // the meantime.
        SCROLLMAX = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 234;
        TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( SCROLLFUNCTION ) ).ToString( "d" ) + "|||\x0D" + ""  ) ; 
        __context__.SourceCodeLine = 235;
        MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
        
        }
        
    /// <summary>
    /// Reads a list size from a count reply and requests every row at once, with no paging.
    /// Example: "5|31|42|\r" has its first bar at 2 (MARKER1), the next bar at 5, and Mid(RX, 6, 3)
    /// = "42|" gives SCROLLMAX 42. The method then sends "5|21|42|1|\r" for 42 rows from position
    /// 1.
    /// </summary>
    private void PARSENUMBEROFRECORDS (  SplusExecutionContext __context__, CrestronString RX , ushort MARKER1 ) 
        { 
        ushort POS1 = 0;
        
        CrestronString TMPSTR;
        TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
        
        
        __context__.SourceCodeLine = 244;
        // MARKER1 is the bar after the module ID. The count follows the bar that ends the reply
        // code.
        POS1 = (ushort) ( Functions.Find( "|" , RX , (MARKER1 + 1) ) ) ; 
        __context__.SourceCodeLine = 245;
        // At most three characters are read, and Atoi stops at the first non-digit, so a following
        // bar does no harm.
        SCROLLMAX = (ushort) ( Functions.Atoi( Functions.Mid( RX , (POS1 + 1) , 3 ) ) ) ; 
        __context__.SourceCodeLine = 246;
        SCROLLINDEX = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 247;
        LASTREQUESTINDEX = (ushort) ( SCROLLINDEX ) ; 
        __context__.SourceCodeLine = 248;
        // The whole list is one request, so GETADDITIONALITEMS finds LASTREQUESTINDEX +
        // LASTREQUESTSIZE - 1 equal to SCROLLMAX and sends no further pages.
        LASTREQUESTSIZE = (ushort) ( SCROLLMAX ) ; 
        __context__.SourceCodeLine = 250;
        // Row request layout: module ID, SCROLLMODE as the function, row count, start position,
        // then an empty field and a carriage return.
        TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( SCROLLMODE ) ).ToString( "d" ) + "|" + ((ushort)( SCROLLMAX ) ).ToString( "d" ) + "|" + ((ushort)( SCROLLINDEX ) ).ToString( "d" ) + "|\x0D" + ""  ) ; 
        __context__.SourceCodeLine = 252;
        MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
        __context__.SourceCodeLine = 254;
        // While a preset save is pending, the menu's item count is left as it is. This is the
        // refresh that follows a preset change from a CMD 60 line or a held item.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( MYSIRIUS.SavePresetPending != 1 ))  ) ) 
            { 
            __context__.SourceCodeLine = 256;
            MYSIRIUSMENU . ItemCnt = (int) ( SCROLLMAX ) ; 
            }
        
        
        }
        
    /// <summary>
    /// Handles a count reply for channel lists. In mode 25 the whole category is requested at once,
    /// with LASTCATEGORYSELECTED appended. The other modes read the count between the next two '|'
    /// and request at most 80 items per page. GETADDITIONALITEMS fetches the rest.
    /// </summary>
    private void PARSENUMBEROFCHANNELS (  SplusExecutionContext __context__, CrestronString RX , ushort MARKER1 ) 
        { 
        ushort POS1 = 0;
        ushort POS2 = 0;
        
        CrestronString TMPSTR;
        TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
        
        
        __context__.SourceCodeLine = 268;
        // POS1 is the bar after the reply code and POS2 the bar after the count.
        POS1 = (ushort) ( Functions.Find( "|" , RX , (MARKER1 + 1) ) ) ; 
        __context__.SourceCodeLine = 269;
        POS2 = (ushort) ( Functions.Find( "|" , RX , (POS1 + 1) ) ) ; 
        __context__.SourceCodeLine = 272;
        // Mode 25 reads three characters and asks for the whole category at once. The request ends
        // with LASTCATEGORYSELECTED instead of an empty field, e.g. "5|25|12|1|7\r" for 12
        // channels of category 7.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 25 ))  ) ) 
            { 
            __context__.SourceCodeLine = 274;
            SCROLLMAX = (ushort) ( Functions.Atoi( Functions.Mid( RX , (POS1 + 1) , 3 ) ) ) ; 
            __context__.SourceCodeLine = 275;
            SCROLLINDEX = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 276;
            LASTREQUESTINDEX = (ushort) ( SCROLLINDEX ) ; 
            __context__.SourceCodeLine = 277;
            LASTREQUESTSIZE = (ushort) ( SCROLLMAX ) ; 
            __context__.SourceCodeLine = 278;
            TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( SCROLLMODE ) ).ToString( "d" ) + "|" + ((ushort)( SCROLLMAX ) ).ToString( "d" ) + "|" + ((ushort)( SCROLLINDEX ) ).ToString( "d" ) + "|" + ((ushort)( LASTCATEGORYSELECTED ) ).ToString( "d" ) + "\x0D" + ""  ) ; 
            __context__.SourceCodeLine = 279;
            MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
            }
        
        else 
            {
            __context__.SourceCodeLine = 283;
            // The count is the text between POS1 and POS2. Example: "5|33|150|\r" gives POS1 5 and
            // POS2 9, so Mid(RX, 6, 3) = "150".
            SCROLLMAX = (ushort) ( Functions.Atoi( Functions.Mid( RX , (POS1 + 1) , (POS2 - POS1) - 1 ) ) ) ; 
            __context__.SourceCodeLine = 284;
            SCROLLINDEX = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 285;
            // With 80 or more rows only the first 80 are requested, and GETADDITIONALITEMS
            // requests the rest in later pages. 150 gives a first page of 1 to 80, while 42 is
            // fetched whole.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMAX >= 80 ))  ) ) 
                { 
                __context__.SourceCodeLine = 287;
                LASTREQUESTINDEX = (ushort) ( SCROLLINDEX ) ; 
                __context__.SourceCodeLine = 288;
                LASTREQUESTSIZE = (ushort) ( 80 ) ; 
                __context__.SourceCodeLine = 289;
                TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( SCROLLMODE ) ).ToString( "d" ) + "|" + ((ushort)( 80 ) ).ToString( "d" ) + "|" + ((ushort)( SCROLLINDEX ) ).ToString( "d" ) + "|\x0D" + ""  ) ; 
                __context__.SourceCodeLine = 290;
                MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 294;
                LASTREQUESTINDEX = (ushort) ( SCROLLINDEX ) ; 
                __context__.SourceCodeLine = 295;
                LASTREQUESTSIZE = (ushort) ( SCROLLMAX ) ; 
                __context__.SourceCodeLine = 296;
                TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( SCROLLMODE ) ).ToString( "d" ) + "|" + ((ushort)( SCROLLMAX ) ).ToString( "d" ) + "|" + ((ushort)( SCROLLINDEX ) ).ToString( "d" ) + "|\x0D" + ""  ) ; 
                __context__.SourceCodeLine = 297;
                MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
                }
            
            }
        
        __context__.SourceCodeLine = 302;
        // The menu count is the full list size even when only one page has been requested. Unlike
        // PARSENUMBEROFRECORDS, a pending preset save does not stop this.
        MYSIRIUSMENU . ItemCnt = (int) ( SCROLLMAX ) ; 
        
        }
        
    /// <summary>
    /// Stores one row reply in the per-row arrays. Fields after MARKER1: code, status, relative
    /// position, index, category, name, artist, song, composer, then the carriage return. Example:
    /// "5|21|0|3|20|Rock|Hits|Art|Song|Comp\r" gives bars POS1 to POS8 at 5, 7, 9, 12, 17, 22, 26,
    /// 31, status 0, position 3 and index 20.
    /// </summary>
    private void PARSECHANNELDATA (  SplusExecutionContext __context__, CrestronString TEMP , ushort MARKER1 , ref ushort [] INDEX , ref ushort [] STATUS ) 
        { 
        ushort POS1 = 0;
        ushort POS2 = 0;
        ushort POS3 = 0;
        ushort POS4 = 0;
        ushort POS5 = 0;
        ushort POS6 = 0;
        ushort POS7 = 0;
        ushort POS8 = 0;
        
        ushort YPOS = 0;
        
        
        __context__.SourceCodeLine = 319;
        // Each bar is searched from one past the previous one, so an empty field still yields two
        // adjacent positions and a zero-length Mid.
        POS1 = (ushort) ( Functions.Find( "|" , TEMP , (MARKER1 + 1) ) ) ; 
        __context__.SourceCodeLine = 320;
        POS2 = (ushort) ( Functions.Find( "|" , TEMP , (POS1 + 1) ) ) ; 
        __context__.SourceCodeLine = 321;
        POS3 = (ushort) ( Functions.Find( "|" , TEMP , (POS2 + 1) ) ) ; 
        __context__.SourceCodeLine = 322;
        POS4 = (ushort) ( Functions.Find( "|" , TEMP , (POS3 + 1) ) ) ; 
        __context__.SourceCodeLine = 323;
        POS5 = (ushort) ( Functions.Find( "|" , TEMP , (POS4 + 1) ) ) ; 
        __context__.SourceCodeLine = 324;
        POS6 = (ushort) ( Functions.Find( "|" , TEMP , (POS5 + 1) ) ) ; 
        __context__.SourceCodeLine = 325;
        POS7 = (ushort) ( Functions.Find( "|" , TEMP , (POS6 + 1) ) ) ; 
        __context__.SourceCodeLine = 326;
        POS8 = (ushort) ( Functions.Find( "|" , TEMP , (POS7 + 1) ) ) ; 
        __context__.SourceCodeLine = 327;
        // The slot is the relative position plus the page start minus 1. Position 3 on a page
        // starting at 81 lands in slot 83. On the first page (start 1) it lands in slot 3.
        YPOS = (ushort) ( (Functions.Atoi( Functions.Mid( TEMP , (POS2 + 1) , (POS3 - POS2) - 1 ) ) + LASTREQUESTINDEX) - 1 ) ; 
        // A position past the 256 slots, such as a padded row of a last page of 80, is not kept.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( YPOS >= INDEX.Length ))  ) ) 
            { 
            return ; 
            }
        
        __context__.SourceCodeLine = 328;
        // Status and index are stored before the 256 check, so even a row whose text is skipped
        // updates these two arrays.
        STATUS[ YPOS ]  = (ushort) ( Functions.Atoi( Functions.Mid( TEMP , (POS1 + 1) , (POS2 - POS1) - 1 ) ) ) ; 
        __context__.SourceCodeLine = 329;
        INDEX[ YPOS ]  = (ushort) ( Functions.Atoi( Functions.Mid( TEMP , (POS3 + 1) , (POS4 - POS3) - 1 ) ) ) ; 
        __context__.SourceCodeLine = 333;
        // An index of 256 leaves the slot's name, artist, song and composer as they were.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( INDEX[ YPOS ] != 256) )  ) ) 
            { 
            __context__.SourceCodeLine = 343;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 22 ))  ) ) 
                { 
                __context__.SourceCodeLine = 346;
                // Presets are numbered by slot. (SCROLLINDEX - 1) + YPOS equals YPOS because
                // SCROLLINDEX is 1, so slot 3 named Hits becomes "3. Hits".
                SCROLLLISTCHANNELNAME__DOLLAR__ [ YPOS] . UpdateValue ( ((ushort)( (SCROLLINDEX - 1) + YPOS )).ToString("d") + ". " + Functions.Mid( TEMP , (POS5 + 1) , (POS6 - POS5) - 1 )  ) ; 
                } 
            
            else 
                {
                __context__.SourceCodeLine = 349;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 21 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 352;
                    // Categories store the bare name and the category field. UPDATELIST renders
                    // the category array in this mode.
                    SCROLLLISTCHANNELNAME__DOLLAR__ [ YPOS] . UpdateValue ( Functions.Mid( TEMP , (POS5 + 1) , (POS6 - POS5) - 1 )  ) ; 
                    __context__.SourceCodeLine = 353;
                    SCROLLLISTCHANNELCATEGORY__DOLLAR__ [ YPOS] . UpdateValue ( Functions.Mid( TEMP , (POS4 + 1) , (POS5 - POS4) - 1 )  ) ; 
                    }
                
                else 
                    { 
                    __context__.SourceCodeLine = 360;
                    // Channel lists prefix the name with the stored index, so the example row
                    // becomes "20. Hits".
                    SCROLLLISTCHANNELNAME__DOLLAR__ [ YPOS] . UpdateValue ( (INDEX[ YPOS ]).ToString("d") + ". " + Functions.Mid( TEMP , (POS5 + 1) , (POS6 - POS5) - 1 )  ) ; 
                    }
                
                }
            
            __context__.SourceCodeLine = 364;
            // Artist, song and composer are stored for every mode, categories included.
            SCROLLLISTCHANNELARTIST__DOLLAR__ [ YPOS] . UpdateValue ( Functions.Mid( TEMP , (POS6 + 1) , (POS7 - POS6) - 1 )  ) ; 
            __context__.SourceCodeLine = 365;
            SCROLLLISTCHANNELSONG__DOLLAR__ [ YPOS] . UpdateValue ( Functions.Mid( TEMP , (POS7 + 1) , (POS8 - POS7) - 1 )  ) ; 
            __context__.SourceCodeLine = 366;
            // The last field runs to the end of the line less one character, which drops the
            // carriage return kept by MYREMOVE. In the example, Length 36 minus POS8 31 minus 1
            // gives 4 characters, "Comp".
            SCROLLLISTCHANNELCOMPOSER__DOLLAR__ [ YPOS] . UpdateValue ( Functions.Mid( TEMP , (POS8 + 1) , (Functions.Length( TEMP ) - POS8) - 1 )  ) ; 
            } 
        
        
        }
        
    /// <summary>
    /// Opens the category list: menu level 2, title Categories, mode 21, count function 31.
    /// </summary>
    private void SCROLLCATEGORIES (  SplusExecutionContext __context__ ) 
        { 
        __context__.SourceCodeLine = 372;
        MYSIRIUSMENU . Level = (ushort) ( 2 ) ; 
        __context__.SourceCodeLine = 373;
        MYSIRIUSMENU . Title = ("Categories") ; 
        __context__.SourceCodeLine = 374;
        INITSCROLLLIST (  __context__ , (ushort)( 21 ), (ushort)( 31 )) ; 
        
        }
        
    /// <summary>
    /// Opens the channel list of mode 24 with count function 34. MENULINESELECTED uses it for the
    /// Channels item.
    /// </summary>
    private void SCROLLUSERCHANNELS (  SplusExecutionContext __context__ ) 
        { 
        __context__.SourceCodeLine = 380;
        MYSIRIUSMENU . Level = (ushort) ( 2 ) ; 
        __context__.SourceCodeLine = 381;
        MYSIRIUSMENU . Title = ("Channels") ; 
        __context__.SourceCodeLine = 382;
        INITSCROLLLIST (  __context__ , (ushort)( 24 ), (ushort)( 34 )) ; 
        
        }
        
    /// <summary>
    /// Opens the channel list of mode 23 with count function 33. Its rows can be tuned without a
    /// status check in LINESELECTED.
    /// </summary>
    private void SCROLLALLCHANNELS (  SplusExecutionContext __context__ ) 
        { 
        __context__.SourceCodeLine = 388;
        MYSIRIUSMENU . Level = (ushort) ( 2 ) ; 
        __context__.SourceCodeLine = 389;
        MYSIRIUSMENU . Title = ("Channels") ; 
        __context__.SourceCodeLine = 390;
        INITSCROLLLIST (  __context__ , (ushort)( 23 ), (ushort)( 33 )) ; 
        
        }
        
    /// <summary>
    /// Opens the presets list: mode 22, count function 32. The CMD 60 path calls INITSCROLLLIST
    /// with the same pair directly to refresh after a preset change.
    /// </summary>
    private void SCROLLPRESETS (  SplusExecutionContext __context__ ) 
        { 
        __context__.SourceCodeLine = 396;
        MYSIRIUSMENU . Level = (ushort) ( 2 ) ; 
        __context__.SourceCodeLine = 397;
        MYSIRIUSMENU . Title = ("Presets") ; 
        __context__.SourceCodeLine = 398;
        INITSCROLLLIST (  __context__ , (ushort)( 22 ), (ushort)( 32 )) ; 
        
        }
        
    /// <summary>
    /// Requests the next page of the current list when the menu asks for more. Example with
    /// SCROLLMAX 150 after page 1 to 80: YPOS is 80, and 80 + 80 &gt; 150, so it asks for 70 rows
    /// from 81. The next call finds YPOS 150, not below SCROLLMAX, and sends nothing.
    /// </summary>
    public void GETADDITIONALITEMS ( ) 
        { 
        CrestronString TMPSTR;
        TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
        
        ushort YPOS = 0;
        
        try
        {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 407;
        // YPOS is the last position already requested.
        YPOS = (ushort) ( (LASTREQUESTINDEX + LASTREQUESTSIZE) - 1 ) ; 
        __context__.SourceCodeLine = 408;
        // Lists fetched whole (modes 21, 22 and 25) always give YPOS equal to SCROLLMAX, so they
        // never page.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( YPOS < SCROLLMAX ))  ) ) 
            { 
            __context__.SourceCodeLine = 410;
            // A full page of 80 fits when it does not pass SCROLLMAX. With SCROLLMAX 200, pages
            // run 1 to 80, 81 to 160, then 161 to 200.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( YPOS + 80 <= SCROLLMAX ))  ) ) 
                { 
                __context__.SourceCodeLine = 412;
                LASTREQUESTINDEX = (ushort) ( YPOS + 1 ) ; 
                __context__.SourceCodeLine = 413;
                LASTREQUESTSIZE = (ushort) ( 80 ) ; 
                __context__.SourceCodeLine = 414;
                TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( SCROLLMODE ) ).ToString( "d" ) + "|" + ((ushort)( 80 ) ).ToString( "d" ) + "|" + ((ushort)( LASTREQUESTINDEX ) ).ToString( "d" ) + "|\x0D" + ""  ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 418;
                LASTREQUESTINDEX = (ushort) ( YPOS + 1 ) ; 
                __context__.SourceCodeLine = 418;
                __context__.SourceCodeLine = 419;
                // The short last page records only the remaining count, which UPDATELIST uses for
                // its range check and loop.
                LASTREQUESTSIZE = (ushort) ( SCROLLMAX - YPOS ) ; 
                __context__.SourceCodeLine = 420;
                // The request text still names 80 as the count on both branches. Only
                // LASTREQUESTSIZE records the shorter remainder.
                TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( SCROLLMODE ) ).ToString( "d" ) + "|" + ((ushort)( 80 ) ).ToString( "d" ) + "|" + ((ushort)( LASTREQUESTINDEX ) ).ToString( "d" ) + "|\x0D" + ""  ) ; 
                }
            
            __context__.SourceCodeLine = 422;
            MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
            }
        
        
        }
        finally { ObjectFinallyHandler(); }
        
        }
        
    private void LINESELECTED (  SplusExecutionContext __context__ ) 
        { 
        CrestronString TMPSTR;
        TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
        
        ushort POS1 = 0;
        
        
        __context__.SourceCodeLine = 431;
        POS1 = (ushort) ( SELECTEDLINE ) ; 
        __context__.SourceCodeLine = 432;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( WAITINGFORPIN == 0 && SELECTEDLINE > 0 ) )  ) ) 
            { 
            __context__.SourceCodeLine = 434;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 24 || SCROLLMODE == 25 ) )  ) ) 
                { 
                __context__.SourceCodeLine = 436;
                // A ushort is never below 0, so this only bounds the index at 255.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLLISTINDEX[ POS1 ] >= 0 && SCROLLLISTINDEX[ POS1 ] <= 255 ) )  ) ) 
                    { 
                    __context__.SourceCodeLine = 438;
                    // Rows with status bit 4 clear are tuned at once. Rows with it set go through
                    // the PIN prompt.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (SCROLLLISTSTATUS[ POS1 ] & 4) == 0 ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 440;
                        // Example: MODULEID 5 and stored index 20 send "5|41|20||\r".
                        TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( 41 ) ).ToString( "d" ) + "|" + ((ushort)( SCROLLLISTINDEX[ POS1 ] ) ).ToString( "d" ) + "||\x0D" + ""  ) ; 
                        __context__.SourceCodeLine = 441;
                        MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
                        } 
                    
                    else 
                        {
                        __context__.SourceCodeLine = 445;
                        // Sets up the PIN prompt. The numeric entry then reaches CHECKPIN, or
                        // PINENTRYCANCELED on cancel, through the delegates from REGDELEGATES.
                        MYSIRIUS . PinEntryPending = (ushort) ( 1 ) ; 
                        __context__.SourceCodeLine = 446;
                        MYSIRIUS . AssignStatusMsgButtons ( "Enter" , "Cancel" , "" , "" , "" ) ; 
                        __context__.SourceCodeLine = 447;
                        MYSIRIUS . TriggerStatusMsgEvent ( "Enter PIN." , (ushort) ( 60 ) , (string)  ("numeric") , (ushort) ( 1 ) ) ; 
                        __context__.SourceCodeLine = 448;
                        // The line number, not the index, is kept, so PINCORRECT can look up
                        // SCROLLLISTINDEX for it later under PAGEREQUESTINGPIN 1.
                        WAITINGFORPIN = (ushort) ( POS1 ) ; 
                        __context__.SourceCodeLine = 449;
                        PAGEREQUESTINGPIN = (ushort) ( 1 ) ; 
                        }
                    
                    } 
                
                }
            
            else 
                { 
                __context__.SourceCodeLine = 453;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 22 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 455;
                    // In presets an index of 0 is excluded, so such a line does nothing when
                    // selected.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLLISTINDEX[ POS1 ] > 0 && SCROLLLISTINDEX[ POS1 ] <= 255 ) )  ) ) 
                        { 
                        __context__.SourceCodeLine = 457;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (SCROLLLISTSTATUS[ POS1 ] & 4) == 0 ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 459;
                            TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( 41 ) ).ToString( "d" ) + "|" + ((ushort)( SCROLLLISTINDEX[ POS1 ] ) ).ToString( "d" ) + "||\x0D" + ""  ) ; 
                            __context__.SourceCodeLine = 460;
                            MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 464;
                            WAITINGFORPIN = (ushort) ( POS1 ) ; 
                            __context__.SourceCodeLine = 465;
                            MYSIRIUS . PinEntryPending = (ushort) ( 1 ) ; 
                            __context__.SourceCodeLine = 466;
                            MYSIRIUS . AssignStatusMsgButtons ( "Enter" , "Cancel" , "" , "" , "" ) ; 
                            __context__.SourceCodeLine = 467;
                            MYSIRIUS . TriggerStatusMsgEvent ( "Enter PIN." , (ushort) ( 60 ) , (string)  ("numeric") , (ushort) ( 1 ) ) ; 
                            __context__.SourceCodeLine = 468;
                            PAGEREQUESTINGPIN = (ushort) ( 1 ) ; 
                            }
                        
                        } 
                    
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 472;
                    // Mode 23 has no status check and never prompts for a PIN.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 23 ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 474;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLLISTINDEX[ POS1 ] >= 0 && SCROLLLISTINDEX[ POS1 ] <= 255 ) )  ) ) 
                            {
                            __context__.SourceCodeLine = 476;
                            TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( 41 ) ).ToString( "d" ) + "|" + ((ushort)( SCROLLLISTINDEX[ POS1 ] ) ).ToString( "d" ) + "||\x0D" + ""  ) ; 
                            __context__.SourceCodeLine = 477;
                            MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
                            }
                        
                        }
                    
                    else 
                        {
                        __context__.SourceCodeLine = 480;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 21 ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 482;
                            // Only category indexes 0 to 30 are accepted. Others leave the menu
                            // unchanged.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLLISTINDEX[ POS1 ] >= 0 && SCROLLLISTINDEX[ POS1 ] <= 30 ) )  ) ) 
                                { 
                                __context__.SourceCodeLine = 484;
                                MYSIRIUSMENU . TriggerBusyEvent ( (ushort) ( 1 ) , (ushort) ( 40 ) ) ; 
                                __context__.SourceCodeLine = 486;
                                // Switches to the channels of that category and goes down to level
                                // 3. SCROLLMAX is zeroed until the function 35 count reply arrives
                                // and PARSENUMBEROFCHANNELS handles it in mode 25.
                                SCROLLMODE = (ushort) ( 25 ) ; 
                                __context__.SourceCodeLine = 487;
                                SCROLLMAX = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 488;
                                LASTCATEGORYSELECTED = (ushort) ( SCROLLLISTINDEX[ POS1 ] ) ; 
                                __context__.SourceCodeLine = 489;
                                MYSIRIUSMENU . Level = (ushort) ( 3 ) ; 
                                __context__.SourceCodeLine = 490;
                                TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( 35 ) ).ToString( "d" ) + "|" + ((ushort)( LASTCATEGORYSELECTED ) ).ToString( "d" ) + "||\x0D" + ""  ) ; 
                                __context__.SourceCodeLine = 491;
                                MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
                                }
                            
                            }
                        
                        }
                    
                    }
                
                }
            
            }
        
        
        }
        
    /// <summary>
    /// Sends the tune request that a correct PIN unlocks. PAGEREQUESTINGPIN 1 tunes the stored
    /// index of the waiting line. PAGEREQUESTINGPIN 2 sends the keypad channel number held in
    /// WAITINGFORPIN. Both pieces of PIN state are cleared afterwards.
    /// </summary>
    private void PINCORRECT (  SplusExecutionContext __context__ ) 
        { 
        CrestronString TMPSTR;
        TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
        
        
        __context__.SourceCodeLine = 509;
        // With WAITINGFORPIN 0 nothing is sent, which includes a keypad request for channel 0.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( WAITINGFORPIN > 0 ))  ) ) 
            { 
            __context__.SourceCodeLine = 511;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( PAGEREQUESTINGPIN == 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 513;
                TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( 41 ) ).ToString( "d" ) + "|" + ((ushort)( SCROLLLISTINDEX[ WAITINGFORPIN ] ) ).ToString( "d" ) + "||\x0D" + ""  ) ; 
                __context__.SourceCodeLine = 514;
                MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 516;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( PAGEREQUESTINGPIN == 2 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 518;
                    // Here WAITINGFORPIN is the channel number itself, copied from
                    // KEYPADCHANNELREQUESTED when the code 36 reply asked for a PIN.
                    TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( 41 ) ).ToString( "d" ) + "|" + ((ushort)( WAITINGFORPIN ) ).ToString( "d" ) + "||\x0D" + ""  ) ; 
                    __context__.SourceCodeLine = 519;
                    MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
                    }
                
                }
            
            __context__.SourceCodeLine = 521;
            WAITINGFORPIN = (ushort) ( 0 ) ; 
            }
        
        __context__.SourceCodeLine = 523;
        // PAGEREQUESTINGPIN is cleared even when nothing was waiting.
        PAGEREQUESTINGPIN = (ushort) ( 0 ) ; 
        
        }
        
    /// <summary>
    /// Takes the first line off GUIDEDATA. S+ Remove returns the text up to and including the
    /// carriage return and deletes it from the buffer. The returned line still ends in the carriage
    /// return, which the field parsers allow for.
    /// </summary>
    private CrestronString MYREMOVE (  SplusExecutionContext __context__ ) 
        { 
        CrestronString TEMP1;
        TEMP1  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
        
        
        __context__.SourceCodeLine = 530;
        TEMP1  .UpdateValue ( Functions.Remove ( "\x0D" , GUIDEDATA ) ) ; 
        __context__.SourceCodeLine = 532;
        return ( TEMP1 ) ; 
        
        }
        
    /// <summary>
    /// Entry point for reply text from MYHWCONNECTION. Text is kept only while a guide list (modes
    /// 21 to 25) is open. Each complete line is parsed by its first number: 0 for property updates,
    /// MODULEID for replies to this module, and 60 for preset-change notices. Lines with other
    /// numbers are removed and dropped.
    /// </summary>
    public void HANDLESSHARPGUIDERESPONSE (  SimplSharpString GUIDERESPONSE )
        {
        try
        {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        
        ushort P1 = 0;
        ushort P2 = 0;
        ushort P3 = 0;
        ushort P4 = 0;
        ushort P5 = 0;
        ushort P6 = 0;
        ushort P7 = 0;
        ushort CMD = 0;
        ushort PROPERTYID = 0;
        ushort X = 0;
        ushort YPOS = 0;
        
        CrestronString RX;
        RX  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
        
        CrestronString TMPSTR;
        TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
        
        
        __context__.SourceCodeLine = 558;
        // In the main menu and waiting screen, incoming text is discarded rather than buffered.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 23 || SCROLLMODE == 21 || SCROLLMODE == 24 || SCROLLMODE == 22 || SCROLLMODE == 25 ) )  ) ) 
            { 
            __context__.SourceCodeLine = 560;
            GUIDEDATA  .UpdateValue ( GUIDEDATA + GUIDERESPONSE .ToString()  ) ; 
            }
        
        __context__.SourceCodeLine = 564;
        // Only one call parses at a time. A nested or overlapping call that finds SEMAPHORE set
        // returns after appending.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SEMAPHORE == 0 && ( SCROLLMODE == 23 || SCROLLMODE == 21 || SCROLLMODE == 24 || SCROLLMODE == 22 || SCROLLMODE == 25 ) ) )  ) ) 
            { 
            __context__.SourceCodeLine = 567;
            SEMAPHORE = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 568;
            // Loops until no carriage return is left, so a partial line stays in GUIDEDATA until
            // the rest of it arrives.
            while ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.Find( "\x0D" , GUIDEDATA ) > 0 ))  ) ) 
                { 
                __context__.SourceCodeLine = 571;
                RX  .UpdateValue ( MYREMOVE (  __context__  )  ) ; 
                __context__.SourceCodeLine = 575;
                // Atoi reads the line's first number, e.g. 5 from "5|21|...".
                CMD = (ushort) ( Functions.Atoi( RX ) ) ; 
                __context__.SourceCodeLine = 577;
                // Property line, e.g. "0|7|20|Art|Song|Comp|8\r". P1 to P6 are its first six bars,
                // the third field is the index to match, and the text after the sixth bar holds
                // flags.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( CMD == 0 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 579;
                    P1 = (ushort) ( Functions.Find( "|" , RX ) ) ; 
                    __context__.SourceCodeLine = 580;
                    P2 = (ushort) ( Functions.Find( "|" , RX , (P1 + 1) ) ) ; 
                    __context__.SourceCodeLine = 581;
                    P3 = (ushort) ( Functions.Find( "|" , RX , (P2 + 1) ) ) ; 
                    __context__.SourceCodeLine = 582;
                    P4 = (ushort) ( Functions.Find( "|" , RX , (P3 + 1) ) ) ; 
                    __context__.SourceCodeLine = 583;
                    P5 = (ushort) ( Functions.Find( "|" , RX , (P4 + 1) ) ) ; 
                    __context__.SourceCodeLine = 584;
                    P6 = (ushort) ( Functions.Find( "|" , RX , (P5 + 1) ) ) ; 
                    __context__.SourceCodeLine = 585;
                    // Three characters after the second bar are read. Atoi stops at a bar, so
                    // "20|" gives 20.
                    PROPERTYID = (ushort) ( Functions.Atoi( Functions.Mid( RX , (P2 + 1) , 3 ) ) ) ; 
                    __context__.SourceCodeLine = 586;
                    ushort __FN_FORSTART_VAL__5 = (ushort) ( 1 ) ;
                    ushort __FN_FOREND_VAL__5 = (ushort)SCROLLMAX;
                    int __FN_FORSTEP_VAL__5 = (int)1; 
                    // Every slot from 1 to SCROLLMAX is checked, so each row with a matching index
                    // is updated. With SCROLLMAX 0 the loop runs no passes.
                    for ( X  = __FN_FORSTART_VAL__5; (__FN_FORSTEP_VAL__5 > 0)  ? ( (X  >= __FN_FORSTART_VAL__5) && (X  <= __FN_FOREND_VAL__5) ) : ( (X  <= __FN_FORSTART_VAL__5) && (X  >= __FN_FOREND_VAL__5) ) ; X  += (ushort)__FN_FORSTEP_VAL__5) 
                        { 
                        __context__.SourceCodeLine = 588;
                        YPOS = (ushort) ( (X - 1) ) ; 
                        __context__.SourceCodeLine = 590;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLLISTINDEX[ X ] == PROPERTYID ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 592;
                            // The flags field runs from after P6 to the end less the carriage
                            // return.
                            P7 = (ushort) ( Functions.Atoi( Functions.Mid( RX , (P6 + 1) , (Functions.Length( RX ) - P6) - 1 ) ) ) ; 
                            __context__.SourceCodeLine = 594;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 24 || SCROLLMODE == 25 ) )  ) ) 
                                { 
                                __context__.SourceCodeLine = 596;
                                // In modes 24 and 25 any of flag bits 1, 2 or 8 blanks the row's
                                // text. Flags 8 gives 8 & 11 = 8, so the text is cleared.
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (P7 & 11) > 0 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 598;
                                    SCROLLLISTCHANNELARTIST__DOLLAR__ [ X] . UpdateValue ( ""  ) ; 
                                    __context__.SourceCodeLine = 599;
                                    SCROLLLISTCHANNELSONG__DOLLAR__ [ X] . UpdateValue ( ""  ) ; 
                                    __context__.SourceCodeLine = 600;
                                    SCROLLLISTCHANNELCOMPOSER__DOLLAR__ [ X] . UpdateValue ( ""  ) ; 
                                    } 
                                
                                else 
                                    { 
                                    __context__.SourceCodeLine = 604;
                                    SCROLLLISTCHANNELARTIST__DOLLAR__ [ X] . UpdateValue ( Functions.Mid( RX , (P3 + 1) , (P4 - P3) - 1 )  ) ; 
                                    __context__.SourceCodeLine = 605;
                                    SCROLLLISTCHANNELSONG__DOLLAR__ [ X] . UpdateValue ( Functions.Mid( RX , (P4 + 1) , (P5 - P4) - 1 )  ) ; 
                                    __context__.SourceCodeLine = 607;
                                    // Composer text is taken only for a Sirius tuner. Otherwise
                                    // the slot keeps its previous composer.
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TUNER_IS_SIRIUS.Value == 1 ))  ) ) 
                                        { 
                                        __context__.SourceCodeLine = 609;
                                        SCROLLLISTCHANNELCOMPOSER__DOLLAR__ [ X] . UpdateValue ( Functions.Mid( RX , (P5 + 1) , (P6 - P5) - 1 )  ) ; 
                                        }
                                    
                                    } 
                                
                                __context__.SourceCodeLine = 614;
                                TMPSTR  .UpdateValue ( SCROLLLISTCHANNELARTIST__DOLLAR__ [ X]  + " - " + SCROLLLISTCHANNELSONG__DOLLAR__ [ X]  ) ; 
                                __context__.SourceCodeLine = 615;
                                // The menu row is the zero-based YPOS, while the update event
                                // below is given the one-based slot X.
                                MYSIRIUSMENU . SetMenuListItem ( (int) ( YPOS ) , SCROLLLISTCHANNELNAME__DOLLAR__[ X ] .ToString(), TMPSTR .ToString(), "" , (ushort) ( 0 ) ) ; 
                                __context__.SourceCodeLine = 616;
                                MYSIRIUSMENU . TriggerUpdateEvent ( (int) ( X ) , (ushort) ( 1 )) ; 
                                } 
                            
                            __context__.SourceCodeLine = 618;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 22 ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 620;
                                // Presets also blank the text when the matched index is 0.
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (P7 & 11) > 0 || PROPERTYID == 0 ) )  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 622;
                                    SCROLLLISTCHANNELARTIST__DOLLAR__ [ X] . UpdateValue ( ""  ) ; 
                                    __context__.SourceCodeLine = 623;
                                    SCROLLLISTCHANNELSONG__DOLLAR__ [ X] . UpdateValue ( ""  ) ; 
                                    __context__.SourceCodeLine = 624;
                                    SCROLLLISTCHANNELCOMPOSER__DOLLAR__ [ X] . UpdateValue ( ""  ) ; 
                                    }
                                
                                else 
                                    { 
                                    __context__.SourceCodeLine = 628;
                                    SCROLLLISTCHANNELARTIST__DOLLAR__ [ X] . UpdateValue ( Functions.Mid( RX , (P3 + 1) , (P4 - P3) - 1 )  ) ; 
                                    __context__.SourceCodeLine = 629;
                                    SCROLLLISTCHANNELSONG__DOLLAR__ [ X] . UpdateValue ( Functions.Mid( RX , (P4 + 1) , (P5 - P4) - 1 )  ) ; 
                                    __context__.SourceCodeLine = 631;
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TUNER_IS_SIRIUS.Value == 1 ))  ) ) 
                                        { 
                                        __context__.SourceCodeLine = 633;
                                        SCROLLLISTCHANNELCOMPOSER__DOLLAR__ [ X] . UpdateValue ( Functions.Mid( RX , (P5 + 1) , (P6 - P5) - 1 )  ) ; 
                                        }
                                    
                                    }
                                
                                __context__.SourceCodeLine = 638;
                                TMPSTR  .UpdateValue ( SCROLLLISTCHANNELARTIST__DOLLAR__ [ X]  + " - " + SCROLLLISTCHANNELSONG__DOLLAR__ [ X]  ) ; 
                                __context__.SourceCodeLine = 640;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TMPSTR  == " - " ))  ) ) 
                                    {
                                    __context__.SourceCodeLine = 641;
                                    MYSIRIUSMENU . SetMenuListItem ( (int) ( YPOS ) , SCROLLLISTCHANNELNAME__DOLLAR__[ X ] .ToString(), "" , "" , (ushort) ( 0 ) ) ; 
                                    }
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 643;
                                    MYSIRIUSMENU . SetMenuListItem ( (int) ( YPOS ) , SCROLLLISTCHANNELNAME__DOLLAR__[ X ] .ToString(), TMPSTR .ToString(), "" , (ushort) ( 0 ) ) ; 
                                    }
                                
                                __context__.SourceCodeLine = 645;
                                MYSIRIUSMENU . TriggerUpdateEvent ( (int) ( X ) , (ushort) ( 1 )) ; 
                                } 
                            
                            else 
                                {
                                __context__.SourceCodeLine = 648;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 23 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 650;
                                    // Mode 23 masks with 3 only. Flags 8 gives 8 & 3 = 0, so here
                                    // the artist and song are kept.
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (P7 & 3) > 0 ))  ) ) 
                                        { 
                                        __context__.SourceCodeLine = 652;
                                        SCROLLLISTCHANNELARTIST__DOLLAR__ [ X] . UpdateValue ( ""  ) ; 
                                        __context__.SourceCodeLine = 653;
                                        SCROLLLISTCHANNELSONG__DOLLAR__ [ X] . UpdateValue ( ""  ) ; 
                                        __context__.SourceCodeLine = 654;
                                        SCROLLLISTCHANNELCOMPOSER__DOLLAR__ [ X] . UpdateValue ( ""  ) ; 
                                        }
                                    
                                    else 
                                        { 
                                        __context__.SourceCodeLine = 658;
                                        SCROLLLISTCHANNELARTIST__DOLLAR__ [ X] . UpdateValue ( Functions.Mid( RX , (P3 + 1) , (P4 - P3) - 1 )  ) ; 
                                        __context__.SourceCodeLine = 659;
                                        SCROLLLISTCHANNELSONG__DOLLAR__ [ X] . UpdateValue ( Functions.Mid( RX , (P4 + 1) , (P5 - P4) - 1 )  ) ; 
                                        __context__.SourceCodeLine = 661;
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TUNER_IS_SIRIUS.Value == 1 ))  ) ) 
                                            { 
                                            __context__.SourceCodeLine = 663;
                                            SCROLLLISTCHANNELCOMPOSER__DOLLAR__ [ X] . UpdateValue ( Functions.Mid( RX , (P5 + 1) , (P6 - P5) - 1 )  ) ; 
                                            }
                                        
                                        } 
                                    
                                    __context__.SourceCodeLine = 667;
                                    TMPSTR  .UpdateValue ( SCROLLLISTCHANNELARTIST__DOLLAR__ [ X]  + " - " + SCROLLLISTCHANNELSONG__DOLLAR__ [ X]  ) ; 
                                    __context__.SourceCodeLine = 669;
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TMPSTR  == " - " ))  ) ) 
                                        {
                                        __context__.SourceCodeLine = 670;
                                        MYSIRIUSMENU . SetMenuListItem ( (int) ( YPOS ) , SCROLLLISTCHANNELNAME__DOLLAR__[ X ] .ToString(), "" , "" , (ushort) ( 0 ) ) ; 
                                        }
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 672;
                                        MYSIRIUSMENU . SetMenuListItem ( (int) ( YPOS ) , SCROLLLISTCHANNELNAME__DOLLAR__[ X ] .ToString(), TMPSTR .ToString(), "" , (ushort) ( 0 ) ) ; 
                                        }
                                    
                                    __context__.SourceCodeLine = 674;
                                    MYSIRIUSMENU . TriggerUpdateEvent ( (int) ( X ) , (ushort) ( 1 )) ; 
                                    }
                                
                                }
                            
                            }
                        
                        }
                    
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 679;
                    // A reply to this module. P4 is the first bar, and the two characters after it
                    // are the reply code, e.g. "5|21|..." gives code 21.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( CMD == MODULEID  .UshortValue ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 682;
                        P4 = (ushort) ( Functions.Find( "|" , RX ) ) ; 
                        __context__.SourceCodeLine = 683;
                        P1 = (ushort) ( Functions.Atoi( Functions.Mid( RX , (P4 + 1) , 2 ) ) ) ; 
                        __context__.SourceCodeLine = 684;
                        switch ( P1 ) 
                            { 
                            // Codes 26 to 30 and any unlisted code are consumed and ignored.
                            case 26 : 
                            
                                {
                                break; }
                                
                            case 27 : 
                            
                                {
                                break; }
                                
                            case 28 : 
                            
                                {
                                break; }
                                
                            case 29 : 
                            
                                {
                                break; }
                                
                            case 30 : 
                            
                                {
                                break; }
                                
                            // Codes 21 to 25 are row replies. Each one is stored whatever the
                            // current mode, and the arrays are passed by ref.
                            case 21 : 
                            
                                { 
                                __context__.SourceCodeLine = 688;
                                PARSECHANNELDATA (  __context__ , RX, (ushort)( P4 ), ref SCROLLLISTINDEX , ref SCROLLLISTSTATUS ) ; 
                                __context__.SourceCodeLine = 689;
                                break; 
                                } 
                            
                            case 24 : 
                            
                                { 
                                __context__.SourceCodeLine = 693;
                                PARSECHANNELDATA (  __context__ , RX, (ushort)( P4 ), ref SCROLLLISTINDEX , ref SCROLLLISTSTATUS ) ; 
                                __context__.SourceCodeLine = 694;
                                break; 
                                } 
                            
                            case 23 : 
                            
                                { 
                                __context__.SourceCodeLine = 698;
                                PARSECHANNELDATA (  __context__ , RX, (ushort)( P4 ), ref SCROLLLISTINDEX , ref SCROLLLISTSTATUS ) ; 
                                __context__.SourceCodeLine = 699;
                                break; 
                                } 
                            
                            case 25 : 
                            
                                { 
                                __context__.SourceCodeLine = 703;
                                PARSECHANNELDATA (  __context__ , RX, (ushort)( P4 ), ref SCROLLLISTINDEX , ref SCROLLLISTSTATUS ) ; 
                                __context__.SourceCodeLine = 704;
                                break; 
                                } 
                            
                            case 22 : 
                            
                                { 
                                __context__.SourceCodeLine = 708;
                                PARSECHANNELDATA (  __context__ , RX, (ushort)( P4 ), ref SCROLLLISTINDEX , ref SCROLLLISTSTATUS ) ; 
                                __context__.SourceCodeLine = 709;
                                break; 
                                } 
                            
                            // Count replies are handled only in their own mode, so a late reply
                            // for a list the user has left cannot resize the current one. 31 and
                            // 32 use PARSENUMBEROFRECORDS, and 33, 34 and 35 use
                            // PARSENUMBEROFCHANNELS.
                            case 31 : 
                            
                                { 
                                __context__.SourceCodeLine = 715;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 21 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 718;
                                    PARSENUMBEROFRECORDS (  __context__ , RX, (ushort)( P4 )) ; 
                                    }
                                
                                __context__.SourceCodeLine = 720;
                                break; 
                                } 
                            
                            case 34 : 
                            
                                { 
                                __context__.SourceCodeLine = 724;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 24 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 725;
                                    PARSENUMBEROFCHANNELS (  __context__ , RX, (ushort)( P4 )) ; 
                                    }
                                
                                __context__.SourceCodeLine = 726;
                                break; 
                                } 
                            
                            case 33 : 
                            
                                { 
                                __context__.SourceCodeLine = 730;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 23 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 731;
                                    PARSENUMBEROFCHANNELS (  __context__ , RX, (ushort)( P4 )) ; 
                                    }
                                
                                __context__.SourceCodeLine = 732;
                                break; 
                                } 
                            
                            case 32 : 
                            
                                { 
                                __context__.SourceCodeLine = 736;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 22 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 737;
                                    PARSENUMBEROFRECORDS (  __context__ , RX, (ushort)( P4 )) ; 
                                    }
                                
                                __context__.SourceCodeLine = 738;
                                break; 
                                } 
                            
                            case 35 : 
                            
                                { 
                                __context__.SourceCodeLine = 742;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 25 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 744;
                                    PARSENUMBEROFCHANNELS (  __context__ , RX, (ushort)( P4 )) ; 
                                    }
                                
                                __context__.SourceCodeLine = 746;
                                break; 
                                } 
                            
                            // Codes 50 to 54 each match one mode (51 for 23, 50 for 24, 52 for 21,
                            // 54 for 22, 53 for 25). When the matching one arrives, UPDATELIST
                            // copies the stored rows into the menu and the busy indicator is
                            // turned off.
                            case 51 : 
                            
                                { 
                                __context__.SourceCodeLine = 750;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 23 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 752;
                                    UPDATELIST (  __context__  ) ; 
                                    __context__.SourceCodeLine = 753;
                                    MYSIRIUSMENU . TriggerBusyEvent ( (ushort) ( 0 ) , (ushort) ( 0 ) ) ; 
                                    __context__.SourceCodeLine = 754;
                                    MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
                                    }
                                
                                __context__.SourceCodeLine = 756;
                                break; 
                                } 
                            
                            case 50 : 
                            
                                { 
                                __context__.SourceCodeLine = 760;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 24 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 762;
                                    UPDATELIST (  __context__  ) ; 
                                    __context__.SourceCodeLine = 763;
                                    MYSIRIUSMENU . TriggerBusyEvent ( (ushort) ( 0 ) , (ushort) ( 0 ) ) ; 
                                    __context__.SourceCodeLine = 764;
                                    MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
                                    }
                                
                                __context__.SourceCodeLine = 766;
                                break; 
                                } 
                            
                            case 52 : 
                            
                                { 
                                __context__.SourceCodeLine = 770;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 21 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 772;
                                    UPDATELIST (  __context__  ) ; 
                                    __context__.SourceCodeLine = 773;
                                    MYSIRIUSMENU . TriggerBusyEvent ( (ushort) ( 0 ) , (ushort) ( 0 ) ) ; 
                                    __context__.SourceCodeLine = 774;
                                    MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
                                    }
                                
                                __context__.SourceCodeLine = 776;
                                break; 
                                } 
                            
                            // Presets finish one of two ways. Without a pending save, this is a
                            // normal list refresh.
                            case 54 : 
                            
                                { 
                                __context__.SourceCodeLine = 780;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 22 && MYSIRIUS.SavePresetPending == 0 ) )  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 782;
                                    UPDATELIST (  __context__  ) ; 
                                    __context__.SourceCodeLine = 783;
                                    MYSIRIUSMENU . TriggerBusyEvent ( (ushort) ( 0 ) , (ushort) ( 0 ) ) ; 
                                    __context__.SourceCodeLine = 784;
                                    MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
                                    } 
                                
                                else 
                                    { 
                                    __context__.SourceCodeLine = 786;
                                    // After a preset save the rows are rewritten, then only the
                                    // saved preset's entry is signalled, or the whole state when
                                    // PresetToSave is 0. The pending save is cleared last.
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 22 && MYSIRIUS.SavePresetPending == 1 ) )  ) ) 
                                        { 
                                        __context__.SourceCodeLine = 788;
                                        UPDATELIST (  __context__  ) ; 
                                        __context__.SourceCodeLine = 789;
                                        MYSIRIUSMENU . TriggerBusyEvent ( (ushort) ( 0 ) , (ushort) ( 0 ) ) ; 
                                        __context__.SourceCodeLine = 791;
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( MYSIRIUS.PresetToSave > 0 ))  ) ) 
                                            { 
                                            __context__.SourceCodeLine = 793;
                                            MYSIRIUSMENU . TriggerUpdateEvent ( (int) ( MYSIRIUS.PresetToSave ) , (ushort) ( 1 )) ; 
                                            } 
                                        
                                        else 
                                            { 
                                            __context__.SourceCodeLine = 797;
                                            MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
                                            }
                                        
                                        __context__.SourceCodeLine = 800;
                                        MYSIRIUS . SavePresetPending = (ushort) ( 0 ) ; 
                                        __context__.SourceCodeLine = 801;
                                        MYSIRIUS . PresetToSave = (int) ( 0 ) ; 
                                        }
                                    
                                    }
                                
                                __context__.SourceCodeLine = 803;
                                break; 
                                } 
                            
                            case 53 : 
                            
                                { 
                                __context__.SourceCodeLine = 807;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 25 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 809;
                                    UPDATELIST (  __context__  ) ; 
                                    __context__.SourceCodeLine = 810;
                                    MYSIRIUSMENU . TriggerBusyEvent ( (ushort) ( 0 ) , (ushort) ( 0 ) ) ; 
                                    __context__.SourceCodeLine = 811;
                                    MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
                                    }
                                
                                __context__.SourceCodeLine = 813;
                                break; 
                                } 
                            
                            // Reply to a direct-tune request. When the field after the reply
                            // code's bar reads as 0, a PIN prompt opens with PAGEREQUESTINGPIN 2
                            // and the keypad channel. Any other value leaves things as they are.
                            case 36 : 
                            
                                { 
                                __context__.SourceCodeLine = 817;
                                P3 = (ushort) ( Functions.Find( "|" , RX , (P4 + 1) ) ) ; 
                                __context__.SourceCodeLine = 818;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.Atoi( Functions.Mid( RX , (P3 + 1) , 3 ) ) == 0 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 820;
                                    MYSIRIUS . PinEntryPending = (ushort) ( 1 ) ; 
                                    __context__.SourceCodeLine = 821;
                                    MYSIRIUS . AssignStatusMsgButtons ( "Enter" , "Cancel" , "" , "" , "" ) ; 
                                    __context__.SourceCodeLine = 822;
                                    MYSIRIUS . TriggerStatusMsgEvent ( "Enter PIN." , (ushort) ( 60 ) , (string)  ("numeric") , (ushort) ( 1 ) ) ; 
                                    __context__.SourceCodeLine = 823;
                                    PAGEREQUESTINGPIN = (ushort) ( 2 ) ; 
                                    __context__.SourceCodeLine = 824;
                                    WAITINGFORPIN = (ushort) ( KEYPADCHANNELREQUESTED ) ; 
                                    }
                                
                                break; 
                                } 
                            
                            default : 
                            
                                {
                                break; }
                                
                            } 
                        
                        } 
                    
                    else 
                        {
                        __context__.SourceCodeLine = 829;
                        // Preset-change notice. Example: "60|10|03|\r" gives sub-code 10 from the
                        // two characters after the first bar and preset 3 from the two after the
                        // second.
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( CMD == 60 ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 831;
                            P1 = (ushort) ( Functions.Find( "|" , RX ) ) ; 
                            __context__.SourceCodeLine = 832;
                            P2 = (ushort) ( Functions.Atoi( Functions.Mid( RX , (P1 + 1) , 2 ) ) ) ; 
                            __context__.SourceCodeLine = 833;
                            switch ( P2 ) 
                                { 
                                case 10 : 
                                
                                    { 
                                    __context__.SourceCodeLine = 837;
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 22 ))  ) ) 
                                        { 
                                        __context__.SourceCodeLine = 839;
                                        // Handled only while the presets list is open.
                                        P3 = (ushort) ( Functions.Find( "|" , RX , (P1 + 1) ) ) ; 
                                        __context__.SourceCodeLine = 840;
                                        P4 = (ushort) ( Functions.Atoi( Functions.Mid( RX , (P3 + 1) , 2 ) ) ) ; 
                                        __context__.SourceCodeLine = 845;
                                        MYSIRIUSMENU . TriggerBusyEvent ( (ushort) ( 1 ) , (ushort) ( 40 ) ) ; 
                                        __context__.SourceCodeLine = 847;
                                        // Pauses with Delay(100) after showing busy and before
                                        // re-requesting the list.
                                        Functions.Delay (  (int) ( 100 ) ) ; 
                                        __context__.SourceCodeLine = 849;
                                        // Marks the save as pending so PARSENUMBEROFRECORDS keeps
                                        // ItemCnt and the code 54 branch signals just this preset.
                                        MYSIRIUS . SavePresetPending = (ushort) ( 1 ) ; 
                                        __context__.SourceCodeLine = 850;
                                        MYSIRIUS . PresetToSave = (int) ( P4 ) ; 
                                        __context__.SourceCodeLine = 852;
                                        INITSCROLLLIST (  __context__ , (ushort)( 22 ), (ushort)( 32 )) ; 
                                        }
                                    
                                    __context__.SourceCodeLine = 859;
                                    break; 
                                    } 
                                
                                default : 
                                
                                    {
                                    break; }
                                    
                                } 
                            
                            } 
                        
                        }
                    
                    }
                
                __context__.SourceCodeLine = 568;
                }
            
            __context__.SourceCodeLine = 864;
            // Released only after the buffer holds no complete line.
            SEMAPHORE = (ushort) ( 0 ) ; 
            }
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Wires every callback from the three helper objects to this class. It runs from FunctionMain
/// before FINISHINITIALIZATION, so replies and menu events reach these methods once initialization
/// starts.
/// </summary>
private void REGDELEGATES (  SplusExecutionContext __context__ ) 
    { 
    __context__.SourceCodeLine = 873;
    MYSIRIUS . NextPresetSplus  =  ( Satellite_Radio_v2.DelegateFnNoParams ) TRIGGERNEXTPRESET ; 
    __context__.SourceCodeLine = 874;
    MYSIRIUS . PreviousPresetSplus  =  ( Satellite_Radio_v2.DelegateFnNoParams ) TRIGGERPREVIOUSPRESET ; 
    __context__.SourceCodeLine = 875;
    MYSIRIUS . TuneUpSplus  =  ( Satellite_Radio_v2.DelegateFnNoParams ) TRIGGERTUNEUP ; 
    __context__.SourceCodeLine = 876;
    MYSIRIUS . TuneDownSplus  =  ( Satellite_Radio_v2.DelegateFnNoParams ) TRIGGERTUNEDOWN ; 
    __context__.SourceCodeLine = 877;
    MYSIRIUS . CategoryUpSplus  =  ( Satellite_Radio_v2.DelegateFnNoParams ) TRIGGERCATEGORYUP ; 
    __context__.SourceCodeLine = 878;
    MYSIRIUS . CategoryDownSplus  =  ( Satellite_Radio_v2.DelegateFnNoParams ) TRIGGERCATEGORYDOWN ; 
    __context__.SourceCodeLine = 879;
    MYSIRIUS . UserInputSplus  =  ( Satellite_Radio_v2.DelegateFnString ) RECEIVEDUSERINPUT ; 
    __context__.SourceCodeLine = 880;
    MYSIRIUS . SavePresetSplus  =  ( Satellite_Radio_v2.DelegateFnInt ) STOREPRESET ; 
    __context__.SourceCodeLine = 881;
    MYSIRIUS . RecallPresetSplus  =  ( Satellite_Radio_v2.DelegateFnInt ) SELECTPRESET ; 
    __context__.SourceCodeLine = 882;
    MYSIRIUS . ClearPresetSplus  =  ( Satellite_Radio_v2.DelegateFnInt ) CLEARPRESET ; 
    __context__.SourceCodeLine = 883;
    MYSIRIUS . DirectTuneSplus  =  ( Satellite_Radio_v2.DelegateFn2Strings ) TUNE ; 
    __context__.SourceCodeLine = 884;
    MYSIRIUS . CheckPinSplus  =  ( Satellite_Radio_v2.DelegateFnInt ) CHECKPIN ; 
    __context__.SourceCodeLine = 885;
    MYSIRIUS . PINEntryCanceledSplus  =  ( Satellite_Radio_v2.DelegateFnNoParams ) PINENTRYCANCELED ; 
    __context__.SourceCodeLine = 886;
    MYSIRIUSMENU . ResetSplus  =  ( Satellite_Radio_v2.DelegateFnNoParams ) RESETMEDIAPLAYER ; 
    __context__.SourceCodeLine = 887;
    MYSIRIUSMENU . MenuLineSelectedSplus  =  ( Satellite_Radio_v2.DelegateFnInt ) MENULINESELECTED ; 
    __context__.SourceCodeLine = 888;
    MYSIRIUSMENU . ItemHeldSplus  =  ( Satellite_Radio_v2.DelegateFnInt ) ITEMHELD ; 
    __context__.SourceCodeLine = 890;
    MYSIRIUSMENU . BackSelectedSplus  =  ( Satellite_Radio_v2.DelegateFnNoParams ) BACKSELECTED ; 
    __context__.SourceCodeLine = 891;
    MYSIRIUSMENU . LoadMoreMenuItemsSplus  =  ( Satellite_Radio_v2.DelegateFnNoParams ) GETADDITIONALITEMS ; 
    __context__.SourceCodeLine = 892;
    // Outgoing text from INITSIRIUS reaches the TO_MEDIA_PLAYER output through SENDSTREAM.
    INITSIRIUS . MessageOut  =  ( Satellite_Radio_v2.DelegateFnString ) SENDSTREAM ; 
    __context__.SourceCodeLine = 894;
    // All guide replies enter through HANDLESSHARPGUIDERESPONSE.
    MYHWCONNECTION . GuideResponseSplus  =  ( Crestron.SatelliteRadioComInterface.SiriusXMUIInterface.DelegateFnString ) HANDLESSHARPGUIDERESPONSE ; 
    __context__.SourceCodeLine = 896;
    
    }
    
/// <summary>
/// Fills MYSIRIUS with the eight action names (both supported and available) and eleven property
/// names, then sets the player name, media type, version 2 and icon.
/// </summary>
private void INITIALIZESUPPORTEDPROPERTIES (  SplusExecutionContext __context__ ) 
    { 
    __context__.SourceCodeLine = 902;
    MYSIRIUS . ActionsSupported [ 0 ]  = "TuneUp" ; 
    __context__.SourceCodeLine = 903;
    MYSIRIUS . ActionsSupported [ 1 ]  = "TuneDown" ; 
    __context__.SourceCodeLine = 904;
    MYSIRIUS . ActionsSupported [ 2 ]  = "NextPreset" ; 
    __context__.SourceCodeLine = 905;
    MYSIRIUS . ActionsSupported [ 3 ]  = "PreviousPreset" ; 
    __context__.SourceCodeLine = 906;
    MYSIRIUS . ActionsSupported [ 4 ]  = "DirectTune" ; 
    __context__.SourceCodeLine = 907;
    MYSIRIUS . ActionsSupported [ 5 ]  = "GetMenu" ; 
    __context__.SourceCodeLine = 908;
    MYSIRIUS . ActionsSupported [ 6 ]  = "NextCategory" ; 
    __context__.SourceCodeLine = 909;
    MYSIRIUS . ActionsSupported [ 7 ]  = "PreviousCategory" ; 
    __context__.SourceCodeLine = 913;
    MYSIRIUS . ActionsAvailable [ 0 ]  = "TuneUp" ; 
    __context__.SourceCodeLine = 914;
    MYSIRIUS . ActionsAvailable [ 1 ]  = "TuneDown" ; 
    __context__.SourceCodeLine = 915;
    MYSIRIUS . ActionsAvailable [ 2 ]  = "NextPreset" ; 
    __context__.SourceCodeLine = 916;
    MYSIRIUS . ActionsAvailable [ 3 ]  = "PreviousPreset" ; 
    __context__.SourceCodeLine = 917;
    MYSIRIUS . ActionsAvailable [ 4 ]  = "DirectTune" ; 
    __context__.SourceCodeLine = 918;
    MYSIRIUS . ActionsAvailable [ 5 ]  = "GetMenu" ; 
    __context__.SourceCodeLine = 919;
    MYSIRIUS . ActionsAvailable [ 6 ]  = "NextCategory" ; 
    __context__.SourceCodeLine = 920;
    MYSIRIUS . ActionsAvailable [ 7 ]  = "PreviousCategory" ; 
    __context__.SourceCodeLine = 924;
    MYSIRIUS . PropertiesSupported [ 0 ]  = "Version" ; 
    __context__.SourceCodeLine = 925;
    MYSIRIUS . PropertiesSupported [ 1 ]  = "ActionsSupported" ; 
    __context__.SourceCodeLine = 926;
    MYSIRIUS . PropertiesSupported [ 2 ]  = "ActionsAvailable" ; 
    __context__.SourceCodeLine = 927;
    MYSIRIUS . PropertiesSupported [ 3 ]  = "ProviderName" ; 
    __context__.SourceCodeLine = 928;
    MYSIRIUS . PropertiesSupported [ 4 ]  = "PlayerName" ; 
    __context__.SourceCodeLine = 929;
    MYSIRIUS . PropertiesSupported [ 5 ]  = "PlayerIcon" ; 
    __context__.SourceCodeLine = 930;
    MYSIRIUS . PropertiesSupported [ 6 ]  = "MediaType" ; 
    __context__.SourceCodeLine = 931;
    MYSIRIUS . PropertiesSupported [ 7 ]  = "TextLines" ; 
    __context__.SourceCodeLine = 932;
    MYSIRIUS . PropertiesSupported [ 8 ]  = "MediaReady" ; 
    __context__.SourceCodeLine = 933;
    MYSIRIUS . PropertiesSupported [ 9 ]  = "StatusMsg" ; 
    __context__.SourceCodeLine = 934;
    MYSIRIUS . PropertiesSupported [ 10 ]  = "Busy" ; 
    __context__.SourceCodeLine = 937;
    MYSIRIUS . PlayerName  = "Satellite Radio" ; 
    __context__.SourceCodeLine = 938;
    MYSIRIUS . MediaType  = "Audio" ; 
    __context__.SourceCodeLine = 939;
    MYSIRIUS . Version = (ushort) ( 2 ) ; 
    __context__.SourceCodeLine = 941;
    // Sirius is tested before XM. With neither input high, the name stays Satellite Radio and the
    // icon is not set here.
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TUNER_IS_SIRIUS.Value == 1 ))  ) ) 
        { 
        __context__.SourceCodeLine = 943;
        MYSIRIUS . PlayerName  = "Sirius" ; 
        __context__.SourceCodeLine = 944;
        MYSIRIUS . PlayerIcon = (ushort) ( 2 ) ; 
        } 
    
    else 
        {
        __context__.SourceCodeLine = 946;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TUNER_IS_XM.Value == 1 ))  ) ) 
            { 
            __context__.SourceCodeLine = 948;
            MYSIRIUS . PlayerName  = "XM" ; 
            __context__.SourceCodeLine = 949;
            MYSIRIUS . PlayerIcon = (ushort) ( 1 ) ; 
            }
        
        }
    
    
    }
    
/// <summary>
/// Passes text from INITSIRIUS to TO_MEDIA_PLAYER through a 255-character buffer.
/// </summary>
public void SENDSTREAM (  SimplSharpString STREAMOUT )
    {
    CrestronString TMPSTR;
    TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
    
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    
    __context__.SourceCodeLine = 957;
    TMPSTR  .UpdateValue ( STREAMOUT .ToString()  ) ; 
    __context__.SourceCodeLine = 959;
    TO_MEDIA_PLAYER  .UpdateValue ( TMPSTR  ) ; 
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
private void POPULATENOWPLAYINGINFO (  SplusExecutionContext __context__ ) 
    { 
    CrestronString TMPSTR;
    TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
    
    __context__.SourceCodeLine = 966;
    TMPSTR  .UpdateValue ( CURRENTCHANNELNUMBER + " - " + CURRENTCHANNELNAME  ) ; 
    __context__.SourceCodeLine = 968;
    MYSIRIUS . SetTextLine ( (int) ( 0 ) , CURRENTSONG .ToString() , (ushort) ( 0 ) ) ; 
    __context__.SourceCodeLine = 970;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TMPSTR  == " - " ))  ) ) 
        { 
        __context__.SourceCodeLine = 971;
        MYSIRIUS . SetTextLine ( (int) ( 1 ) , "" , (ushort) ( 0 ) ) ; 
        } 
    
    else 
        { 
        __context__.SourceCodeLine = 973;
        MYSIRIUS . SetTextLine ( (int) ( 1 ) , TMPSTR .ToString() , (ushort) ( 0 ) ) ; 
        }
    
    __context__.SourceCodeLine = 975;
    MYSIRIUS . SetTextLine ( (int) ( 2 ) , CURRENTARTIST .ToString() , (ushort) ( 0 ) ) ; 
    __context__.SourceCodeLine = 976;
    MYSIRIUS . SetTextLine ( (int) ( 3 ) , CURRENTCHANNELCATEGORY .ToString() , (ushort) ( 0 ) ) ; 
    __context__.SourceCodeLine = 978;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TUNER_IS_SIRIUS.Value == 1 ))  ) ) 
        { 
        __context__.SourceCodeLine = 979;
        MYSIRIUS . SetTextLine ( (int) ( 4 ) , CURRENTCOMPOSER .ToString() , (ushort) ( 1 ) ) ; 
        } 
    
    else 
        { 
        __context__.SourceCodeLine = 981;
        MYSIRIUS . SetTextLine ( (int) ( 4 ) , (string)  ("") , (ushort) ( 1 ) ) ; 
        }
    
    __context__.SourceCodeLine = 985;
    MYSIRIUS . TriggerStateChangedEvent ( ) ; 
    
    }
    
/// <summary>
/// Pulses NEXT_PRESET high then low within one call. The other five TRIGGER* methods pulse their
/// outputs the same way.
/// </summary>
public void TRIGGERNEXTPRESET (  ) 
    {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    __context__.SourceCodeLine = 991;
    NEXT_PRESET  .Value = (ushort) ( 1 ) ; 
    __context__.SourceCodeLine = 992;
    NEXT_PRESET  .Value = (ushort) ( 0 ) ; 
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
public void TRIGGERPREVIOUSPRESET (  ) 
    {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    __context__.SourceCodeLine = 999;
    PREVIOUS_PRESET  .Value = (ushort) ( 1 ) ; 
    __context__.SourceCodeLine = 1000;
    PREVIOUS_PRESET  .Value = (ushort) ( 0 ) ; 
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
public void TRIGGERTUNEUP (  ) 
    {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    __context__.SourceCodeLine = 1007;
    TUNE_UP  .Value = (ushort) ( 1 ) ; 
    __context__.SourceCodeLine = 1008;
    TUNE_UP  .Value = (ushort) ( 0 ) ; 
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
public void TRIGGERTUNEDOWN (  ) 
    {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    __context__.SourceCodeLine = 1015;
    TUNE_DOWN  .Value = (ushort) ( 1 ) ; 
    __context__.SourceCodeLine = 1016;
    TUNE_DOWN  .Value = (ushort) ( 0 ) ; 
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
public void TRIGGERCATEGORYUP (  ) 
    {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    __context__.SourceCodeLine = 1023;
    CATEGORY_UP  .Value = (ushort) ( 1 ) ; 
    __context__.SourceCodeLine = 1024;
    CATEGORY_UP  .Value = (ushort) ( 0 ) ; 
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
public void TRIGGERCATEGORYDOWN (  ) 
    {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    __context__.SourceCodeLine = 1030;
    CATEGORY_DOWN  .Value = (ushort) ( 1 ) ; 
    __context__.SourceCodeLine = 1031;
    CATEGORY_DOWN  .Value = (ushort) ( 0 ) ; 
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Receives user input from MYSIRIUS and takes no action on it.
/// </summary>
public void RECEIVEDUSERINPUT (  SimplSharpString INPUT )
    {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Sends store-preset function 42. Only the low 16 bits count, so 65537 becomes 1. A result of 0
/// sends nothing, and any PIN flow is ended first. MODULEID 5 with preset 3 sends "5|42|3||\r".
/// </summary>
public void STOREPRESET (  int PRESET )
    {
    CrestronString TMPSTR;
    TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
    
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    
    __context__.SourceCodeLine = 1044;
    PRESETMODIFIED = (ushort) ( Functions.LowWord( (uint) ( PRESET ) ) ) ; 
    __context__.SourceCodeLine = 1046;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( PRESETMODIFIED > 0 ))  ) ) 
        { 
        __context__.SourceCodeLine = 1048;
        WAITINGFORPIN = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 1049;
        PAGEREQUESTINGPIN = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 1050;
        TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( 42 ) ).ToString( "d" ) + "|" + ((ushort)( PRESETMODIFIED ) ).ToString( "d" ) + "||\x0D" + ""  ) ; 
        __context__.SourceCodeLine = 1051;
        MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
        }
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Same as STOREPRESET but sends function 44 to recall the preset.
/// </summary>
public void SELECTPRESET (  int PRESET )
    {
    CrestronString TMPSTR;
    TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
    
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    
    __context__.SourceCodeLine = 1062;
    PRESETMODIFIED = (ushort) ( Functions.LowWord( (uint) ( PRESET ) ) ) ; 
    __context__.SourceCodeLine = 1064;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( PRESETMODIFIED > 0 ))  ) ) 
        { 
        __context__.SourceCodeLine = 1066;
        WAITINGFORPIN = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 1067;
        PAGEREQUESTINGPIN = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 1068;
        TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( 44 ) ).ToString( "d" ) + "|" + ((ushort)( PRESETMODIFIED ) ).ToString( "d" ) + "||\x0D" + ""  ) ; 
        __context__.SourceCodeLine = 1069;
        MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
        }
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Same as STOREPRESET but sends function 43 to clear the preset.
/// </summary>
public void CLEARPRESET (  int PRESET )
    {
    CrestronString TMPSTR;
    TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
    
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    
    __context__.SourceCodeLine = 1080;
    PRESETMODIFIED = (ushort) ( Functions.LowWord( (uint) ( PRESET ) ) ) ; 
    __context__.SourceCodeLine = 1082;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( PRESETMODIFIED > 0 ))  ) ) 
        { 
        __context__.SourceCodeLine = 1084;
        WAITINGFORPIN = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 1085;
        PAGEREQUESTINGPIN = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 1086;
        TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( 43 ) ).ToString( "d" ) + "|" + ((ushort)( PRESETMODIFIED ) ).ToString( "d" ) + "||\x0D" + ""  ) ; 
        __context__.SourceCodeLine = 1087;
        MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
        }
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Direct tune. The channel text goes into a 10-character string, is parsed with Atoi, kept in
/// KEYPADCHANNELREQUESTED and sent as function 36. Channel 20 with MODULEID 5 sends "5|36|20||\r".
/// A code 36 reply may then ask for a PIN.
/// </summary>
public void TUNE (  SimplSharpString BAND , SimplSharpString CHANNEL )
    {
    CrestronString TEMP;
    TEMP  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 10, this );
    
    CrestronString TMPSTR;
    TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 255, this );
    
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    
    __context__.SourceCodeLine = 1099;
    TEMP  .UpdateValue ( CHANNEL .ToString()  ) ; 
    __context__.SourceCodeLine = 1101;
    KEYPADCHANNELREQUESTED = (ushort) ( Functions.Atoi( TEMP ) ) ; 
    __context__.SourceCodeLine = 1103;
    // A ushort is never negative, so only values above 255 are refused.
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( KEYPADCHANNELREQUESTED >= 0 && KEYPADCHANNELREQUESTED <= 255 ) )  ) ) 
        { 
        __context__.SourceCodeLine = 1105;
        TMPSTR  .UpdateValue ( "" +MODULEID  .UshortValue .ToString( )+ "|" + ((ushort)( 36 ) ).ToString( "d" ) + "|" + ((ushort)( KEYPADCHANNELREQUESTED ) ).ToString( "d" ) + "||\x0D" + ""  ) ; 
        __context__.SourceCodeLine = 1106;
        MYHWCONNECTION . SendGuideRequest ( TMPSTR .ToString() ) ; 
        }
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Compares the low 16 bits of the entered PIN with PIN_IN_USE. On a match it sends the waiting
/// tune request through PINCORRECT and closes the prompt. On a mismatch it shows the numeric prompt
/// again with the same buttons, and the PIN state stays set.
/// </summary>
public void CHECKPIN (  int PIN )
    {
    ushort TEMPPIN = 0;
    
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    
    __context__.SourceCodeLine = 1116;
    TEMPPIN = (ushort) ( Functions.LowWord( (uint) ( PIN ) ) ) ; 
    __context__.SourceCodeLine = 1118;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TEMPPIN == PIN_IN_USE  .UshortValue ))  ) ) 
        { 
        __context__.SourceCodeLine = 1120;
        PINCORRECT (  __context__  ) ; 
        __context__.SourceCodeLine = 1121;
        MYSIRIUS . PinEntryPending = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 1122;
        MYSIRIUS . TriggerStatusMsgEvent ( "" , (ushort) ( 0 ) , (string)  ("confirmation") , (ushort) ( 0 ) ) ; 
        } 
    
    else 
        { 
        __context__.SourceCodeLine = 1126;
        MYSIRIUS . AssignStatusMsgButtons ( "Enter" , "Cancel" , "" , "" , "" ) ; 
        __context__.SourceCodeLine = 1127;
        MYSIRIUS . TriggerStatusMsgEvent ( "PIN is incorrect.  Please try again." , (ushort) ( 60 ) , (string)  ("numeric") , (ushort) ( 1 ) ) ; 
        }
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Drops the pending PIN flow and dismisses the prompt, so LINESELECTED accepts selections again.
/// </summary>
public void PINENTRYCANCELED (  )
    {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    __context__.SourceCodeLine = 1135;
    WAITINGFORPIN = (ushort) ( 0 ) ; 
    __context__.SourceCodeLine = 1136;
    MYSIRIUS . PinEntryPending = (ushort) ( 0 ) ; 
    __context__.SourceCodeLine = 1137;
    PAGEREQUESTINGPIN = (ushort) ( 0 ) ; 
    __context__.SourceCodeLine = 1138;
    MYSIRIUS . TriggerStatusMsgEvent ( "" , (ushort) ( 0 ) , (string)  ("confirmation") , (ushort) ( 0 ) ) ; 
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Long press in the presets list. It marks a save pending for the held item and offers Save/Cancel
/// or Save/Clear/Cancel. Other modes ignore the hold.
/// </summary>
public void ITEMHELD (  int ITEM )
    {
    CrestronString TMPSTR;
    TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 50, this );
    
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    
    __context__.SourceCodeLine = 1145;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 22 ))  ) ) 
        { 
        __context__.SourceCodeLine = 1147;
        TMPSTR  .UpdateValue ( "What would you like to do?"  ) ; 
        __context__.SourceCodeLine = 1149;
        MYSIRIUS . SavePresetPending = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 1150;
        MYSIRIUS . PresetToSave = (int) ( ITEM ) ; 
        __context__.SourceCodeLine = 1152;
        // The held item indexes the name array directly. A name containing Preset gets no Clear
        // button, any other name does.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.Find( "Preset" , SCROLLLISTCHANNELNAME__DOLLAR__[ ITEM ] ) != 0 ))  ) ) 
            { 
            __context__.SourceCodeLine = 1154;
            MYSIRIUS . AssignStatusMsgButtons ( "Save" , "Cancel" , "" , "" , "" ) ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 1158;
            MYSIRIUS . AssignStatusMsgButtons ( "Save" , "Clear" , "Cancel" , "" , "" ) ; 
            }
        
        __context__.SourceCodeLine = 1161;
        MYSIRIUS . TriggerStatusMsgEvent ( TMPSTR .ToString() , (ushort) ( 60 ) , (string)  ("confirmation") , (ushort) ( 1 ) ) ; 
        }
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Line selection from the menu. On the waiting screen it repeats the download message. On the main
/// menu it opens the list whose label matches row LINE - 1. Elsewhere it records the one-based line
/// and calls LINESELECTED.
/// </summary>
public void MENULINESELECTED (  int LINE )
    {
    CrestronString TMPSTR;
    TMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 30, this );
    
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    
    __context__.SourceCodeLine = 1170;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 29 ))  ) ) 
        { 
        __context__.SourceCodeLine = 1172;
        MYSIRIUS . AssignStatusMsgButtons ( "" , "" , "" , "" , "" ) ; 
        __context__.SourceCodeLine = 1173;
        MYSIRIUS . TriggerStatusMsgEvent ( "Downloading Channel Guide..." , (ushort) ( 0 ) , (string)  ("confirmation") , (ushort) ( 1 ) ) ; 
        __context__.SourceCodeLine = 1174;
        MYSIRIUS . TriggerStateChangedEvent ( ) ; 
        } 
    
    else 
        {
        __context__.SourceCodeLine = 1176;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 20 ))  ) ) 
            { 
            __context__.SourceCodeLine = 1178;
            // The main menu is matched by row text, so the labels here must equal those UPDATELIST
            // writes.
            TMPSTR  .UpdateValue ( MYSIRIUSMENU . GetMenuListItem (  LINE - 1 )  ) ; 
            __context__.SourceCodeLine = 1179;
            MYSIRIUSMENU . TriggerBusyEvent ( (ushort) ( 1 ) , (ushort) ( 40 ) ) ; 
            __context__.SourceCodeLine = 1181;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TMPSTR  == "Presets" ))  ) ) 
                { 
                __context__.SourceCodeLine = 1183;
                SCROLLMODE = (ushort) ( 22 ) ; 
                __context__.SourceCodeLine = 1184;
                // Presets register for update notices on entry, and BACKSELECTED removes that
                // registration on exit.
                MYHWCONNECTION . AddPresetUpdateListener ( ) ; 
                __context__.SourceCodeLine = 1185;
                SCROLLPRESETS (  __context__  ) ; 
                } 
            
            else 
                {
                __context__.SourceCodeLine = 1187;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TMPSTR  == "Categories" ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 1189;
                    SCROLLMODE = (ushort) ( 21 ) ; 
                    __context__.SourceCodeLine = 1190;
                    SCROLLCATEGORIES (  __context__  ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 1192;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TMPSTR  == "Channels" ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 1194;
                        SCROLLMODE = (ushort) ( 24 ) ; 
                        __context__.SourceCodeLine = 1195;
                        SCROLLUSERCHANNELS (  __context__  ) ; 
                        }
                    
                    }
                
                }
            
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 1204;
            SELECTEDLINE = (ushort) ( Functions.LowWord( (uint) ( LINE ) ) ) ; 
            __context__.SourceCodeLine = 1205;
            LINESELECTED (  __context__  ) ; 
            }
        
        }
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Back navigation. From a category's channels (mode 25) it reopens the category list, which sends
/// a new count request. From any other mode it returns to the main menu, first dropping the preset
/// listener if presets were open.
/// </summary>
public void BACKSELECTED (  )
    {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    __context__.SourceCodeLine = 1212;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 25 ))  ) ) 
        { 
        __context__.SourceCodeLine = 1214;
        SCROLLMODE = (ushort) ( 21 ) ; 
        __context__.SourceCodeLine = 1215;
        SCROLLCATEGORIES (  __context__  ) ; 
        } 
    
    else 
        { 
        __context__.SourceCodeLine = 1219;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCROLLMODE == 22 ))  ) ) 
            { 
            __context__.SourceCodeLine = 1221;
            MYHWCONNECTION . RemovePresetUpdateListener ( ) ; 
            }
        
        __context__.SourceCodeLine = 1223;
        SCROLLMODE = (ushort) ( 20 ) ; 
        __context__.SourceCodeLine = 1224;
        MYSIRIUSMENU . Level = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 1225;
        // SCROLLMAX 3 matches the three main-menu rows.
        SCROLLMAX = (ushort) ( 3 ) ; 
        __context__.SourceCodeLine = 1226;
        MYSIRIUSMENU . ItemCnt = (int) ( 3 ) ; 
        __context__.SourceCodeLine = 1227;
        MYSIRIUSMENU . Title = ("Main Menu") ; 
        __context__.SourceCodeLine = 1228;
        UPDATELIST (  __context__  ) ; 
        __context__.SourceCodeLine = 1229;
        MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
        }
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Menu reset. It clears pending save and PIN flags, dismisses or shows the download message, and
/// rebuilds either the main menu or the waiting screen depending on TUNERREADY.
/// </summary>
public void RESETMEDIAPLAYER (  )
    {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    
    __context__.SourceCodeLine = 1235;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TUNERREADY.Value == 1 ))  ) ) 
        { 
        __context__.SourceCodeLine = 1237;
        SCROLLMODE = (ushort) ( 20 ) ; 
        __context__.SourceCodeLine = 1238;
        SCROLLMAX = (ushort) ( 3 ) ; 
        __context__.SourceCodeLine = 1239;
        MYSIRIUSMENU . ItemCnt = (int) ( 3 ) ; 
        __context__.SourceCodeLine = 1240;
        MYSIRIUSMENU . Level = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 1241;
        MYSIRIUSMENU . Title = ("Main Menu") ; 
        __context__.SourceCodeLine = 1242;
        MYSIRIUS . SavePresetPending = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 1243;
        MYSIRIUS . PinEntryPending = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 1244;
        MYSIRIUS . TriggerStatusMsgEvent ( "" , (ushort) ( 0 ) , (string)  ("confirmation") , (ushort) ( 0 ) ) ; 
        __context__.SourceCodeLine = 1245;
        UPDATELIST (  __context__  ) ; 
        __context__.SourceCodeLine = 1246;
        MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
        } 
    
    else 
        { 
        __context__.SourceCodeLine = 1250;
        SCROLLMODE = (ushort) ( 29 ) ; 
        __context__.SourceCodeLine = 1251;
        SCROLLMAX = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 1252;
        MYSIRIUSMENU . ItemCnt = (int) ( 1 ) ; 
        __context__.SourceCodeLine = 1253;
        MYSIRIUSMENU . Level = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 1254;
        MYSIRIUSMENU . Title = ("") ; 
        __context__.SourceCodeLine = 1255;
        MYSIRIUS . SavePresetPending = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 1256;
        MYSIRIUS . PinEntryPending = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 1257;
        MYSIRIUS . TriggerStatusMsgEvent ( "Downloading Channel Guide..." , (ushort) ( 0 ) , (string)  ("confirmation") , (ushort) ( 1 ) ) ; 
        __context__.SourceCodeLine = 1258;
        UPDATELIST (  __context__  ) ; 
        __context__.SourceCodeLine = 1259;
        MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
        }
    
    
    }
    finally { ObjectFinallyHandler(); }
    
}
    
/// <summary>
/// Runs when the 60 second wait created by FunctionMain expires. It takes the wait off the list and
/// completes initialization.
/// </summary>
public void __SPLS_TMPVAR__WAITLABEL_3___CallbackFn ( object stateInfo )
{
try
{
Wait __LocalWait__ = (Wait)stateInfo;
SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
__LocalWait__.RemoveFromList();


 
__context__.SourceCodeLine = 1379;
FINISHINITIALIZATION (  __context__  ) ; 

}
catch (Exception ex) { ObjectCatchHandler(ex); }
finally { ObjectFinallyHandler(); }
}
    
/// <summary>
/// Finishes startup in a fixed order. It registers MODULEID with the hardware link, hands the port
/// and adapter to InitializeSiriusXMMain, initializes MYSIRIUS with version numbers 8 and 11, fills
/// the supported properties and builds the first menu. INITIALIZED is set last, so TUNERREADY
/// handlers stay inactive until everything before it has run.
/// </summary>
private void FINISHINITIALIZATION (  SplusExecutionContext __context__ ) 
    { 
    ushort HW_VERSION = 0;
    ushort SW_VERSION = 0;
    
    
    __context__.SourceCodeLine = 1327;
    HW_VERSION = (ushort) ( 8 ) ; 
    __context__.SourceCodeLine = 1328;
    SW_VERSION = (ushort) ( 11 ) ; 
    
    __context__.SourceCodeLine = 1329;
    MYHWCONNECTION . Register (  (int) ( MODULEID.IntValue) ) ; 
    
    __context__.SourceCodeLine = 1331;
    INITSIRIUS . InitializeSiriusXMMain (  (ushort)( CIP_PORT.UshortValue ), (ushort)( ETHERNETADAPTERID.UshortValue ), MYSIRIUS, MYSIRIUSMENU) ; 
    
    
    __context__.SourceCodeLine = 1335;
    MYSIRIUS . initialize (  (int) ( HW_VERSION ) ,  (int) ( SW_VERSION ) ) ; 
    
    __context__.SourceCodeLine = 1337;
    INITIALIZESUPPORTEDPROPERTIES (  __context__  ) ; 
    
    __context__.SourceCodeLine = 1339;
    // The first screen follows TUNERREADY: the main menu when ready, otherwise the waiting screen
    // with its download message.
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TUNERREADY.Value == 1 ))  ) ) 
        { 
        __context__.SourceCodeLine = 1341;
        MYSIRIUSMENU . Level = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 1342;
        SCROLLMODE = (ushort) ( 20 ) ; 
        __context__.SourceCodeLine = 1343;
        MYSIRIUSMENU . MaxReqItems = (int) ( 255 ) ; 
        __context__.SourceCodeLine = 1344;
        MYSIRIUSMENU . ItemCnt = (int) ( 3 ) ; 
        __context__.SourceCodeLine = 1345;
        MYSIRIUSMENU . Title = ("Main Menu") ; 
        } 
    
    else 
        { 
        __context__.SourceCodeLine = 1350;
        MYSIRIUSMENU . Level = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 1351;
        SCROLLMODE = (ushort) ( 29 ) ; 
        __context__.SourceCodeLine = 1352;
        MYSIRIUSMENU . MaxReqItems = (int) ( 255 ) ; 
        __context__.SourceCodeLine = 1353;
        MYSIRIUSMENU . ItemCnt = (int) ( 1 ) ; 
        __context__.SourceCodeLine = 1354;
        MYSIRIUSMENU . Title = ("") ; 
        __context__.SourceCodeLine = 1355;
        MYSIRIUS . AssignStatusMsgButtons ( "" , "" , "" , "" , "" ) ; 
        __context__.SourceCodeLine = 1356;
        MYSIRIUS . TriggerStatusMsgEvent ( "Downloading Channel Guide..." , (ushort) ( 0 ) , (string)  ("confirmation") , (ushort) ( 1 ) ) ; 
        }
    
    __context__.SourceCodeLine = 1359;
    // ItemCnt is already 3 or 1 here, so UPDATELIST writes the main menu rows or the single
    // waiting row.
    UPDATELIST (  __context__  ) ; 
    
    __context__.SourceCodeLine = 1361;
    MYSIRIUSMENU . TriggerBusyEvent ( (ushort) ( 0 ) , (ushort) ( 0 ) ) ; 
    __context__.SourceCodeLine = 1362;
    MYSIRIUS . TriggerMediaReady ( (ushort) ( 1 ) ) ; 
    __context__.SourceCodeLine = 1363;
    MYSIRIUS . TriggerStateChangedEvent ( ) ; 
    __context__.SourceCodeLine = 1364;
    MYSIRIUSMENU . TriggerStateChangedEvent ( ) ; 
    __context__.SourceCodeLine = 1365;
    INITIALIZED = (ushort) ( 1 ) ; 
    
    }
    
/// <summary>
/// Module entry point. It clears INITIALIZED, wires the delegates, then finishes initialization at
/// once. If WaitForInitializationComplete fails, it logs a notice and schedules
/// FINISHINITIALIZATION through a 60000 ms wait instead.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
    SplusExecutionContext __context__ = SplusFunctionMainStartCode();
    
    __context__.SourceCodeLine = 1370;
    INITIALIZED = (ushort) ( 0 ) ; 
    __context__.SourceCodeLine = 1371;
    REGDELEGATES (  __context__  ) ; 
    __context__.SourceCodeLine = 1372;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( WaitForInitializationComplete( ) < 0 ))  ) ) 
        { 
        __context__.SourceCodeLine = 1376;
        GenerateUserNotice( "WaitforInitializationComplete failed for Sirius XM Core 3 Interface v2.0.  Completing initialization after 60 second wait." ) ;
        __context__.SourceCodeLine = 1377;
        CreateWait ( "__SPLS_TMPVAR__WAITLABEL_3__" , 60000 , __SPLS_TMPVAR__WAITLABEL_3___Callback ) ;
        __context__.SourceCodeLine = 1381;
        // Returns early so FINISHINITIALIZATION is not also run now. The wait callback runs it
        // later.
        return __obj__;
        }
    
    __context__.SourceCodeLine = 1384;
    FINISHINITIALIZATION (  __context__  ) ; 
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    return __obj__;
}
    
    
    /// <summary>
    /// Allocates the per-row arrays (256 slots each) and GUIDEDATA, creates every input and output
    /// under its join number, and attaches the five input handlers. The string sizes set how much
    /// text a slot can hold: 50 for names, 120 for songs, 100 for artists and composers.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM(this);
        
        SCROLLLISTINDEX  = new ushort[ 256 ];
        SCROLLLISTSTATUS  = new ushort[ 256 ];
        GUIDEDATA  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 65534, this );
        
        SCROLLLISTCHANNELNUMBER__DOLLAR__ = new CrestronString[256];
        for( uint i = 0; i < 256; i++ )
        {
            SCROLLLISTCHANNELNUMBER__DOLLAR__ [i] = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 10, this );
        }
        
        SCROLLLISTCHANNELNAME__DOLLAR__ = new CrestronString[256];
        for( uint i = 0; i < 256; i++ )
        {
            SCROLLLISTCHANNELNAME__DOLLAR__ [i] = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 50, this );
        }
        
        SCROLLLISTCHANNELCATEGORY__DOLLAR__ = new CrestronString[256];
        for( uint i = 0; i < 256; i++ )
        {
            SCROLLLISTCHANNELCATEGORY__DOLLAR__ [i] = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 50, this );
        }
        
        SCROLLLISTCHANNELSONG__DOLLAR__ = new CrestronString[256];
        for( uint i = 0; i < 256; i++ )
        {
            SCROLLLISTCHANNELSONG__DOLLAR__ [i] = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 120, this );
        }
        
        SCROLLLISTCHANNELARTIST__DOLLAR__ = new CrestronString[256];
        for( uint i = 0; i < 256; i++ )
        {
            SCROLLLISTCHANNELARTIST__DOLLAR__ [i] = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 100, this );
        }
        
        SCROLLLISTCHANNELCOMPOSER__DOLLAR__ = new CrestronString[256];
        for( uint i = 0; i < 256; i++ )
        {
            SCROLLLISTCHANNELCOMPOSER__DOLLAR__ [i] = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 100, this );
        }
        
        SCROLLLISTINDEX__DOLLAR__ = new CrestronString[256];
        for( uint i = 0; i < 256; i++ )
        {
            SCROLLLISTINDEX__DOLLAR__ [i] = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 50, this );
        }
        
        TUNER_IS_SIRIUS = new Crestron.Logos.SplusObjects.DigitalInput( TUNER_IS_SIRIUS__DigitalInput__, this );
        m_DigitalInputList.Add( TUNER_IS_SIRIUS__DigitalInput__, TUNER_IS_SIRIUS );
        
        TUNER_IS_XM = new Crestron.Logos.SplusObjects.DigitalInput( TUNER_IS_XM__DigitalInput__, this );
        m_DigitalInputList.Add( TUNER_IS_XM__DigitalInput__, TUNER_IS_XM );
        
        TUNERREADY = new Crestron.Logos.SplusObjects.DigitalInput( TUNERREADY__DigitalInput__, this );
        m_DigitalInputList.Add( TUNERREADY__DigitalInput__, TUNERREADY );
        
        HWMODULEREGISTERED = new Crestron.Logos.SplusObjects.DigitalInput( HWMODULEREGISTERED__DigitalInput__, this );
        m_DigitalInputList.Add( HWMODULEREGISTERED__DigitalInput__, HWMODULEREGISTERED );
        
        NOW_PLAYING_INFO_CHANGED = new Crestron.Logos.SplusObjects.DigitalInput( NOW_PLAYING_INFO_CHANGED__DigitalInput__, this );
        m_DigitalInputList.Add( NOW_PLAYING_INFO_CHANGED__DigitalInput__, NOW_PLAYING_INFO_CHANGED );
        
        READY = new Crestron.Logos.SplusObjects.DigitalOutput( READY__DigitalOutput__, this );
        m_DigitalOutputList.Add( READY__DigitalOutput__, READY );
        
        TUNE_DOWN = new Crestron.Logos.SplusObjects.DigitalOutput( TUNE_DOWN__DigitalOutput__, this );
        m_DigitalOutputList.Add( TUNE_DOWN__DigitalOutput__, TUNE_DOWN );
        
        TUNE_UP = new Crestron.Logos.SplusObjects.DigitalOutput( TUNE_UP__DigitalOutput__, this );
        m_DigitalOutputList.Add( TUNE_UP__DigitalOutput__, TUNE_UP );
        
        PREVIOUS_PRESET = new Crestron.Logos.SplusObjects.DigitalOutput( PREVIOUS_PRESET__DigitalOutput__, this );
        m_DigitalOutputList.Add( PREVIOUS_PRESET__DigitalOutput__, PREVIOUS_PRESET );
        
        NEXT_PRESET = new Crestron.Logos.SplusObjects.DigitalOutput( NEXT_PRESET__DigitalOutput__, this );
        m_DigitalOutputList.Add( NEXT_PRESET__DigitalOutput__, NEXT_PRESET );
        
        CATEGORY_UP = new Crestron.Logos.SplusObjects.DigitalOutput( CATEGORY_UP__DigitalOutput__, this );
        m_DigitalOutputList.Add( CATEGORY_UP__DigitalOutput__, CATEGORY_UP );
        
        CATEGORY_DOWN = new Crestron.Logos.SplusObjects.DigitalOutput( CATEGORY_DOWN__DigitalOutput__, this );
        m_DigitalOutputList.Add( CATEGORY_DOWN__DigitalOutput__, CATEGORY_DOWN );
        
        MODULEID = new Crestron.Logos.SplusObjects.AnalogInput( MODULEID__AnalogSerialInput__, this );
        m_AnalogInputList.Add( MODULEID__AnalogSerialInput__, MODULEID );
        
        EQUIPID = new Crestron.Logos.SplusObjects.AnalogInput( EQUIPID__AnalogSerialInput__, this );
        m_AnalogInputList.Add( EQUIPID__AnalogSerialInput__, EQUIPID );
        
        PIN_IN_USE = new Crestron.Logos.SplusObjects.AnalogInput( PIN_IN_USE__AnalogSerialInput__, this );
        m_AnalogInputList.Add( PIN_IN_USE__AnalogSerialInput__, PIN_IN_USE );
        
        ETHERNETADAPTERID = new Crestron.Logos.SplusObjects.AnalogInput( ETHERNETADAPTERID__AnalogSerialInput__, this );
        m_AnalogInputList.Add( ETHERNETADAPTERID__AnalogSerialInput__, ETHERNETADAPTERID );
        
        CIP_PORT = new Crestron.Logos.SplusObjects.AnalogInput( CIP_PORT__AnalogSerialInput__, this );
        m_AnalogInputList.Add( CIP_PORT__AnalogSerialInput__, CIP_PORT );
        
        FROM_MEDIA_PLAYER = new Crestron.Logos.SplusObjects.StringInput( FROM_MEDIA_PLAYER__AnalogSerialInput__, 255, this );
        m_StringInputList.Add( FROM_MEDIA_PLAYER__AnalogSerialInput__, FROM_MEDIA_PLAYER );
        
        CURRENTCHANNELNUMBER = new Crestron.Logos.SplusObjects.StringInput( CURRENTCHANNELNUMBER__AnalogSerialInput__, 255, this );
        m_StringInputList.Add( CURRENTCHANNELNUMBER__AnalogSerialInput__, CURRENTCHANNELNUMBER );
        
        CURRENTCHANNELNAME = new Crestron.Logos.SplusObjects.StringInput( CURRENTCHANNELNAME__AnalogSerialInput__, 255, this );
        m_StringInputList.Add( CURRENTCHANNELNAME__AnalogSerialInput__, CURRENTCHANNELNAME );
        
        CURRENTCHANNELCATEGORY = new Crestron.Logos.SplusObjects.StringInput( CURRENTCHANNELCATEGORY__AnalogSerialInput__, 255, this );
        m_StringInputList.Add( CURRENTCHANNELCATEGORY__AnalogSerialInput__, CURRENTCHANNELCATEGORY );
        
        CURRENTSONG = new Crestron.Logos.SplusObjects.StringInput( CURRENTSONG__AnalogSerialInput__, 255, this );
        m_StringInputList.Add( CURRENTSONG__AnalogSerialInput__, CURRENTSONG );
        
        CURRENTARTIST = new Crestron.Logos.SplusObjects.StringInput( CURRENTARTIST__AnalogSerialInput__, 255, this );
        m_StringInputList.Add( CURRENTARTIST__AnalogSerialInput__, CURRENTARTIST );
        
        CURRENTCOMPOSER = new Crestron.Logos.SplusObjects.StringInput( CURRENTCOMPOSER__AnalogSerialInput__, 255, this );
        m_StringInputList.Add( CURRENTCOMPOSER__AnalogSerialInput__, CURRENTCOMPOSER );
        
        TO_MEDIA_PLAYER = new Crestron.Logos.SplusObjects.StringOutput( TO_MEDIA_PLAYER__AnalogSerialOutput__, this );
        m_StringOutputList.Add( TO_MEDIA_PLAYER__AnalogSerialOutput__, TO_MEDIA_PLAYER );
        
        __SPLS_TMPVAR__WAITLABEL_3___Callback = new Crestron.Logos.SplusObjects.SplusObject.WaitFunction( __SPLS_TMPVAR__WAITLABEL_3___CallbackFn );
        
        // Each handler is attached to one edge or change. Now-playing refreshes on release,
        // TUNERREADY reacts to both edges, registration to push and media-player text to any
        // change.
        NOW_PLAYING_INFO_CHANGED.OnDigitalRelease.Add( new InputChangeHandlerWrapper( NOW_PLAYING_INFO_CHANGED_OnRelease_0, false ) );
        TUNERREADY.OnDigitalPush.Add( new InputChangeHandlerWrapper( TUNERREADY_OnPush_1, false ) );
        TUNERREADY.OnDigitalRelease.Add( new InputChangeHandlerWrapper( TUNERREADY_OnRelease_2, false ) );
        HWMODULEREGISTERED.OnDigitalPush.Add( new InputChangeHandlerWrapper( HWMODULEREGISTERED_OnPush_3, false ) );
        FROM_MEDIA_PLAYER.OnSerialChange.Add( new InputChangeHandlerWrapper( FROM_MEDIA_PLAYER_OnChange_4, false ) );
        
        
        
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    /// <summary>
    /// Creates the four helper objects that REGDELEGATES and FINISHINITIALIZATION use.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        
        MYSIRIUS  = new Satellite_Radio_v2.SiriusXM();
        MYSIRIUSMENU  = new Satellite_Radio_v2.SiriusXMMenu();
        INITSIRIUS  = new Satellite_Radio_v2.InitializeSiriusXM();
        MYHWCONNECTION  = new Crestron.SatelliteRadioComInterface.SiriusXMUIInterface();
        
        
    }
    
    public CrestronModuleClass_SIRIUS_XM_CORE_3_INTERFACE_V2_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    
    /// <summary>
    /// Returns 1 for null and 0 otherwise.
    /// </summary>
    public int IsNull( object obj )
    { return (obj == null) ? 1 : 0; }
    
    /// <summary>
    /// NVRAM structure with no fields, attached to the module as NVRAM in LogosSplusInitialize.
    /// </summary>
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject caller ) : base ( caller ) {}
        
        
    }
    
        /// <summary>
        /// Wraps CEvent so Reset, Set and Wait return 1 or 0 instead of bool.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() : base() {}
            public void Close() { base.Close(); }
        
            public int Reset() { return base.Reset() ? 1 : 0; }
            public int Set() { return base.Set() ? 1 : 0; }
            public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
        /// <summary>
        /// Wraps CMutex so WaitForMutex returns 1 or 0 instead of bool.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() : base() {}
            public void Close() { base.Close(); }
        
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
    
}
}
