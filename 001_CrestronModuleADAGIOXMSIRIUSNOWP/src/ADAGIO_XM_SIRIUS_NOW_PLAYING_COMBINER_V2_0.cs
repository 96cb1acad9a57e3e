/*
 * Combines a device's status flags and three text inputs into one marked "now playing" string,
 * plus three separate per-line outputs. Every digital and serial input change runs the same
 * handler, which calls CREATE. CREATE rebuilds all four outputs from the current input values, so
 * results never depend on the order or history of earlier events. Status flags take priority over
 * the text: offline first, then powering up, then downloading while powered on, then the live
 * lines; if none applies, it reports powered off. FunctionMain sets blank outputs once at startup,
 * before any input event arrives.
 */
using System;
using Crestron.SimplSharp;                          	// For Basic SIMPL# Classes
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace CrestronModule_ADAGIO_XM_SIRIUS_NOW_PLAYING_COMBINER_V2_0
{
    /// <summary>
    /// The constants below are the join indices for each input and output signal. They also serve
    /// as keys into the framework's input and output lists, so each value must stay unique within
    /// its signal kind.
    /// </summary>
    public class CrestronModuleClass_ADAGIO_XM_SIRIUS_NOW_PLAYING_COMBINER_V2_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        private const uint POWERINGON__DigitalInput__ = 0;
        private const uint POWERON__DigitalInput__ = 1;
        private const uint DOWNLOADINGGUIDE__DigitalInput__ = 2;
        private const uint OFFLINE__DigitalInput__ = 3;
        private const uint LINE1__DOLLAR____AnalogSerialInput__ = 0;
        private const uint LINE2__DOLLAR____AnalogSerialInput__ = 1;
        private const uint TRANSPORT__DOLLAR____AnalogSerialInput__ = 2;
        private const uint NOWPLAYING__DOLLAR____AnalogSerialOutput__ = 0;
        private const uint NOWPLAYINGLINE1__DOLLAR____AnalogSerialOutput__ = 1;
        private const uint NOWPLAYINGLINE2__DOLLAR____AnalogSerialOutput__ = 2;
        private const uint NOWPLAYINGTRANSPORT__DOLLAR____AnalogSerialOutput__ = 3;
        
        DigitalInput POWERINGON;
        DigitalInput POWERON;
        DigitalInput DOWNLOADINGGUIDE;
        DigitalInput OFFLINE;
        StringInput LINE1__DOLLAR__;
        StringInput LINE2__DOLLAR__;
        StringInput TRANSPORT__DOLLAR__;
        StringOutput NOWPLAYING__DOLLAR__;
        StringOutput NOWPLAYINGLINE1__DOLLAR__;
        StringOutput NOWPLAYINGLINE2__DOLLAR__;
        StringOutput NOWPLAYINGTRANSPORT__DOLLAR__;
        SplusNVRAM _SplusNVRAM;
        
        /// <summary>
        /// Recomputes every output from the current inputs and writes all four on each call. The
        /// branches are nested so that only one status message is ever shown, in a fixed order. For
        /// example, if OFFLINE and POWERON are both 1, the offline text wins and POWERON is never
        /// read.
        /// </summary>
        private void CREATE (  SplusExecutionContext __context__ ) 
            { 
            CrestronString RESULT;
            // A capacity of 255 leaves room for the longest combined string. That is three
            // two-character markers plus lines of 100, 100 and 1 characters, 207 in all, if the
            // inputs stay within their declared capacities.
            RESULT  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 255, this );
            
            
            __context__.SourceCodeLine = 60;
            // Offline is tested first, so it overrides every other flag and any text on the line
            // inputs.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( OFFLINE  .Value == 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 62;
                // In the combined output, each section starts with an escape character followed by
                // '!', '"' or '#', in that order. The separate line outputs carry the same text
                // without these markers.
                NOWPLAYING__DOLLAR__  .UpdateValue ( "\u001B!Device not found\u001B\"on network\u001B# "  ) ; 
                __context__.SourceCodeLine = 63;
                NOWPLAYINGLINE1__DOLLAR__  .UpdateValue ( "Device not found"  ) ; 
                __context__.SourceCodeLine = 64;
                NOWPLAYINGLINE2__DOLLAR__  .UpdateValue ( "on network"  ) ; 
                __context__.SourceCodeLine = 65;
                NOWPLAYINGTRANSPORT__DOLLAR__  .UpdateValue ( ""  ) ; 
                } 
            
            else 
                {
                __context__.SourceCodeLine = 69;
                // Powering up is checked only when the device is not offline, so it outranks
                // POWERON and DOWNLOADINGGUIDE.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( POWERINGON  .Value == 1 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 71;
                    NOWPLAYING__DOLLAR__  .UpdateValue ( "\u001B!Powering Up...\u001B\" \u001B# "  ) ; 
                    __context__.SourceCodeLine = 72;
                    NOWPLAYINGLINE1__DOLLAR__  .UpdateValue ( "Powering Up..."  ) ; 
                    __context__.SourceCodeLine = 73;
                    NOWPLAYINGLINE2__DOLLAR__  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 74;
                    NOWPLAYINGTRANSPORT__DOLLAR__  .UpdateValue ( ""  ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 76;
                    // POWERON low, with neither higher flag set, falls through to the powered-off
                    // branch at the end.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( POWERON  .Value == 1 ))  ) ) 
                        {
                        __context__.SourceCodeLine = 78;
                        // While the guide is downloading, the live line inputs are ignored, even
                        // if they hold text.
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( DOWNLOADINGGUIDE  .Value == 1 ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 80;
                            NOWPLAYING__DOLLAR__  .UpdateValue ( "\u001B!Downloading\u001B\"Channel Lineup...\u001B# "  ) ; 
                            __context__.SourceCodeLine = 81;
                            NOWPLAYINGLINE1__DOLLAR__  .UpdateValue ( "Downloading"  ) ; 
                            __context__.SourceCodeLine = 82;
                            NOWPLAYINGLINE2__DOLLAR__  .UpdateValue ( "Channel Lineup..."  ) ; 
                            __context__.SourceCodeLine = 83;
                            NOWPLAYINGTRANSPORT__DOLLAR__  .UpdateValue ( ""  ) ; 
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 87;
                            // RESULT is cleared first because it is rebuilt by appending. Without
                            // the clear, text from an earlier pass would stay in front.
                            RESULT  .UpdateValue ( ""  ) ; 
                            __context__.SourceCodeLine = 88;
                            // An empty input becomes a single space in both the combined string
                            // and its line output, so each marker is always followed by at least
                            // one character. The status branches, by contrast, write "" to the
                            // unused line outputs.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( LINE1__DOLLAR__ == "" ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 90;
                                RESULT  .UpdateValue ( RESULT + "\u001B! "  ) ; 
                                __context__.SourceCodeLine = 91;
                                NOWPLAYINGLINE1__DOLLAR__  .UpdateValue ( " "  ) ; 
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 95;
                                // Example: LINE1 "Hello", LINE2 empty and TRANSPORT "P" give
                                // ESC!Hello, then ESC" followed by a space, then ESC#P. The line
                                // outputs become "Hello", " " and "P".
                                RESULT  .UpdateValue ( RESULT + "\u001B!" + LINE1__DOLLAR__  ) ; 
                                __context__.SourceCodeLine = 96;
                                NOWPLAYINGLINE1__DOLLAR__  .UpdateValue ( LINE1__DOLLAR__  ) ; 
                                } 
                            
                            __context__.SourceCodeLine = 98;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( LINE2__DOLLAR__ == "" ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 100;
                                RESULT  .UpdateValue ( RESULT + "\u001B\" "  ) ; 
                                __context__.SourceCodeLine = 101;
                                NOWPLAYINGLINE2__DOLLAR__  .UpdateValue ( " "  ) ; 
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 105;
                                RESULT  .UpdateValue ( RESULT + "\u001B\"" + LINE2__DOLLAR__  ) ; 
                                __context__.SourceCodeLine = 106;
                                NOWPLAYINGLINE2__DOLLAR__  .UpdateValue ( LINE2__DOLLAR__  ) ; 
                                } 
                            
                            __context__.SourceCodeLine = 108;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( TRANSPORT__DOLLAR__ == "" ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 110;
                                RESULT  .UpdateValue ( RESULT + "\u001B# "  ) ; 
                                __context__.SourceCodeLine = 111;
                                NOWPLAYINGTRANSPORT__DOLLAR__  .UpdateValue ( " "  ) ; 
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 115;
                                RESULT  .UpdateValue ( RESULT + "\u001B#" + TRANSPORT__DOLLAR__  ) ; 
                                __context__.SourceCodeLine = 116;
                                NOWPLAYINGTRANSPORT__DOLLAR__  .UpdateValue ( TRANSPORT__DOLLAR__  ) ; 
                                } 
                            
                            __context__.SourceCodeLine = 118;
                            // The combined output is written only after all three sections are
                            // appended, so it never shows a partly built string.
                            NOWPLAYING__DOLLAR__  .UpdateValue ( RESULT  ) ; 
                            } 
                        
                        }
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 123;
                        // Reached when OFFLINE, POWERINGON and POWERON are all 0. DOWNLOADINGGUIDE
                        // and the text inputs have no effect here.
                        NOWPLAYING__DOLLAR__  .UpdateValue ( "\u001B!Powered Off\u001B\" \u001B# "  ) ; 
                        __context__.SourceCodeLine = 124;
                        NOWPLAYINGLINE1__DOLLAR__  .UpdateValue ( "Powered Off"  ) ; 
                        __context__.SourceCodeLine = 125;
                        NOWPLAYINGLINE2__DOLLAR__  .UpdateValue ( ""  ) ; 
                        __context__.SourceCodeLine = 126;
                        NOWPLAYINGTRANSPORT__DOLLAR__  .UpdateValue ( ""  ) ; 
                        } 
                    
                    }
                
                }
            
            
            }
            
        /// <summary>
        /// Shared change handler for all seven inputs, despite its name. Every input change leads
        /// to a full rebuild through CREATE. Exceptions go to the framework's catch handler, and
        /// the finally block always releases the event through ObjectFinallyHandler.
        /// </summary>
        object LINE1__DOLLAR___OnChange_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 133;
                CREATE (  __context__  ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
     
    /// <summary>
    /// Runs once at program start to set defined outputs. The combined output gets the three
    /// markers, each followed by a space, matching what empty live lines produce, and the line
    /// outputs are set empty.
    /// </summary>
    public override object FunctionMain (  object __obj__ )
        { 
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            __context__.SourceCodeLine = 138;
            NOWPLAYING__DOLLAR__  .UpdateValue ( "\u001B! \u001B\" \u001B# "  ) ; 
            __context__.SourceCodeLine = 139;
            NOWPLAYINGLINE1__DOLLAR__  .UpdateValue ( ""  ) ; 
            __context__.SourceCodeLine = 140;
            NOWPLAYINGLINE2__DOLLAR__  .UpdateValue ( ""  ) ; 
            __context__.SourceCodeLine = 141;
            NOWPLAYINGTRANSPORT__DOLLAR__  .UpdateValue ( ""  ) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( ); }
        return __obj__;
        }
        
    
    /// <summary>
    /// Creates each signal object, registers it under its join index, and then attaches the
    /// handlers. This order matters: the handlers refer to inputs that must already exist.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        POWERINGON = new Crestron.Logos.SplusObjects.DigitalInput( POWERINGON__DigitalInput__, this );
        m_DigitalInputList.Add( POWERINGON__DigitalInput__, POWERINGON );
        
        POWERON = new Crestron.Logos.SplusObjects.DigitalInput( POWERON__DigitalInput__, this );
        m_DigitalInputList.Add( POWERON__DigitalInput__, POWERON );
        
        DOWNLOADINGGUIDE = new Crestron.Logos.SplusObjects.DigitalInput( DOWNLOADINGGUIDE__DigitalInput__, this );
        m_DigitalInputList.Add( DOWNLOADINGGUIDE__DigitalInput__, DOWNLOADINGGUIDE );
        
        OFFLINE = new Crestron.Logos.SplusObjects.DigitalInput( OFFLINE__DigitalInput__, this );
        m_DigitalInputList.Add( OFFLINE__DigitalInput__, OFFLINE );
        
        // LINE1 and LINE2 are declared with a capacity of 100 characters each.
        LINE1__DOLLAR__ = new Crestron.Logos.SplusObjects.StringInput( LINE1__DOLLAR____AnalogSerialInput__, 100, this );
        m_StringInputList.Add( LINE1__DOLLAR____AnalogSerialInput__, LINE1__DOLLAR__ );
        
        LINE2__DOLLAR__ = new Crestron.Logos.SplusObjects.StringInput( LINE2__DOLLAR____AnalogSerialInput__, 100, this );
        m_StringInputList.Add( LINE2__DOLLAR____AnalogSerialInput__, LINE2__DOLLAR__ );
        
        // TRANSPORT is declared with a capacity of one character, so its section in the combined
        // string holds at most one character after the marker.
        TRANSPORT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringInput( TRANSPORT__DOLLAR____AnalogSerialInput__, 1, this );
        m_StringInputList.Add( TRANSPORT__DOLLAR____AnalogSerialInput__, TRANSPORT__DOLLAR__ );
        
        NOWPLAYING__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( NOWPLAYING__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( NOWPLAYING__DOLLAR____AnalogSerialOutput__, NOWPLAYING__DOLLAR__ );
        
        NOWPLAYINGLINE1__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( NOWPLAYINGLINE1__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( NOWPLAYINGLINE1__DOLLAR____AnalogSerialOutput__, NOWPLAYINGLINE1__DOLLAR__ );
        
        NOWPLAYINGLINE2__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( NOWPLAYINGLINE2__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( NOWPLAYINGLINE2__DOLLAR____AnalogSerialOutput__, NOWPLAYINGLINE2__DOLLAR__ );
        
        NOWPLAYINGTRANSPORT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( NOWPLAYINGTRANSPORT__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( NOWPLAYINGTRANSPORT__DOLLAR____AnalogSerialOutput__, NOWPLAYINGTRANSPORT__DOLLAR__ );
        
        // All three serial inputs and all four digital inputs subscribe the same handler, so a
        // change to any of them recomputes everything.
        LINE1__DOLLAR__.OnSerialChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LINE1__DOLLAR___OnChange_0, false ) );
        LINE2__DOLLAR__.OnSerialChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LINE1__DOLLAR___OnChange_0, false ) );
        TRANSPORT__DOLLAR__.OnSerialChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LINE1__DOLLAR___OnChange_0, false ) );
        POWERINGON.OnDigitalChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LINE1__DOLLAR___OnChange_0, false ) );
        POWERON.OnDigitalChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LINE1__DOLLAR___OnChange_0, false ) );
        DOWNLOADINGGUIDE.OnDigitalChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LINE1__DOLLAR___OnChange_0, false ) );
        OFFLINE.OnDigitalChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LINE1__DOLLAR___OnChange_0, false ) );
        
        
        // The nonvolatile structure defines no fields. It is still populated and assigned to
        // NVRAM, as the framework's setup expects.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    public override void LogosSimplSharpInitialize()
    {
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding straight to the SplusObject base.
    /// Signal setup happens in LogosSplusInitialize, not here.
    /// </summary>
    public CrestronModuleClass_ADAGIO_XM_SIRIUS_NOW_PLAYING_COMBINER_V2_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    /// <summary>
    /// Returns 1 for a null reference and 0 otherwise, following the integer truth convention used
    /// by Functions.TestForTrue.
    /// </summary>
    public int IsNull( object obj )
    { return (obj == null) ? 1 : 0; }
    
    
    
    /// <summary>
    /// Empty nonvolatile storage structure. This module keeps no state that survives between runs.
    /// </summary>
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        
        
    }
    
    /// <summary>
    /// Wraps CEvent so that Reset, Set and Wait return 1 or 0 instead of bool. Wait reports through
    /// that value whether it returned before timeOutInMs elapsed.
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
     /// Wraps CMutex so that WaitForMutex returns 1 or 0 instead of bool. Close and ReleaseMutex
     /// pass straight through to the base class.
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
