/*
 * Connects an AM/FM tuner's control signals to the AmFmSystem, AmFmTransport and AmFmList objects.
 * It turns requests arriving through library callbacks into output pulses and analog tune or
 * preset values, and turns tuner feedback into transport metadata and a presets list. FunctionMain
 * waits for initialization, hands the CIP port and Ethernet adapter to SYSTEM, then lets
 * COMPLETESTARTUP size and fill the transport's property and action lists and register this
 * class's methods as callbacks. After G_CLASSINI is set, input handlers push frequency, station
 * text, scan state and band changes out. Flag-guarded waits merge bursts of changes into single
 * events.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using AMFM_Tuner;

namespace CrestronModule_AMFM_CORE3_MEDIA_PLAYER_ENGINE_V2_2_0
{
    /// <summary>
    /// Signals are built in LogosSplusInitialize and the library objects in
    /// LogosSimplSharpInitialize. Run-time logic starts in FunctionMain. The public methods that
    /// take no signal arguments are handed to the library as delegates in REGISTERDELEGATES, so
    /// they run when the library invokes those delegates rather than on a signal change.
    /// </summary>
    public class CrestronModuleClass_AMFM_CORE3_MEDIA_PLAYER_ENGINE_V2_2_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();

        /// <summary>
        /// Each signal group (digital in, analog/serial in, digital out, analog/serial out) numbers
        /// its joins from 0. The same constant is used both to construct a signal and as its key in
        /// the group's list, so the two must stay in step.
        /// </summary>
        private const uint BAND_IS_FM__DigitalInput__ = 0;
        private const uint BAND_IS_AM__DigitalInput__ = 1;
        private const uint EUROPEAN__DigitalInput__ = 2;
        private const uint SCANNING__DigitalInput__ = 3;
        private const uint SUPPORTSPRESETCLEAR__DigitalInput__ = 4;
        /// <summary>
        /// Analog and string inputs share one numbering. The three analog inputs take 0-2, the five
        /// single string inputs take 3-7, and the BAND_PRESETS array starts at 8, with one index
        /// per element up to 27.
        /// </summary>
        private const uint PRESETS_SUPPORTED__AnalogSerialInput__ = 0;
        private const uint CIP_PORT__AnalogSerialInput__ = 1;
        private const uint ETHERNETADAPTERID__AnalogSerialInput__ = 2;
        private const uint CURRENT_FREQUENCY__DOLLAR____AnalogSerialInput__ = 3;
        private const uint PROGRAM_SERVICE__AnalogSerialInput__ = 4;
        private const uint RADIO_TEXT__AnalogSerialInput__ = 5;
        private const uint PROGRAM_TYPE__AnalogSerialInput__ = 6;
        private const uint FROM_CLIENT__AnalogSerialInput__ = 7;
        private const uint BAND_PRESETS__AnalogSerialInput__ = 8;
        /// <summary>
        /// Digital outputs 0-4 and analog/string outputs 0-5 are numbered independently of the
        /// inputs, since outputs live in separate lists.
        /// </summary>
        private const uint BAND__DigitalOutput__ = 0;
        private const uint TUNE_UP__DigitalOutput__ = 1;
        private const uint TUNE_DOWN__DigitalOutput__ = 2;
        private const uint SCAN_UP__DigitalOutput__ = 3;
        private const uint SCAN_DOWN__DigitalOutput__ = 4;
        private const uint RECALL_PRESET__AnalogSerialOutput__ = 0;
        private const uint SAVE_PRESET__AnalogSerialOutput__ = 1;
        private const uint CLEAR_PRESET__AnalogSerialOutput__ = 2;
        private const uint TUNE_AM__AnalogSerialOutput__ = 3;
        private const uint TUNE_FM__AnalogSerialOutput__ = 4;
        private const uint TO_CLIENT__AnalogSerialOutput__ = 5;
        private DigitalInput BAND_IS_FM;
        private DigitalInput BAND_IS_AM;
        private DigitalInput EUROPEAN;
        private DigitalInput SCANNING;
        private DigitalInput SUPPORTSPRESETCLEAR;
        /// <summary>
        /// PRESETS_SUPPORTED is the upper slot number used by preset walks, the empty-preset check,
        /// list updates and the list sizes set on a band push. The code assumes a value between 0
        /// and the 20 slots of BAND_PRESETS.
        /// </summary>
        private AnalogInput PRESETS_SUPPORTED;
        private AnalogInput CIP_PORT;
        private AnalogInput ETHERNETADAPTERID;
        private StringInput CURRENT_FREQUENCY__DOLLAR__;
        private StringInput PROGRAM_SERVICE;
        private StringInput RADIO_TEXT;
        private StringInput PROGRAM_TYPE;
        private StringInput FROM_CLIENT;
        /// <summary>
        /// BAND_PRESETS is 1-based, with slots 1 to 20, each holding up to 13 characters. A slot
        /// whose text contains "Preset" is skipped by CYCLEPRESET and is offered no Clear action by
        /// PRESSANDHOLD. PRESETSNOTEMPTY counts any text at all as a used slot.
        /// </summary>
        private InOutArray<StringInput> BAND_PRESETS;
        private DigitalOutput BAND;
        private DigitalOutput TUNE_UP;
        private DigitalOutput TUNE_DOWN;
        private DigitalOutput SCAN_UP;
        private DigitalOutput SCAN_DOWN;
        private AnalogOutput RECALL_PRESET;
        private AnalogOutput SAVE_PRESET;
        private AnalogOutput CLEAR_PRESET;
        private AnalogOutput TUNE_AM;
        private AnalogOutput TUNE_FM;
        private StringOutput TO_CLIENT;
        /// <summary>
        /// SYSTEM, TRANSPORT and LIST are created in LogosSimplSharpInitialize. REGISTERCRPC passes
        /// TRANSPORT and LIST into SYSTEM.Initialize, so all three must exist before FunctionMain
        /// runs its startup calls.
        /// </summary>
        AmFmSystem SYSTEM;
        AmFmTransport TRANSPORT;
        AmFmList LIST;
        /// <summary>
        /// G_CLASSINI stays 0 until COMPLETESTARTUP finishes. Every input handler except
        /// FROM_CLIENT checks it, so feedback that arrives during startup is not pushed into
        /// half-initialized library objects.
        /// </summary>
        private ushort G_CLASSINI = 0;
        /// <summary>
        /// G_TRANSPORTSTATECHANGE, G_LISTSTATECHANGE, G_LISTUPDATING and G_PRESETCHANGING are each
        /// 1 while their named wait is pending. A second request during that time retimes the
        /// running wait instead of creating another one.
        /// </summary>
        private ushort G_TRANSPORTSTATECHANGE = 0;
        private ushort G_LISTSTATECHANGE = 0;
        private ushort G_LISTUPDATING = 0;
        /// <summary>
        /// G_HWBANDPOSTPROC is set when a band input goes high before G_CLASSINI is set.
        /// COMPLETESTARTUP then applies the provider name once and clears the flag.
        /// </summary>
        private ushort G_HWBANDPOSTPROC = 0;
        /// <summary>
        /// G_STATUSMSGITEM mirrors the dialog button labels in slots 1 to 3, while TRANSPORT's own
        /// list uses 0 to 2. STATUSMSGRESPONSE looks up the chosen label here by SELECTION.
        /// </summary>
        private CrestronString[] G_STATUSMSGITEM;
        /// <summary>
        /// G_PRESETPOINTER is 0 until a preset is chosen, and is reset to 0 on every band push
        /// after startup. From CYCLEPRESET or SELECT it holds the slot last recalled, and
        /// CYCLEPRESET steps from there.
        /// </summary>
        private int G_PRESETPOINTER = 0;
        /// <summary>
        /// G_LASTITEM holds the slot that PRESSANDHOLD opened the dialog for. STATUSMSGRESPONSE
        /// saves or clears that slot, not the one in G_PRESETPOINTER.
        /// </summary>
        private int G_LASTITEM = 0;
        private ushort G_PRESETCHANGING = 0;
        /// <summary>
        /// The wait callback delegates are created once in LogosSplusInitialize and passed to
        /// CreateWait each time a named wait is started.
        /// </summary>
        private WaitFunction W_TSTATECHANGE_Callback;
        private WaitFunction W_LSTATECHANGE_Callback;
        private WaitFunction W_LISTUPDATE_Callback;
        private WaitFunction W_PRESETUPDATE_Callback;
        private SplusNVRAM _SplusNVRAM;
        /// <summary>
        /// Requests a band change by pulsing BAND when the requested band differs from the active
        /// one, judged from the BAND_IS_FM and BAND_IS_AM feedback inputs. The text match is
        /// case-insensitive and uses substring search.
        /// </summary>
        public void BANDSELECT (SimplSharpString _BAND)
            {
            CrestronString _TEMP;
            // The buffer holds at most 3 characters, enough for "am" or "fm".
            _TEMP  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 3, this );
            
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 70;
            _TEMP  = ( CrestronString ) ( _BAND.ToString() ) ; 
            __context__.SourceCodeLine = 72;
            // Pulses when the request is empty, when it contains "am" while FM is active, or when
            // it contains "fm" while AM is active. For example "AM" with BAND_IS_FM high pulses,
            // while "FM" with BAND_IS_FM high does nothing. An empty string always pulses,
            // whatever the current band.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt ( Functions.Length( _TEMP ) == 0 ) ) || Functions.TestForTrue ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.Find( "am" , Functions.Lower( _TEMP ) ) ) && Functions.TestForTrue ( BAND_IS_FM  .Value ) ) ) || Functions.TestForTrue ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.Find( "fm" , Functions.Lower( _TEMP ) ) ) && Functions.TestForTrue ( BAND_IS_AM  .Value ) ) ) ) ) ) 
                {
                __context__.SourceCodeLine = 73;
                // This is a single brief pulse; the tuner side is expected to change band on it,
                // and the new band is reported back through BAND_IS_FM or BAND_IS_AM.
                Functions.Pulse ( 1, BAND ) ; 
                } 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Tunes to a frequency on a named band. It first calls BANDSELECT if the band named is not
        /// the active one, then writes the frequency to TUNE_AM or TUNE_FM. FM values are
        /// range-checked and scaled to one fixed unit; AM values are not.
        /// </summary>
        public void DIRECTTUNE (SimplSharpString BAND, SimplSharpString FREQUENCY)
            {
            CrestronString _BAND;
            CrestronString _FREQUENCY;
            _BAND  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 3, this );
            _FREQUENCY  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 6, this );
            
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 81;
            _BAND  = ( CrestronString ) ( BAND.ToString() ) ; 
            __context__.SourceCodeLine = 82;
            _FREQUENCY  = ( CrestronString ) ( FREQUENCY.ToString() ) ; 
            __context__.SourceCodeLine = 84;
            // The band name must equal "am" or "fm" exactly after lowercasing, unlike BANDSELECT's
            // substring test. A name that matches neither, or one that already matches the active
            // band, skips the switch and tunes on the current band.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt ( Functions.Lower( _BAND ) == "am" ) ) && Functions.TestForTrue ( BAND_IS_FM  .Value ) ) ) ) 
                {
                __context__.SourceCodeLine = 86;
                BANDSELECT (  (SimplSharpString) ( "am" ) ) ; 
                __context__.SourceCodeLine = 87;
                // Delay takes hundredths of a second, so 50 pauses for half a second. This gives
                // the tuner time to switch and report the new band before the band test below
                // reads the inputs.
                Functions.Delay (  (int) ( 50 ) ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 90;
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt ( Functions.Lower( _BAND ) == "fm" ) ) && Functions.TestForTrue ( BAND_IS_AM  .Value ) ) ) ) 
                    {
                    __context__.SourceCodeLine = 92;
                    BANDSELECT (  (SimplSharpString) ( "fm" ) ) ; 
                    __context__.SourceCodeLine = 93;
                    Functions.Delay (  (int) ( 50 ) ) ; 
                    }
                
                }
            
            __context__.SourceCodeLine = 96;
            // Reads the live feedback input, so the frequency goes to the new band only if
            // BAND_IS_AM has changed during the delay. Otherwise it goes to whichever band is
            // still reported.
            if ( Functions.TestForTrue  ( BAND_IS_AM  .Value)) 
                {
                __context__.SourceCodeLine = 98;
                // The AM value passes through unscaled and unchecked. For example "1010" sets
                // TUNE_AM to 1010.
                TUNE_AM  .Value = (ushort) ( Functions.Atoi( _FREQUENCY ) ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 102;
                // With EUROPEAN high, FM values arrive already in the hundredths form. For example
                // "9870" is sent as 9870 and "10450" as 10450, while anything outside 8750..10801
                // is dropped without output.
                if ( Functions.TestForTrue  ( EUROPEAN  .Value)) 
                    {
                    __context__.SourceCodeLine = 104;
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt ( Functions.Atoi( _FREQUENCY ) >= 8750 ) ) && Functions.TestForTrue ( Functions.BoolToInt ( Functions.Atoi( _FREQUENCY ) <= 10801 ) ) ) ) ) 
                        {
                        __context__.SourceCodeLine = 105;
                        TUNE_FM  .Value = (ushort) ( Functions.Atoi( _FREQUENCY ) ) ; 
                        }
                    
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 109;
                    // Without EUROPEAN, FM values arrive in tenths. They are accepted from 880 to
                    // 1081 and multiplied by 10 to reach the same scale as the European path. For
                    // example "1011" becomes 10110, and "87" is ignored.
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt ( Functions.Atoi( _FREQUENCY ) >= 880 ) ) && Functions.TestForTrue ( Functions.BoolToInt ( Functions.Atoi( _FREQUENCY ) <= 1081 ) ) ) ) ) 
                        {
                        __context__.SourceCodeLine = 110;
                        TUNE_FM  .Value = (ushort) ( (Functions.Atoi( _FREQUENCY ) * 10) ) ; 
                        }
                    
                    }
                
                }
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// TUNEUP, TUNEDOWN, SCANUP and SCANDOWN each send one brief pulse on their matching
        /// output. No band check or state is involved.
        /// </summary>
        public void TUNEUP ()
            {
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 117;
            Functions.Pulse ( 1, TUNE_UP ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void TUNEDOWN ()
            {
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 122;
            Functions.Pulse ( 1, TUNE_DOWN ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void SCANUP ()
            {
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 127;
            Functions.Pulse ( 1, SCAN_UP ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        public void SCANDOWN ()
            {
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 132;
            Functions.Pulse ( 1, SCAN_DOWN ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Steps G_PRESETPOINTER by DIRECTION through slots 1..PRESETS_SUPPORTED, wrapping at both
        /// ends. It skips slots whose text contains "Preset" and recalls the first other slot. The
        /// walk makes at most PRESETS_SUPPORTED checks, so if every slot contains "Preset" nothing
        /// is recalled.
        /// </summary>
        public void CYCLEPRESET (int DIRECTION)
            {
            ushort _COUNTER = 0;
            
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 139;
            // The first step happens before any check, so the slot already recalled is never
            // chosen again unless the walk wraps fully around. From the reset value 0, a DIRECTION
            // of +1 lands on 1 and -1 lands on PRESETS_SUPPORTED.
            G_PRESETPOINTER = (int) ( (G_PRESETPOINTER + DIRECTION) ) ; 
            __context__.SourceCodeLine = 141;
            // Wrap rules: below 1 goes to the top slot, and above the top slot goes to 1. With
            // PRESETS_SUPPORTED 5 and the pointer at 5, +1 gives 6 and then 1. With the pointer at
            // 1, -1 gives 0 and then 5.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( G_PRESETPOINTER < 1 ))  ) 
                { 
                __context__.SourceCodeLine = 142;
                G_PRESETPOINTER = (int) ( PRESETS_SUPPORTED.IntValue ) ; 
                } 
            
            __context__.SourceCodeLine = 143;
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( G_PRESETPOINTER > PRESETS_SUPPORTED.UshortValue ))  ) 
                { 
                __context__.SourceCodeLine = 144;
                G_PRESETPOINTER = (int) ( 1 ) ; 
                } 
            
            __context__.SourceCodeLine = 146;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort)PRESETS_SUPPORTED.UshortValue; 
            int __FN_FORSTEP_VAL__1 = (int)1; 
            // The counter only limits the number of checks to PRESETS_SUPPORTED. The slot examined
            // each time is G_PRESETPOINTER, which moves inside the loop.
            for ( _COUNTER  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (_COUNTER  >= __FN_FORSTART_VAL__1) && (_COUNTER  <= __FN_FOREND_VAL__1) ) : ( (_COUNTER  <= __FN_FORSTART_VAL__1) && (_COUNTER  >= __FN_FOREND_VAL__1) ) ; _COUNTER  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 148;
                // A slot whose text contains "Preset" is skipped by stepping again with the same
                // wrap rules. Example with 5 slots, pointer at 1, +1: if slot 2 contains "Preset"
                // and slot 3 does not, the pointer moves to 3 and 3 is recalled.
                if ( Functions.TestForTrue  ( Functions.Find( "Preset" , (CrestronString)BAND_PRESETS[ G_PRESETPOINTER ] ))  ) 
                    { 
                    __context__.SourceCodeLine = 150;
                    G_PRESETPOINTER = (int) ( (G_PRESETPOINTER + DIRECTION) ) ; 
                    __context__.SourceCodeLine = 152;
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( G_PRESETPOINTER < 1 ))  ) 
                        { 
                        __context__.SourceCodeLine = 153;
                        G_PRESETPOINTER = (int) ( PRESETS_SUPPORTED.IntValue ) ; 
                        } 
                    
                    __context__.SourceCodeLine = 154;
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( G_PRESETPOINTER > PRESETS_SUPPORTED.UshortValue ))  ) 
                        { 
                        __context__.SourceCodeLine = 155;
                        G_PRESETPOINTER = (int) ( 1 ) ; 
                        } 
                    
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 159;
                    // LowWord keeps the low 16 bits for the analog output; slot numbers 1-20 pass
                    // unchanged. The break ends the walk so only one recall is sent.
                    RECALL_PRESET  .Value = (ushort) ( Functions.LowWord( (uint) ( G_PRESETPOINTER ) ) ) ; 
                    __context__.SourceCodeLine = 160;
                    break ; 
                    } 
                
                __context__.SourceCodeLine = 146;
                } 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Recalls the chosen list item directly and records it in G_PRESETPOINTER, so a following
        /// CYCLEPRESET steps on from this slot. The value is not range-checked here.
        /// </summary>
        public void SELECT (int ITEM)
            {
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 174;
            RECALL_PRESET  .Value = (ushort) ( Functions.LowWord( (uint) ( ITEM ) ) ) ; 
            __context__.SourceCodeLine = 175;
            G_PRESETPOINTER = (int) ( Functions.LowWord( (uint) ( ITEM ) ) ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Opens a confirmation dialog for a held list item and records the item in G_LASTITEM for
        /// STATUSMSGRESPONSE. The button set depends on the slot text and SUPPORTSPRESETCLEAR. Each
        /// label is written both to TRANSPORT (0-based) and to G_STATUSMSGITEM (1-based) so the
        /// response can be matched back to an action.
        /// </summary>
        public void PRESSANDHOLD (int ITEM)
            {
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 180;
            G_LASTITEM = (int) ( ITEM ) ; 
            __context__.SourceCodeLine = 182;
            // A slot whose text contains "Preset" gets only Save and Cancel, whether or not
            // clearing is supported.
            if ( Functions.TestForTrue  ( Functions.Find( "Preset" , (CrestronString)BAND_PRESETS[ ITEM ] ))  ) 
                { 
                __context__.SourceCodeLine = 184;
                // SetButtonCount is set before the labels. Each TRANSPORT index n is mirrored in
                // G_STATUSMSGITEM[n+1], so the two-button case fills mirror slots 1 and 2.
                TRANSPORT.SetButtonCount( (int) 2 ) ; 
                __context__.SourceCodeLine = 185;
                TRANSPORT.SetStatusMsgItems( (int) ( 0 ), "Save") ; 
                __context__.SourceCodeLine = 186;
                TRANSPORT.SetStatusMsgItems( (int) ( 1 ), "Cancel") ; 
                __context__.SourceCodeLine = 187;
                G_STATUSMSGITEM [ 1] .UpdateValue ( "Save"  ) ; 
                __context__.SourceCodeLine = 188;
                G_STATUSMSGITEM [ 2] .UpdateValue ( "Cancel"  ) ; 
                __context__.SourceCodeLine = 189;
                TRANSPORT._TriggerStatusMsgEvent("What would you like to do?", (int) ( 60 ), "confirmation", "", (int) ( 1 ), (int) ( 1 )) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 193;
                // With SUPPORTSPRESETCLEAR high, a non-"Preset" slot gets three buttons: Save,
                // Clear and Cancel in mirror slots 1 to 3.
                if ( Functions.TestForTrue  ( SUPPORTSPRESETCLEAR  .Value)) 
                    { 
                    __context__.SourceCodeLine = 195;
                    TRANSPORT.SetButtonCount( (int) 3 ) ; 
                    __context__.SourceCodeLine = 196;
                    TRANSPORT.SetStatusMsgItems( (int) ( 0 ), "Save") ; 
                    __context__.SourceCodeLine = 197;
                    TRANSPORT.SetStatusMsgItems( (int) ( 1 ), "Clear") ; 
                    __context__.SourceCodeLine = 198;
                    TRANSPORT.SetStatusMsgItems( (int) ( 2 ), "Cancel") ; 
                    __context__.SourceCodeLine = 199;
                    G_STATUSMSGITEM [ 1] .UpdateValue ( "Save"  ) ; 
                    __context__.SourceCodeLine = 200;
                    G_STATUSMSGITEM [ 2] .UpdateValue ( "Clear"  ) ; 
                    __context__.SourceCodeLine = 201;
                    G_STATUSMSGITEM [ 3] .UpdateValue ( "Cancel"  ) ; 
                    }
                
                else 
                    { 
                    __context__.SourceCodeLine = 205;
                    // The two-button paths overwrite mirror slots 1 and 2, so a "Clear" left in
                    // slot 2 by an earlier three-button dialog becomes "Cancel". Slot 3 keeps
                    // "Cancel" from any earlier three-button dialog.
                    TRANSPORT.SetButtonCount( (int) 2 ) ; 
                    __context__.SourceCodeLine = 206;
                    TRANSPORT.SetStatusMsgItems( (int) ( 0 ), "Save") ; 
                    __context__.SourceCodeLine = 207;
                    TRANSPORT.SetStatusMsgItems( (int) ( 1 ), "Cancel") ; 
                    __context__.SourceCodeLine = 208;
                    G_STATUSMSGITEM [ 1] .UpdateValue ( "Save"  ) ; 
                    __context__.SourceCodeLine = 209;
                    G_STATUSMSGITEM [ 2] .UpdateValue ( "Cancel"  ) ; 
                    } 
                
                __context__.SourceCodeLine = 211;
                // The same prompt text and arguments are sent on every path; only the button set
                // prepared above differs.
                TRANSPORT._TriggerStatusMsgEvent("What would you like to do?", (int) ( 60 ), "confirmation", "", (int) ( 1 ), (int) ( 1 )) ; 
                } 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Answers a list page request by copying BAND_PRESETS slots into LIST. Each copy is placed
        /// at its offset from START, and the copy runs between a busy-on and a busy-off event.
        /// </summary>
        public void GETDATA (int START, int COUNT)
            {
            int _COUNTER = 0;
            
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 226;
            // Busy is raised before the copy and cleared after it, so the client sees the
            // transport busy for the duration of the page fill.
            TRANSPORT._TriggerBusyEvent( (int) ( 1 ), (int) ( 5 ) ) ; 
            __context__.SourceCodeLine = 227;
            // Copies COUNT slots from START on. For example START 1, COUNT 20 copies slots 1..20,
            // and START 5, COUNT 3 copies slots 5..7.
            int __FN_FORSTART_VAL__1 = (int) ( START ) ;
            int __FN_FOREND_VAL__1 = (int) ( (START + COUNT) - 1 ) ; 
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( _COUNTER  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (_COUNTER  >= __FN_FORSTART_VAL__1) && (_COUNTER  <= __FN_FOREND_VAL__1) ) : ( (_COUNTER  <= __FN_FORSTART_VAL__1) && (_COUNTER  >= __FN_FOREND_VAL__1) ) ; _COUNTER  += __FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 228;
                // Page positions are 0-based from START. A slot number above 20 is beyond
                // BAND_PRESETS.
                LIST.SetData( (int) ( (_COUNTER - START) ), BAND_PRESETS[ _COUNTER ] .ToString()) ; 
                __context__.SourceCodeLine = 227;
                } 
            
            __context__.SourceCodeLine = 229;
            TRANSPORT._TriggerBusyEvent( (int) ( 0 ), (int) ( 0 ) ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Tunes a frequency typed on a keypad on the current band, using the same scaling and
        /// ranges as DIRECTTUNE but without any band switch.
        /// </summary>
        public void KEYPADINPUT (SimplSharpString FREQUENCY)
            {
            CrestronString _FREQUENCY;
            _FREQUENCY  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 6, this );
            
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 236;
            _FREQUENCY  = ( CrestronString ) ( FREQUENCY.ToString() ) ; 
            __context__.SourceCodeLine = 238;
            // AM values are sent unchanged and unchecked, as in DIRECTTUNE.
            if ( Functions.TestForTrue  ( BAND_IS_AM  .Value)) 
                {
                __context__.SourceCodeLine = 239;
                TUNE_AM  .Value = (ushort) ( Functions.Atoi( _FREQUENCY ) ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 241;
                // The European range applies only when FM and EUROPEAN are both high.
                if ( Functions.TestForTrue  ( Functions.BoolToInt (Functions.TestForTrue ( BAND_IS_FM  .Value)  && Functions.TestForTrue ( EUROPEAN  .Value) )) ) 
                    {
                    __context__.SourceCodeLine = 243;
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt ( Functions.Atoi( _FREQUENCY ) >= 8750 ) ) && Functions.TestForTrue ( Functions.BoolToInt ( Functions.Atoi( _FREQUENCY ) <= 10801 ) ) ) ) ) 
                        {
                        __context__.SourceCodeLine = 244;
                        TUNE_FM  .Value = (ushort) ( Functions.Atoi( _FREQUENCY ) ) ; 
                        }
                    
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 248;
                    // Every other case falls here, including FM without EUROPEAN and the case
                    // where neither band input is high. For example "985" becomes 9850, while
                    // "9850" is out of range and ignored.
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt ( Functions.Atoi( _FREQUENCY ) >= 880 ) ) && Functions.TestForTrue ( Functions.BoolToInt ( Functions.Atoi( _FREQUENCY ) <= 1081 ) ) ) ) ) 
                        {
                        __context__.SourceCodeLine = 249;
                        TUNE_FM  .Value = (ushort) ( (Functions.Atoi( _FREQUENCY ) * 10) ) ; 
                        }
                    
                    }
                
                }
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Acts on a button chosen in the PRESSANDHOLD dialog. The label stored in G_STATUSMSGITEM
        /// at SELECTION decides the action, and the target slot comes from G_LASTITEM. A Cancel
        /// label matches neither test, so nothing is sent.
        /// </summary>
        public void STATUSMSGRESPONSE (int SELECTION, SimplSharpString USERINPUT, int STATE)
            {
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 256;
            // Save writes the held slot number to SAVE_PRESET. For example, holding slot 4 and
            // choosing Save sets SAVE_PRESET to 4.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( G_STATUSMSGITEM[ SELECTION ] == "Save" ))  ) 
                { 
                __context__.SourceCodeLine = 257;
                SAVE_PRESET  .Value = (ushort) ( Functions.LowWord( (uint) ( G_LASTITEM ) ) ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 258;
                // Clear is only stored by the three-button dialog, so CLEAR_PRESET is sent only
                // after PRESSANDHOLD saw SUPPORTSPRESETCLEAR high.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( G_STATUSMSGITEM[ SELECTION ] == "Clear" ))  ) 
                    { 
                    __context__.SourceCodeLine = 259;
                    CLEAR_PRESET  .Value = (ushort) ( Functions.LowWord( (uint) ( G_LASTITEM ) ) ) ; 
                    } 
                
                } 
            
            __context__.SourceCodeLine = 261;
            // When STATE is 1, an empty status message with zero values is sent in place of the
            // prompt. Any other STATE leaves the prompt as it is.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( STATE == 1 ))  ) 
                { 
                __context__.SourceCodeLine = 262;
                TRANSPORT._TriggerStatusMsgEvent("", (int) ( 0 ), "", "", (int) ( 0 ), (int) ( 0 )) ; 
                } 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Forwards text from SYSTEM to the TO_CLIENT serial output through a 255-character buffer.
        /// </summary>
        public void _TO_CLIENT (SimplSharpString TOCLIENT)
            {
            CrestronString _TEMPTOCLIENT;
            _TEMPTOCLIENT  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 255, this );
            
            try
            {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            
            __context__.SourceCodeLine = 268;
            _TEMPTOCLIENT  = ( CrestronString ) ( TOCLIENT.ToString() ) ; 
            __context__.SourceCodeLine = 270;
            TO_CLIENT  .UpdateValue ( _TEMPTOCLIENT  ) ; 
            
            }
            finally { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Returns 1 as soon as any slot from 1 to PRESETS_SUPPORTED holds text, and 0 otherwise. A
        /// PRESETS_SUPPORTED of 0 runs no checks and returns 0.
        /// </summary>
        private ushort PRESETSNOTEMPTY ( SplusExecutionContext __context__ )
            {
            ushort _COUNTER = 0;
            ushort _NOTEMPTY = 0;
            
            
            __context__.SourceCodeLine = 280;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort)PRESETS_SUPPORTED.UshortValue; 
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( _COUNTER  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (_COUNTER  >= __FN_FORSTART_VAL__1) && (_COUNTER  <= __FN_FOREND_VAL__1) ) : ( (_COUNTER  <= __FN_FORSTART_VAL__1) && (_COUNTER  >= __FN_FOREND_VAL__1) ) ; _COUNTER  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 282;
                // Only the length is tested, so a slot reading "Preset" also counts as not empty
                // here.
                if ( Functions.TestForTrue  ( Functions.Length( (CrestronString)BAND_PRESETS[ _COUNTER ] ))  ) 
                    { 
                    __context__.SourceCodeLine = 284;
                    _NOTEMPTY = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 285;
                    break ; 
                    } 
                
                __context__.SourceCodeLine = 280;
                } 
            
            __context__.SourceCodeLine = 288;
            return (ushort)( _NOTEMPTY) ; 
            
            }
            
        /// <summary>
        /// Hands this class's handlers to the library objects as delegates. This must run after
        /// LogosSimplSharpInitialize has created TRANSPORT, LIST and SYSTEM; until it runs, those
        /// objects have no handler to call for tuning, list or client requests.
        /// </summary>
        private void REGISTERDELEGATES ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 295;
            TRANSPORT.d_BandSelect = BANDSELECT; 
            __context__.SourceCodeLine = 296;
            TRANSPORT.d_DirectTune = DIRECTTUNE; 
            __context__.SourceCodeLine = 297;
            TRANSPORT.d_TuneUp = TUNEUP; 
            __context__.SourceCodeLine = 298;
            TRANSPORT.d_TuneDown = TUNEDOWN; 
            __context__.SourceCodeLine = 299;
            TRANSPORT.d_ScanUp = SCANUP; 
            __context__.SourceCodeLine = 300;
            TRANSPORT.d_ScanDown = SCANDOWN; 
            __context__.SourceCodeLine = 303;
            TRANSPORT.d_CyclePreset = CYCLEPRESET; 
            __context__.SourceCodeLine = 304;
            TRANSPORT.d_StatusMsgResponse = STATUSMSGRESPONSE; 
            __context__.SourceCodeLine = 307;
            LIST.d_Select = SELECT; 
            __context__.SourceCodeLine = 308;
            LIST.d_PressAndHold = PRESSANDHOLD; 
            __context__.SourceCodeLine = 310;
            LIST.d_GetData = GETDATA; 
            __context__.SourceCodeLine = 311;
            LIST.d_KeypadInput = KEYPADINPUT; 
            __context__.SourceCodeLine = 313;
            // SYSTEM sends outgoing client text back through _TO_CLIENT, which writes it to the
            // TO_CLIENT output.
            SYSTEM.d_ToClient = _TO_CLIENT; 
            
            
            }
            
        /// <summary>
        /// Counts, and when EXECUTE is nonzero also writes, the actions offered right now. The
        /// count is 11 on every path: six tune and band actions plus five preset slots. This lets
        /// COMPLETESTARTUP size TRANSPORT with a counting pass (EXECUTE 0) before any entry is
        /// written.
        /// </summary>
        private ushort _ACTIONSAVAILABLE ( SplusExecutionContext __context__, ushort EXECUTE )
            {
            ushort TEMPSUPP = 0;
            
            
            __context__.SourceCodeLine = 319;
            TEMPSUPP = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 322;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 322;
                TRANSPORT.ActionsAvailable[ TEMPSUPP] = "BandSelect" ; 
                }
            
            __context__.SourceCodeLine = 322;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 323;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 323;
                TRANSPORT.ActionsAvailable[ TEMPSUPP] = "DirectTune" ; 
                }
            
            __context__.SourceCodeLine = 323;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 324;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 324;
                TRANSPORT.ActionsAvailable[ TEMPSUPP] = "TuneUp" ; 
                }
            
            __context__.SourceCodeLine = 324;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 325;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 325;
                TRANSPORT.ActionsAvailable[ TEMPSUPP] = "TuneDown" ; 
                }
            
            __context__.SourceCodeLine = 325;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 326;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 326;
                TRANSPORT.ActionsAvailable[ TEMPSUPP] = "ScanUp" ; 
                }
            
            __context__.SourceCodeLine = 326;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 327;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 327;
                TRANSPORT.ActionsAvailable[ TEMPSUPP] = "ScanDown" ; 
                }
            
            __context__.SourceCodeLine = 327;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 330;
            // When some preset slot holds text, the five preset slots are SavePreset, ClearPreset,
            // RecallPreset, NextPreset and PreviousPreset.
            if ( Functions.TestForTrue  ( PRESETSNOTEMPTY( __context__ ))  ) 
                { 
                __context__.SourceCodeLine = 332;
                if ( Functions.TestForTrue  ( EXECUTE)  ) 
                    {
                    __context__.SourceCodeLine = 332;
                    TRANSPORT.ActionsAvailable[ TEMPSUPP] = "SavePreset" ; 
                    }
                
                __context__.SourceCodeLine = 332;
                TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
                __context__.SourceCodeLine = 333;
                // When clearing is not supported, the ClearPreset index is still counted but not
                // written, so that entry keeps whatever it held before and the following entries
                // stay at their fixed positions.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( EXECUTE ) && Functions.TestForTrue ( SUPPORTSPRESETCLEAR  .Value )) )) 
                    {
                    __context__.SourceCodeLine = 333;
                    TRANSPORT.ActionsAvailable[ TEMPSUPP] = "ClearPreset" ; 
                    }
                
                __context__.SourceCodeLine = 333;
                TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
                __context__.SourceCodeLine = 334;
                if ( Functions.TestForTrue  ( EXECUTE)  ) 
                    {
                    __context__.SourceCodeLine = 334;
                    TRANSPORT.ActionsAvailable[ TEMPSUPP] = "RecallPreset" ; 
                    }
                
                __context__.SourceCodeLine = 334;
                TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
                __context__.SourceCodeLine = 335;
                if ( Functions.TestForTrue  ( EXECUTE)  ) 
                    {
                    __context__.SourceCodeLine = 335;
                    TRANSPORT.ActionsAvailable[ TEMPSUPP] = "NextPreset" ; 
                    }
                
                __context__.SourceCodeLine = 335;
                TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
                __context__.SourceCodeLine = 336;
                if ( Functions.TestForTrue  ( EXECUTE)  ) 
                    {
                    __context__.SourceCodeLine = 336;
                    TRANSPORT.ActionsAvailable[ TEMPSUPP] = "PreviousPreset" ; 
                    }
                
                __context__.SourceCodeLine = 336;
                TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
                } 
            
            else 
                { 
                // With all presets empty, only SavePreset is offered and the four later slots are
                // written as empty strings. This keeps the count at 11.
                __context__.SourceCodeLine = 340;
                if ( Functions.TestForTrue  ( EXECUTE)  ) 
                    {
                    __context__.SourceCodeLine = 340;
                    TRANSPORT.ActionsAvailable[ TEMPSUPP] = "SavePreset" ; 
                    }
                
                __context__.SourceCodeLine = 340;
                TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
                __context__.SourceCodeLine = 341;
                if ( Functions.TestForTrue  ( EXECUTE)  ) 
                    {
                    __context__.SourceCodeLine = 341;
                    TRANSPORT.ActionsAvailable[TEMPSUPP] = "" ; 
                    }
                
                __context__.SourceCodeLine = 341;
                TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
                __context__.SourceCodeLine = 342;
                if ( Functions.TestForTrue  ( EXECUTE)  ) 
                    {
                    __context__.SourceCodeLine = 342;
                    TRANSPORT.ActionsAvailable[TEMPSUPP] = "" ; 
                    }
                
                __context__.SourceCodeLine = 342;
                TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
                __context__.SourceCodeLine = 343;
                if ( Functions.TestForTrue  ( EXECUTE)  ) 
                    {
                    __context__.SourceCodeLine = 343;
                    TRANSPORT.ActionsAvailable[TEMPSUPP] = "" ; 
                    }
                
                __context__.SourceCodeLine = 343;
                TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
                __context__.SourceCodeLine = 344;
                if ( Functions.TestForTrue  ( EXECUTE)  ) 
                    {
                    __context__.SourceCodeLine = 344;
                    TRANSPORT.ActionsAvailable[TEMPSUPP] = "" ; 
                    }
                
                __context__.SourceCodeLine = 344;
                TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
                } 
            
            __context__.SourceCodeLine = 347;
            return (ushort)( TEMPSUPP) ; 
            
            }
            
        /// <summary>
        /// Lists the eight actions the transport can ever perform, in a fixed order, using the same
        /// count-or-write scheme as _ACTIONSAVAILABLE. The result is 8 with either EXECUTE value.
        /// </summary>
        private ushort _ACTIONSSUPPORTED ( SplusExecutionContext __context__, ushort EXECUTE )
            {
            ushort TEMPSUPP = 0;
            
            
            __context__.SourceCodeLine = 353;
            TEMPSUPP = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 355;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 355;
                TRANSPORT.ActionsSupported[ TEMPSUPP] = "TuneUp" ; 
                }
            
            __context__.SourceCodeLine = 355;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 356;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 356;
                TRANSPORT.ActionsSupported[ TEMPSUPP] = "TuneDown" ; 
                }
            
            __context__.SourceCodeLine = 356;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 357;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 357;
                TRANSPORT.ActionsSupported[ TEMPSUPP] = "ScanUp" ; 
                }
            
            __context__.SourceCodeLine = 357;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 358;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 358;
                TRANSPORT.ActionsSupported[ TEMPSUPP] = "ScanDown" ; 
                }
            
            __context__.SourceCodeLine = 358;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 359;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 359;
                TRANSPORT.ActionsSupported[ TEMPSUPP] = "NextPreset" ; 
                }
            
            __context__.SourceCodeLine = 359;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 360;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 360;
                TRANSPORT.ActionsSupported[ TEMPSUPP] = "PreviousPreset" ; 
                }
            
            __context__.SourceCodeLine = 360;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 361;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 361;
                TRANSPORT.ActionsSupported[ TEMPSUPP] = "BandSelect" ; 
                }
            
            __context__.SourceCodeLine = 361;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 362;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 362;
                TRANSPORT.ActionsSupported[ TEMPSUPP] = "DirectTune" ; 
                }
            
            __context__.SourceCodeLine = 362;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 364;
            return (ushort)( TEMPSUPP) ; 
            
            }
            
        /// <summary>
        /// Lists the 13 properties the transport reports, from Version to Busy, using the same
        /// count-or-write scheme. COMPLETESTARTUP passes the counting result to
        /// TRANSPORT.Initialize.
        /// </summary>
        private ushort _PROPERTIESSUPPORTED ( SplusExecutionContext __context__, ushort EXECUTE )
            {
            ushort TEMPSUPP = 0;
            
            
            __context__.SourceCodeLine = 370;
            TEMPSUPP = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 372;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 372;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "Version" ; 
                }
            
            __context__.SourceCodeLine = 372;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 373;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 373;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "Instance" ; 
                }
            
            __context__.SourceCodeLine = 373;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 374;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 374;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "Language" ; 
                }
            
            __context__.SourceCodeLine = 374;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 375;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 375;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "ActionsSupported" ; 
                }
            
            __context__.SourceCodeLine = 375;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 376;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 376;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "ActionsAvailable" ; 
                }
            
            __context__.SourceCodeLine = 376;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 377;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 377;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "Band" ; 
                }
            
            __context__.SourceCodeLine = 377;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 378;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 378;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "ProviderName" ; 
                }
            
            __context__.SourceCodeLine = 378;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 379;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 379;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "PlayerIcon" ; 
                }
            
            __context__.SourceCodeLine = 379;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 380;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 380;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "PlayerName" ; 
                }
            
            __context__.SourceCodeLine = 380;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 382;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 382;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "MediaType" ; 
                }
            
            __context__.SourceCodeLine = 382;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 383;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 383;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "MediaReady" ; 
                }
            
            __context__.SourceCodeLine = 383;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 384;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 384;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "TextLines" ; 
                }
            
            __context__.SourceCodeLine = 384;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 385;
            if ( Functions.TestForTrue  ( EXECUTE)  ) 
                {
                __context__.SourceCodeLine = 385;
                TRANSPORT.PropertiesSupported[ TEMPSUPP] = "Busy" ; 
                }
            
            __context__.SourceCodeLine = 385;
            TEMPSUPP = (ushort) ( (TEMPSUPP + 1) ) ; 
            __context__.SourceCodeLine = 387;
            return (ushort)( TEMPSUPP) ; 
            
            }
            
        /// <summary>
        /// Sets the fixed identity values of the transport and the list, and registers AM and FM as
        /// providers 0 and 1. It runs after both Initialize calls in COMPLETESTARTUP.
        /// </summary>
        private void SETPROPERTIES ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 393;
            TRANSPORT.Version = (int) ( 1 ) ; 
            __context__.SourceCodeLine = 394;
            TRANSPORT.Instance = (int) ( 1 ) ; 
            __context__.SourceCodeLine = 395;
            TRANSPORT.Language = "English" ; 
            __context__.SourceCodeLine = 396;
            TRANSPORT.PlayerIcon = (int) ( 3 ) ; 
            __context__.SourceCodeLine = 397;
            TRANSPORT.PlayerName = "Tuner" ; 
            __context__.SourceCodeLine = 398;
            TRANSPORT.MediaType = "audio" ; 
            __context__.SourceCodeLine = 400;
            TRANSPORT.SetProviders( (int) ( 0 ), "AM") ; 
            __context__.SourceCodeLine = 401;
            TRANSPORT.SetProviders( (int) ( 1 ), "FM") ; 
            __context__.SourceCodeLine = 403;
            LIST.Version = (int) ( 1 ) ; 
            __context__.SourceCodeLine = 404;
            LIST.Instance = (int) ( 1 ) ; 
            __context__.SourceCodeLine = 405;
            LIST.Language = "English" ; 
            __context__.SourceCodeLine = 406;
            LIST.Title = "Presets" ; 
            __context__.SourceCodeLine = 407;
            // ItemCnt and MaxReqItems start at 20, the size of BAND_PRESETS. A band push after
            // startup replaces both with PRESETS_SUPPORTED.
            LIST.ItemCnt = (int) ( 20 ) ; 
            __context__.SourceCodeLine = 408;
            LIST.FindDesired = "" ; 
            __context__.SourceCodeLine = 409;
            LIST.FindSupported[ 0] = "" ; 
            __context__.SourceCodeLine = 411;
            LIST.Level = (int) ( 1 ) ; 
            __context__.SourceCodeLine = 412;
            LIST.Sorted = "none" ; 
            __context__.SourceCodeLine = 413;
            LIST.MaxReqItems = (int) ( 20 ) ; 
            __context__.SourceCodeLine = 414;
            LIST.ListSpecificFunctions[ 0] = "" ; 
            
            
            }
            
        /// <summary>
        /// Requests a transport state-changed event with debouncing. The first call starts a
        /// 50-hundredths (half-second) wait. Further calls while it is pending restart the
        /// countdown. A burst of metadata or scan changes therefore yields one event half a second
        /// after the last change.
        /// </summary>
        private void TRANSPORTSTATECHANGE ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 447;
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( G_TRANSPORTSTATECHANGE == 0 ))  ) 
                { 
                __context__.SourceCodeLine = 449;
                G_TRANSPORTSTATECHANGE = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 450;
                CreateWait ( "W_TSTATECHANGE" , 50 , W_TSTATECHANGE_Callback ) ;
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 457;
                // RetimeWait restarts the pending wait's countdown; it does not add a second wait.
                RetimeWait ( 50, "W_TSTATECHANGE" ) ; 
                }
            
            
            }
            
        /// <summary>
        /// Fires when the transport wait expires, then sends the single merged state-changed event.
        /// </summary>
        public void W_TSTATECHANGE_CallbackFn( object stateInfo )
        {
        
            try
            {
    	        Wait __LocalWait__ = (Wait)stateInfo;
    	        SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
    	        // The wait is removed from the module's list before any work, so a new CreateWait
    	        // under the same name can be started by the next change.
    	        __LocalWait__.RemoveFromList();
                
                
                __context__.SourceCodeLine = 453;
                // The flag is cleared before the event is sent, as for the list, so a change
                // during the send starts a new wait.
                G_TRANSPORTSTATECHANGE = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 452;
                TRANSPORT.TriggerStateChangedEvent ( ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
        }
        
    
        /// <summary>
        /// Debounces list state-changed events in the same way as TRANSPORTSTATECHANGE, using a
        /// 30-hundredths wait.
        /// </summary>
        private void LISTSTATECHANGE ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 462;
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( G_LISTSTATECHANGE == 0 ))  ) 
                { 
                __context__.SourceCodeLine = 464;
                G_LISTSTATECHANGE = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 465;
                CreateWait ( "W_LSTATECHANGE" , 30 , W_LSTATECHANGE_Callback ) ;
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 472;
                RetimeWait ( 30, "W_LSTATECHANGE" ) ; 
                }
            
            
            }
            
        /// <summary>
        /// Clears G_LISTSTATECHANGE before sending, so a change during the send starts a fresh wait
        /// rather than being lost.
        /// </summary>
        public void W_LSTATECHANGE_CallbackFn( object stateInfo )
        {
        
            try
            {
    	        Wait __LocalWait__ = (Wait)stateInfo;
    	        SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
    	        __LocalWait__.RemoveFromList();
                
                
                __context__.SourceCodeLine = 467;
                G_LISTSTATECHANGE = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 468;
                LIST.TriggerStateChangedEvent ( ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
        }
        
    
        /// <summary>
        /// Debounces list content updates with a 30-hundredths wait. When the wait expires, LIST is
        /// told that slots 1 to PRESETS_SUPPORTED have changed.
        /// </summary>
        private void LISTUPDATE ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 477;
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( G_LISTUPDATING == 0 ))  ) 
                { 
                __context__.SourceCodeLine = 479;
                G_LISTUPDATING = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 480;
                CreateWait ( "W_LISTUPDATE" , 30 , W_LISTUPDATE_Callback ) ;
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 487;
                RetimeWait ( 30, "W_LISTUPDATE" ) ; 
                }
            
            
            }
            
        public void W_LISTUPDATE_CallbackFn( object stateInfo )
        {
        
            try
            {
    	        Wait __LocalWait__ = (Wait)stateInfo;
    	        SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
    	        __LocalWait__.RemoveFromList();
                
                
                __context__.SourceCodeLine = 482;
                G_LISTUPDATING = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 483;
                // The update range is taken from PRESETS_SUPPORTED as it stands when the wait
                // expires, not when the update was requested.
                LIST.TriggerUpdateEvent( (int) ( 1 ), (int) PRESETS_SUPPORTED.IntValue) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
        }
        
    
        /// <summary>
        /// Tells the list its contents are gone; it is called on a band push before the list state
        /// change is queued.
        /// </summary>
        private void LISTCLEAR ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 492;
            LIST.TriggerClearEvent ( ) ; 
            
            
            }
            
        /// <summary>
        /// Publishes the current frequency as metadata slot 0. Unlike slots 1 to 3, it sends the
        /// state-changed event at once rather than through the debounce.
        /// </summary>
        private void SETFREQ ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 497;
            TRANSPORT.SetMetaData( (int) ( 0 ), CURRENT_FREQUENCY__DOLLAR__ .ToString()) ; 
            __context__.SourceCodeLine = 500;
            TRANSPORT.TriggerStateChangedEvent ( ) ; 
            
            
            }
            
        /// <summary>
        /// SETPS, SETRT and SETPT publish program service, radio text and program type as metadata
        /// slots 1, 2 and 3. Each then queues a debounced state change, so text arriving together
        /// produces one event.
        /// </summary>
        private void SETPS ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 505;
            TRANSPORT.SetMetaData( (int) ( 1 ), PROGRAM_SERVICE  .ToString()) ; 
            __context__.SourceCodeLine = 506;
            TRANSPORTSTATECHANGE (  __context__  ) ; 
            
            
            }
            
        private void SETRT ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 511;
            TRANSPORT.SetMetaData( (int) ( 2 ), RADIO_TEXT  .ToString()) ; 
            __context__.SourceCodeLine = 512;
            TRANSPORTSTATECHANGE (  __context__  ) ; 
            
            
            }
            
        private void SETPT ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 517;
            TRANSPORT.SetMetaData( (int) ( 3 ), PROGRAM_TYPE  .ToString()) ; 
            __context__.SourceCodeLine = 518;
            TRANSPORTSTATECHANGE (  __context__  ) ; 
            
            
            }
            
        /// <summary>
        /// Completes startup in a fixed order: initialize TRANSPORT and LIST with counts, attach
        /// delegates, set identity properties, then write the property and action lists. It then
        /// applies any band push that arrived early, sets G_CLASSINI, publishes the frequency, and
        /// clears both dictionaries.
        /// </summary>
        private void COMPLETESTARTUP ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 524;
            // Each list function is called here with EXECUTE 0, which only counts, giving 13, 8
            // and 11. TRANSPORT.Initialize receives these sizes before any entry is written.
            TRANSPORT.Initialize( (int) ( _PROPERTIESSUPPORTED( __context__ , 0) ), (int) ( _ACTIONSSUPPORTED( __context__ , 0) ), (int) ( _ACTIONSAVAILABLE( __context__ , 0) ), (int) ( 4 ), (int) ( 2 ) ) ; 
            __context__.SourceCodeLine = 526;
            LIST.Initialize( (int) ( 1 ), (int) ( 1 ), (int) ( 20 ) ) ; 
            __context__.SourceCodeLine = 528;
            REGISTERDELEGATES (  __context__  ) ; 
            __context__.SourceCodeLine = 529;
            SETPROPERTIES (  __context__  ) ; 
            __context__.SourceCodeLine = 530;
            // The second pass writes the entries. It must come after Initialize has been given the
            // counts from the first pass.
            _PROPERTIESSUPPORTED( __context__ , 1) ; 
            __context__.SourceCodeLine = 531;
            _ACTIONSSUPPORTED( __context__ , 1) ; 
            __context__.SourceCodeLine = 532;
            _ACTIONSAVAILABLE( __context__ , 1) ; 
            __context__.SourceCodeLine = 534;
            // ProviderName is set here only if a band push arrived before startup. Otherwise it
            // stays unset until the next band push.
            if ( Functions.TestForTrue  ( G_HWBANDPOSTPROC)  ) 
                { 
                __context__.SourceCodeLine = 536;
                G_HWBANDPOSTPROC = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 537;
                if ( Functions.TestForTrue  ( BAND_IS_FM  .Value)  ) 
                    {
                    __context__.SourceCodeLine = 538;
                    TRANSPORT.ProviderName = "FM" ; 
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 540;
                    TRANSPORT.ProviderName = "AM" ; 
                    }
                
                } 
            
            __context__.SourceCodeLine = 543;
            // From this point the input handlers act on changes, so SETFREQ below publishes the
            // frequency that was already present at startup.
            G_CLASSINI = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 544;
            SETFREQ (  __context__  ) ; 
            __context__.SourceCodeLine = 546;
            TRANSPORT.ClearDictionary ( ) ; 
            __context__.SourceCodeLine = 547;
            LIST.ClearDictionary ( ) ; 
            
            
            }
            
        /// <summary>
        /// Starts SYSTEM on the CIP port and Ethernet adapter taken from the analog inputs, and
        /// binds it to TRANSPORT and LIST. FunctionMain calls this before COMPLETESTARTUP.
        /// </summary>
        private void REGISTERCRPC ( SplusExecutionContext __context__ )
            {
            
            __context__.SourceCodeLine = 552;
            SYSTEM.Initialize( (ushort) ( CIP_PORT.UshortValue ), (ushort) ( ETHERNETADAPTERID.UshortValue ), TRANSPORT, LIST) ; 
            
            
            }
            
        /// <summary>
        /// Passes each new FROM_CLIENT string to SYSTEM. It does not check G_CLASSINI, so client
        /// traffic is forwarded even during startup.
        /// </summary>
        object FROM_CLIENT_OnChange_0 ( Object __EventInfo__ )
        
            {
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 561;
                SYSTEM.FromClient( FROM_CLIENT.ToString() ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    /// <summary>
    /// Republishes the frequency at once when it changes after startup. Changes that arrive before
    /// G_CLASSINI is set are picked up by the SETFREQ call in COMPLETESTARTUP.
    /// </summary>
    object CURRENT_FREQUENCY__DOLLAR___OnChange_1 ( Object __EventInfo__ )
    
        {
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            
            __context__.SourceCodeLine = 566;
            if ( Functions.TestForTrue  ( G_CLASSINI)  ) 
                {
                __context__.SourceCodeLine = 567;
                SETFREQ (  __context__  ) ; 
                }
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( __SignalEventArg__ ); }
        return this;
        
    }
    
/// <summary>
/// The program service, radio text and program type handlers each republish their metadata slot
/// after startup and queue one debounced state change. Changes that arrive before startup are not
/// published until the text changes again.
/// </summary>
object PROGRAM_SERVICE_OnChange_2 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 572;
        if ( Functions.TestForTrue  ( G_CLASSINI)  ) 
            {
            __context__.SourceCodeLine = 573;
            SETPS (  __context__  ) ; 
            }
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object RADIO_TEXT_OnChange_3 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 578;
        if ( Functions.TestForTrue  ( G_CLASSINI)  ) 
            {
            __context__.SourceCodeLine = 579;
            SETRT (  __context__  ) ; 
            }
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object PROGRAM_TYPE_OnChange_4 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 584;
        if ( Functions.TestForTrue  ( G_CLASSINI)  ) 
            {
            __context__.SourceCodeLine = 585;
            SETPT (  __context__  ) ; 
            }
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Runs on both edges of SCANNING. It sets StreamState to "Scanning" while high and to a single
/// space when low, then queues a debounced state change.
/// </summary>
object SCANNING_OnChange_5 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 602;
        if ( Functions.TestForTrue  ( G_CLASSINI)  ) 
            {
            __context__.SourceCodeLine = 604;
            if ( Functions.TestForTrue  ( SCANNING  .Value)  ) 
                {
                __context__.SourceCodeLine = 605;
                TRANSPORT.StreamState = "Scanning" ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 607;
                TRANSPORT.StreamState = " " ; 
                }
            
            __context__.SourceCodeLine = 609;
            TRANSPORTSTATECHANGE (  __context__  ) ; 
            }
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Runs on the rising edge of BAND_IS_FM. After startup it names the FM provider, resizes the list
/// to PRESETS_SUPPORTED, queues a transport change, clears the list and queues a list state change.
/// Before startup it only sets G_HWBANDPOSTPROC.
/// </summary>
object BAND_IS_FM_OnPush_6 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 615;
        if ( Functions.TestForTrue  ( G_CLASSINI)  ) 
            { 
            __context__.SourceCodeLine = 617;
            TRANSPORT.ProviderName = "FM" ; 
            __context__.SourceCodeLine = 618;
            LIST.ItemCnt = (int) ( PRESETS_SUPPORTED.IntValue ) ; 
            __context__.SourceCodeLine = 619;
            LIST.MaxReqItems = (int) ( PRESETS_SUPPORTED.IntValue ) ; 
            __context__.SourceCodeLine = 620;
            LIST.Level = (int) ( 1 ) ; 
            __context__.SourceCodeLine = 624;
            TRANSPORTSTATECHANGE (  __context__  ) ; 
            __context__.SourceCodeLine = 625;
            LISTCLEAR (  __context__  ) ; 
            __context__.SourceCodeLine = 626;
            LISTSTATECHANGE (  __context__  ) ; 
            __context__.SourceCodeLine = 627;
            // Resetting the pointer to 0 makes the next CYCLEPRESET start from slot 1 going up, or
            // from PRESETS_SUPPORTED going down.
            G_PRESETPOINTER = (int) ( 0 ) ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 631;
            G_HWBANDPOSTPROC = (ushort) ( 1 ) ; 
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Mirror of the FM handler for BAND_IS_AM, naming the AM provider. The steps and their order are
/// otherwise the same.
/// </summary>
object BAND_IS_AM_OnPush_7 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 636;
        if ( Functions.TestForTrue  ( G_CLASSINI)  ) 
            { 
            __context__.SourceCodeLine = 638;
            TRANSPORT.ProviderName = "AM" ; 
            __context__.SourceCodeLine = 639;
            LIST.ItemCnt = (int) ( PRESETS_SUPPORTED.IntValue ) ; 
            __context__.SourceCodeLine = 640;
            LIST.MaxReqItems = (int) ( PRESETS_SUPPORTED.IntValue ) ; 
            __context__.SourceCodeLine = 641;
            LIST.Level = (int) ( 1 ) ; 
            __context__.SourceCodeLine = 645;
            TRANSPORTSTATECHANGE (  __context__  ) ; 
            __context__.SourceCodeLine = 646;
            LISTCLEAR (  __context__  ) ; 
            __context__.SourceCodeLine = 647;
            LISTSTATECHANGE (  __context__  ) ; 
            __context__.SourceCodeLine = 648;
            G_PRESETPOINTER = (int) ( 0 ) ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 652;
            G_HWBANDPOSTPROC = (ushort) ( 1 ) ; 
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Runs when any of the 20 preset slots changes after startup. The first change starts a
/// 30-hundredths wait and later ones retime it, so loading all presets at once leads to one
/// refresh.
/// </summary>
object BAND_PRESETS_OnChange_8 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 657;
        if ( Functions.TestForTrue  ( G_CLASSINI)  ) 
            { 
            __context__.SourceCodeLine = 659;
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( G_PRESETCHANGING == 0 ))  ) 
                { 
                __context__.SourceCodeLine = 661;
                G_PRESETCHANGING = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 662;
                CreateWait ( "W_PRESETUPDATE" , 30 , W_PRESETUPDATE_Callback ) ;
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 673;
                RetimeWait ( 30, "W_PRESETUPDATE" ) ; 
                } 
            
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Fires after preset changes settle. It clears G_PRESETCHANGING first, so a new edit starts a new
/// wait, then queues the list update, rewrites the available actions, queues a transport change and
/// clears busy.
/// </summary>
public void W_PRESETUPDATE_CallbackFn( object stateInfo )
{

    try
    {
        Wait __LocalWait__ = (Wait)stateInfo;
        SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
        __LocalWait__.RemoveFromList();
        
        
        __context__.SourceCodeLine = 664;
        G_PRESETCHANGING = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 666;
        // LISTUPDATE starts its own 30-hundredths wait, so the list update event follows roughly
        // 0.3 s after this callback, or about 0.6 s after the last preset change.
        LISTUPDATE (  __context__  ) ; 
        __context__.SourceCodeLine = 667;
        // Actions are rewritten because the preset slots may have gone from all empty to used, or
        // the reverse, which changes which five preset entries are offered.
        _ACTIONSAVAILABLE( __context__ , 1) ; 
        __context__.SourceCodeLine = 668;
        TRANSPORTSTATECHANGE (  __context__  ) ; 
        __context__.SourceCodeLine = 669;
        TRANSPORT._TriggerBusyEvent( (int) ( 0 ), (int) ( 0 ) ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
}

/// <summary>
/// Resets every flag, waits for the module's initialization to complete, then runs REGISTERCRPC and
/// COMPLETESTARTUP in that order.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        
        __context__.SourceCodeLine = 682;
        G_CLASSINI = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 683;
        G_TRANSPORTSTATECHANGE = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 684;
        G_LISTSTATECHANGE = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 685;
        G_LISTUPDATING = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 686;
        G_HWBANDPOSTPROC = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 687;
        G_PRESETCHANGING = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 689;
        // WaitForInitializationComplete runs before the startup calls, so they read input values
        // that have been set rather than defaults.
        WaitForInitializationComplete ( ) ; 
        __context__.SourceCodeLine = 690;
        REGISTERCRPC (  __context__  ) ; 
        __context__.SourceCodeLine = 691;
        COMPLETESTARTUP (  __context__  ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    return __obj__;
    
}

/// <summary>
/// Creates the NVRAM structure, the dialog label buffers, every signal with its list registration,
/// the wait callbacks and the change handlers. Signals must exist before handlers are attached to
/// them.
/// </summary>
public override void LogosSplusInitialize()
{
    _SplusNVRAM = new SplusNVRAM( this );
    
    // Six label buffers of 20 characters are allocated; the dialog code fills slots 1 to 3.
    G_STATUSMSGITEM  = new CrestronString[ 6 ];
    for( uint i = 0; i < 6; i++ )
    {
        G_STATUSMSGITEM [i] = new CrestronString( CrestronStringEncoding.eEncodingASCII, 20, this );
    }
    
    BAND_IS_FM = new Crestron.Logos.SplusObjects.DigitalInput( BAND_IS_FM__DigitalInput__, this );
    m_DigitalInputList.Add( BAND_IS_FM__DigitalInput__, BAND_IS_FM );
    
    BAND_IS_AM = new Crestron.Logos.SplusObjects.DigitalInput( BAND_IS_AM__DigitalInput__, this );
    m_DigitalInputList.Add( BAND_IS_AM__DigitalInput__, BAND_IS_AM );
    
    EUROPEAN = new Crestron.Logos.SplusObjects.DigitalInput( EUROPEAN__DigitalInput__, this );
    m_DigitalInputList.Add( EUROPEAN__DigitalInput__, EUROPEAN );
    
    SCANNING = new Crestron.Logos.SplusObjects.DigitalInput( SCANNING__DigitalInput__, this );
    m_DigitalInputList.Add( SCANNING__DigitalInput__, SCANNING );
    
    SUPPORTSPRESETCLEAR = new Crestron.Logos.SplusObjects.DigitalInput( SUPPORTSPRESETCLEAR__DigitalInput__, this );
    m_DigitalInputList.Add( SUPPORTSPRESETCLEAR__DigitalInput__, SUPPORTSPRESETCLEAR );
    
    BAND = new Crestron.Logos.SplusObjects.DigitalOutput( BAND__DigitalOutput__, this );
    m_DigitalOutputList.Add( BAND__DigitalOutput__, BAND );
    
    TUNE_UP = new Crestron.Logos.SplusObjects.DigitalOutput( TUNE_UP__DigitalOutput__, this );
    m_DigitalOutputList.Add( TUNE_UP__DigitalOutput__, TUNE_UP );
    
    TUNE_DOWN = new Crestron.Logos.SplusObjects.DigitalOutput( TUNE_DOWN__DigitalOutput__, this );
    m_DigitalOutputList.Add( TUNE_DOWN__DigitalOutput__, TUNE_DOWN );
    
    SCAN_UP = new Crestron.Logos.SplusObjects.DigitalOutput( SCAN_UP__DigitalOutput__, this );
    m_DigitalOutputList.Add( SCAN_UP__DigitalOutput__, SCAN_UP );
    
    SCAN_DOWN = new Crestron.Logos.SplusObjects.DigitalOutput( SCAN_DOWN__DigitalOutput__, this );
    m_DigitalOutputList.Add( SCAN_DOWN__DigitalOutput__, SCAN_DOWN );
    
    PRESETS_SUPPORTED = new Crestron.Logos.SplusObjects.AnalogInput( PRESETS_SUPPORTED__AnalogSerialInput__, this );
    m_AnalogInputList.Add( PRESETS_SUPPORTED__AnalogSerialInput__, PRESETS_SUPPORTED );
    
    CIP_PORT = new Crestron.Logos.SplusObjects.AnalogInput( CIP_PORT__AnalogSerialInput__, this );
    m_AnalogInputList.Add( CIP_PORT__AnalogSerialInput__, CIP_PORT );
    
    ETHERNETADAPTERID = new Crestron.Logos.SplusObjects.AnalogInput( ETHERNETADAPTERID__AnalogSerialInput__, this );
    m_AnalogInputList.Add( ETHERNETADAPTERID__AnalogSerialInput__, ETHERNETADAPTERID );
    
    CURRENT_FREQUENCY__DOLLAR__ = new Crestron.Logos.SplusObjects.StringInput( CURRENT_FREQUENCY__DOLLAR____AnalogSerialInput__, 14, this );
    m_StringInputList.Add( CURRENT_FREQUENCY__DOLLAR____AnalogSerialInput__, CURRENT_FREQUENCY__DOLLAR__ );
    
    PROGRAM_SERVICE = new Crestron.Logos.SplusObjects.StringInput( PROGRAM_SERVICE__AnalogSerialInput__, 8, this );
    m_StringInputList.Add( PROGRAM_SERVICE__AnalogSerialInput__, PROGRAM_SERVICE );
    
    RADIO_TEXT = new Crestron.Logos.SplusObjects.StringInput( RADIO_TEXT__AnalogSerialInput__, 64, this );
    m_StringInputList.Add( RADIO_TEXT__AnalogSerialInput__, RADIO_TEXT );
    
    PROGRAM_TYPE = new Crestron.Logos.SplusObjects.StringInput( PROGRAM_TYPE__AnalogSerialInput__, 31, this );
    m_StringInputList.Add( PROGRAM_TYPE__AnalogSerialInput__, PROGRAM_TYPE );
    
    FROM_CLIENT = new Crestron.Logos.SplusObjects.StringInput( FROM_CLIENT__AnalogSerialInput__, 255, this );
    m_StringInputList.Add( FROM_CLIENT__AnalogSerialInput__, FROM_CLIENT );
    
    BAND_PRESETS = new InOutArray<StringInput>( 20, this );
    for( uint i = 0; i < 20; i++ )
    {
        // Each element i+1 gets join number 8+i, so slots 1 to 20 map to joins 8 to 27, each
        // limited to 13 characters.
        BAND_PRESETS[i+1] = new Crestron.Logos.SplusObjects.StringInput( BAND_PRESETS__AnalogSerialInput__ + i, BAND_PRESETS__AnalogSerialInput__, 13, this );
        m_StringInputList.Add( BAND_PRESETS__AnalogSerialInput__ + i, BAND_PRESETS[i+1] );
    }
    
    RECALL_PRESET = new Crestron.Logos.SplusObjects.AnalogOutput( RECALL_PRESET__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( RECALL_PRESET__AnalogSerialOutput__, RECALL_PRESET );
    
    SAVE_PRESET = new Crestron.Logos.SplusObjects.AnalogOutput( SAVE_PRESET__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( SAVE_PRESET__AnalogSerialOutput__, SAVE_PRESET );
    
    CLEAR_PRESET = new Crestron.Logos.SplusObjects.AnalogOutput( CLEAR_PRESET__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( CLEAR_PRESET__AnalogSerialOutput__, CLEAR_PRESET );
    
    TUNE_AM = new Crestron.Logos.SplusObjects.AnalogOutput( TUNE_AM__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( TUNE_AM__AnalogSerialOutput__, TUNE_AM );
    
    TUNE_FM = new Crestron.Logos.SplusObjects.AnalogOutput( TUNE_FM__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( TUNE_FM__AnalogSerialOutput__, TUNE_FM );
    
    TO_CLIENT = new Crestron.Logos.SplusObjects.StringOutput( TO_CLIENT__AnalogSerialOutput__, this );
    m_StringOutputList.Add( TO_CLIENT__AnalogSerialOutput__, TO_CLIENT );
    
    W_TSTATECHANGE_Callback = new WaitFunction( W_TSTATECHANGE_CallbackFn );
    W_LSTATECHANGE_Callback = new WaitFunction( W_LSTATECHANGE_CallbackFn );
    W_LISTUPDATE_Callback = new WaitFunction( W_LISTUPDATE_CallbackFn );
    W_PRESETUPDATE_Callback = new WaitFunction( W_PRESETUPDATE_CallbackFn );
    // Serial handlers fire on every new string. SCANNING uses OnDigitalChange, so both edges run
    // its handler.
    FROM_CLIENT.OnSerialChange.Add( new InputChangeHandlerWrapper( FROM_CLIENT_OnChange_0, false ) );
    CURRENT_FREQUENCY__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( CURRENT_FREQUENCY__DOLLAR___OnChange_1, false ) );
    PROGRAM_SERVICE.OnSerialChange.Add( new InputChangeHandlerWrapper( PROGRAM_SERVICE_OnChange_2, false ) );
    RADIO_TEXT.OnSerialChange.Add( new InputChangeHandlerWrapper( RADIO_TEXT_OnChange_3, false ) );
    PROGRAM_TYPE.OnSerialChange.Add( new InputChangeHandlerWrapper( PROGRAM_TYPE_OnChange_4, false ) );
    SCANNING.OnDigitalChange.Add( new InputChangeHandlerWrapper( SCANNING_OnChange_5, false ) );
    // The band inputs use OnDigitalPush, so only a rising edge runs their handlers. A band going
    // low on its own does nothing.
    BAND_IS_FM.OnDigitalPush.Add( new InputChangeHandlerWrapper( BAND_IS_FM_OnPush_6, false ) );
    BAND_IS_AM.OnDigitalPush.Add( new InputChangeHandlerWrapper( BAND_IS_AM_OnPush_7, false ) );
    // One handler serves all 20 preset slots; it does not look at which slot changed, since the
    // refresh it starts covers the whole list.
    for( uint i = 0; i < 20; i++ )
        BAND_PRESETS[i+1].OnSerialChange.Add( new InputChangeHandlerWrapper( BAND_PRESETS_OnChange_8, false ) );
        
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
}

/// <summary>
/// Creates the three library objects that REGISTERCRPC and COMPLETESTARTUP later initialize and
/// wire together.
/// </summary>
public override void LogosSimplSharpInitialize()
{
    
    SYSTEM  = new AmFmSystem();
    TRANSPORT  = new AmFmTransport();
    LIST  = new AmFmList();
    
    
}

// Constructor
public CrestronModuleClass_AMFM_CORE3_MEDIA_PLAYER_ENGINE_V2_2_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}


/// <summary>
/// Returns 1 for null and 0 otherwise, using the integer truth values this module uses elsewhere.
/// </summary>
public int IsNull( object obj )
{
   return (obj == null) ? 1 : 0;
}
/// <summary>
/// This NVRAM structure has no fields, so the module keeps no values in nonvolatile memory.
/// </summary>
[SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : SplusStructureBase
{

    public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
    

    
};

/// <summary>
/// Wraps CEvent so Reset, Set and Wait return 1 or 0 instead of bool, matching this module's
/// integer truth values.
/// </summary>
public class __CEvent__ : CEvent
{
    public __CEvent__() {}
    public void Close() { base.Close(); }
    public int Reset() { return base.Reset() ? 1 : 0; }
    public int Set() { return base.Set() ? 1 : 0; }
    public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
}
/// <summary>
/// Wraps CMutex in the same way, so WaitForMutex returns 1 or 0.
/// </summary>
public class __CMutex__ : CMutex
{
    public __CMutex__() {}
    public void Close() { base.Close(); }
    public void ReleaseMutex() { base.ReleaseMutex(); }
    public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
}
}
}
