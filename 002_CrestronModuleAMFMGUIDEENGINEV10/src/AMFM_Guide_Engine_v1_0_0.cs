/*
 * Answers pipe-separated, carriage-return-terminated requests arriving on GUIDEREQUEST__DOLLAR__
 * and writes replies to GUIDERESPONSE__DOLLAR__. A request can ask for pages of AM or FM preset
 * values read from the AMPRESETIN and FMPRESETIN analog arrays, for preset counts, for a channel
 * number to be pushed to NEWAMCHANNEL or NEWFMCHANNEL, or for a preset to be saved. A save request
 * only records the target preset, the requester's ID and a save type in class fields, then raises
 * either a digital save output or an analog mode output, chosen by AFCAMFMACTIVE. The matching
 * feedback handler (a push on a SAVEFB input or a change on a MODEFB input) checks that stored
 * state, pulses the saved preset's feedback output, clears the fields and replies to the stored
 * requester. LogosSplusInitialize builds the signals and attaches the handlers, and FunctionMain
 * zeroes the SEMAPHORE2 guard that stops the request handler from running twice at once.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace CrestronModule_AMFM_GUIDE_ENGINE_V1_0_0
{
    /// <summary>
    /// Each instance keeps its pending-save state in the private ushort fields further down, and
    /// all five event handlers read or write that state. Only the request handler is guarded
    /// against overlapping runs, through SEMAPHORE2.
    /// </summary>
    public class CrestronModuleClass_AMFM_GUIDE_ENGINE_V1_0_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        /// <summary>
        /// Declares no fields of its own. LogosSplusInitialize creates one instance, populates its
        /// attribute list and assigns it to NVRAM.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM(SplusObject __caller__) : base(__caller__) {}
            
        }
        
        /// <summary>
        /// Stays null until LogosSplusInitialize replaces it.
        /// </summary>
        SplusNVRAM _SplusNVRAM = null;
        
        /// <summary>
        /// Runs whenever text arrives on GUIDEREQUEST__DOLLAR__ and drains every complete line from
        /// it. Each line is split on '|' into a requester ID, a command number and up to two
        /// numeric arguments, and the command number picks the branch: 11 and 12 list AM and FM
        /// presets, 21 and 22 report preset counts, 31, 32, 23 and 24 set a channel output, and 33
        /// to 36 start a preset save that the feedback handlers finish later. A command number
        /// matching none of these is consumed without any reply.
        /// </summary>
        object GUIDEREQUEST__DOLLAR___OnChange_0 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                // These locals are declared once per event, so inside the while loop their values
                // carry over from one line to the next. Every branch assigns each value it reads
                // before using it, so nothing stale from an earlier line leaks into a reply.
                ushort CHANNEL = 0;
                ushort NUMTOSEND = 0;
                ushort COMMAND = 0;
                ushort NEWPRESETSTARTINDEX = 0;
                ushort LENGTH = 0;
                ushort ENDINDEX = 0;
                ushort CH = 0;
                ushort NUMREQUESTED = 0;
                ushort NEWPRESETNUMBERS = 0;
                ushort PRESETTOSAVE = 0;
                ushort NEWCHANNEL = 0;
                
                
                // Holds one request line at a time, capped at 255 ASCII characters, the same size
                // as the GUIDEREQUEST__DOLLAR__ buffer it is taken from.
                CrestronString Buff;
                Buff  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 255, this );
                
                 
                __context__.SourceCodeLine = 101;
                // SEMAPHORE2 makes the handler non-reentrant. If another serial change fires while
                // a drain is running, that second call returns at once and leaves its text in the
                // buffer, where the running while loop finds it on its next check, so no request
                // is skipped.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( SEMAPHORE2 == 0 ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 103;
                    SEMAPHORE2 = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 104;
                    // Keeps going while a carriage return is still in the buffer. Several requests
                    // arriving together are therefore answered in order, and a trailing partial
                    // line without its terminator stays buffered until more text arrives.
                    while ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Find( "\r", GUIDEREQUEST__DOLLAR__  ) > 0 ) ) ) ) 
                        { 
                        __context__.SourceCodeLine = 106;
                        // Remove cuts everything up to and including the first carriage return out
                        // of the buffer, so Buff always ends in '\r'. The ENDINDEX searches in the
                        // listing commands depend on that terminator being present.
                        Buff  .UpdateValue ( Functions.Remove ( "\r" , GUIDEREQUEST__DOLLAR__ )  ) ; 
                        __context__.SourceCodeLine = 107;
                        // COMMAND, NEWPRESETSTARTINDEX and LENGTH hold the 1-based positions of
                        // the first, second and third '|', each search starting one character past
                        // the previous hit. For the line '7|11|5|8\r' they come out as 2, 5 and 7.
                        COMMAND = (ushort) ( Functions.Find( "|", Buff ) ) ; 
                        __context__.SourceCodeLine = 108;
                        NEWPRESETSTARTINDEX = (ushort) ( Functions.Find( "|", Buff , ( COMMAND + 1 ) ) ) ; 
                        __context__.SourceCodeLine = 109;
                        LENGTH = (ushort) ( Functions.Find( "|", Buff , ( NEWPRESETSTARTINDEX + 1 ) ) ) ; 
                        __context__.SourceCodeLine = 110;
                        // Atoi over the whole line yields the leading number, the requester ID
                        // from the first field. It is echoed as the first field of every reply and
                        // is stored for the deferred replies of preset saves.
                        CH = (ushort) ( Functions.Atoi( Buff ) ) ; 
                        __context__.SourceCodeLine = 111;
                        // The command number is the text between the first and second '|'. For
                        // '7|11|5|8\r' this is Mid(Buff, 3, 5 - 2 - 1), the two characters '11',
                        // so PRESETTOSAVE becomes 11.
                        PRESETTOSAVE = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (COMMAND + 1), (NEWPRESETSTARTINDEX - COMMAND - 1) ) ) ) ; 
                        __context__.SourceCodeLine = 112;
                        // Command 11 lists AM presets as numbered reply rows. The third field is
                        // the number of rows wanted and the fourth is the preset number to start
                        // listing from.
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 11 ) ) ) ) 
                            { 
                            __context__.SourceCodeLine = 114;
                            // Finds the terminating carriage return after the third '|'. In the
                            // example it sits at position 9, so the fourth field is Mid(Buff, 8, 9
                            // - 7 - 1) = '8' and the third is Mid(Buff, 6, 7 - 5 - 1) = '5': five
                            // rows requested, starting at preset 8.
                            ENDINDEX = (ushort) ( Functions.Find( "\r", Buff , ( LENGTH + 1 ) ) ) ; 
                            __context__.SourceCodeLine = 115;
                            NUMREQUESTED = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (NEWPRESETSTARTINDEX + 1), (LENGTH - NEWPRESETSTARTINDEX - 1) ) ) ) ; 
                            __context__.SourceCodeLine = 116;
                            NEWPRESETNUMBERS = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (LENGTH + 1), (ENDINDEX - LENGTH - 1) ) ) ) ; 
                            __context__.SourceCodeLine = 117;
                            // NUMTOSEND counts the rows already sent and doubles as the row number
                            // written into each reply, so rows are numbered from 1 whatever preset
                            // they show.
                            NUMTOSEND = (ushort) ( 0 ) ; 
                            __context__.SourceCodeLine = 118;
                            // With AFCAMFMACTIVE high only AM presets 1 to 10 are listed; with it
                            // low the else branch lists 1 to 20 from the same AMPRESETIN array.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 1 ) ) ) ) 
                                {
                                __context__.SourceCodeLine = 120;
                                // A start preset of 0 or above the limit skips the listing
                                // entirely. NUMTOSEND then stays 0, so every requested row comes
                                // from the filler loop below.
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( NEWPRESETNUMBERS > 0 && NEWPRESETNUMBERS <= 10 ) ) ) ) 
                                    { 
                                    __context__.SourceCodeLine = 122;
                                    // Walks from the start preset up to the last available one,
                                    // sending one reply per preset. Each reply is
                                    // ID|command|row|value followed by empty fields, with the
                                    // optional label in the sixth field.
                                    for ( CHANNEL  = (ushort) ( NEWPRESETNUMBERS ) ; (CHANNEL  >= NEWPRESETNUMBERS) && (CHANNEL  <= 10) ; CHANNEL  += (ushort)( 1 ) ) 
                                        { 
                                        __context__.SourceCodeLine = 124;
                                        NUMTOSEND = (ushort) ( (NUMTOSEND + 1) ) ; 
                                        __context__.SourceCodeLine = 125;
                                        // A preset input reading 0 is sent with value 0 plus a
                                        // 'Preset N' label carrying the preset number; any other
                                        // reading is sent as the value with the label field left
                                        // empty.
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AMPRESETIN[ CHANNEL ]  .UshortValue == 0 ) ) ) ) 
                                            {
                                            __context__.SourceCodeLine = 126;
                                            MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}||Preset {4:d}|||\r", (ushort)CH, (short)PRESETTOSAVE, (short)NUMTOSEND, (short)0, (short)CHANNEL) ; 
                                            }
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 128;
                                            MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|||||\r", (ushort)CH, (short)PRESETTOSAVE, (short)NUMTOSEND, (short)AMPRESETIN[ CHANNEL ] .UshortValue) ; 
                                            }
                                        
                                        __context__.SourceCodeLine = 130;
                                        // Stops once the requested number of rows has gone out.
                                        // The test comes after the send, so a request for 0 rows
                                        // still produces one row when the start preset is in
                                        // range.
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( NUMTOSEND >= NUMREQUESTED ) ) ) ) 
                                            {
                                            __context__.SourceCodeLine = 131;
                                            break ; 
                                            }
                                        
                                        __context__.SourceCodeLine = 122;
                                        } 
                                    
                                    } 
                                
                                __context__.SourceCodeLine = 134;
                                // Pads the reply when the presets ran out before the request was
                                // met. With AFCAMFMACTIVE high and '7|11|5|8\r', presets 8, 9 and
                                // 10 go out as rows 1 to 3, then rows 4 and 5 follow as filler.
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( NUMTOSEND < NUMREQUESTED ) ) ) ) 
                                    { 
                                    __context__.SourceCodeLine = 136;
                                    // Filler rows are numbered from NUMTOSEND+1 up to NUMREQUESTED
                                    // and carry 256 in the value field. When NUMREQUESTED is 65535
                                    // the upper test never fails, and it is the lower-bound test
                                    // that ends the loop once the ushort counter wraps back to 0.
                                    for ( CHANNEL  = (ushort) ( ( NUMTOSEND + 1 ) ) ; (CHANNEL  >= ( NUMTOSEND + 1 )) && (CHANNEL  <= NUMREQUESTED) ; CHANNEL  += (ushort)( 1 ) ) 
                                        { 
                                        __context__.SourceCodeLine = 138;
                                        MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|||||\r", (ushort)CH, (short)PRESETTOSAVE, (short)CHANNEL, (short)256) ; 
                                        __context__.SourceCodeLine = 136;
                                        } 
                                    
                                    }
                                
                                }
                            
                            else 
                                {
                                __context__.SourceCodeLine = 142;
                                // Same listing and padding as the branch above, but over AM
                                // presets 1 to 20, so a start preset of 11 to 20 is only accepted
                                // in this mode.
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 0 ) ) ) ) 
                                    {
                                    __context__.SourceCodeLine = 144;
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( NEWPRESETNUMBERS > 0 && NEWPRESETNUMBERS <= 20 ) ) ) ) 
                                        { 
                                        __context__.SourceCodeLine = 146;
                                        for ( CHANNEL  = (ushort) ( NEWPRESETNUMBERS ) ; (CHANNEL  >= NEWPRESETNUMBERS) && (CHANNEL  <= 20) ; CHANNEL  += (ushort)( 1 ) ) 
                                            { 
                                            __context__.SourceCodeLine = 148;
                                            NUMTOSEND = (ushort) ( (NUMTOSEND + 1) ) ; 
                                            __context__.SourceCodeLine = 149;
                                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AMPRESETIN[ CHANNEL ]  .UshortValue == 0 ) ) ) ) 
                                                {
                                                __context__.SourceCodeLine = 150;
                                                MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}||Preset {4:d}|||\r", (ushort)CH, (short)PRESETTOSAVE, (short)NUMTOSEND, (short)0, (short)CHANNEL) ; 
                                                }
                                            
                                            else 
                                                {
                                                __context__.SourceCodeLine = 152;
                                                MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|||||\r", (ushort)CH, (short)PRESETTOSAVE, (short)NUMTOSEND, (short)AMPRESETIN[ CHANNEL ] .UshortValue) ; 
                                                }
                                            
                                            __context__.SourceCodeLine = 154;
                                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( NUMTOSEND >= NUMREQUESTED ) ) ) ) 
                                                {
                                                __context__.SourceCodeLine = 155;
                                                break ; 
                                                }
                                            
                                            __context__.SourceCodeLine = 146;
                                            } 
                                        
                                        } 
                                    
                                    __context__.SourceCodeLine = 158;
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( NUMTOSEND < NUMREQUESTED ) ) ) ) 
                                        { 
                                        __context__.SourceCodeLine = 160;
                                        for ( CHANNEL  = (ushort) ( ( NUMTOSEND + 1 ) ) ; (CHANNEL  >= ( NUMTOSEND + 1 )) && (CHANNEL  <= NUMREQUESTED) ; CHANNEL  += (ushort)( 1 ) ) 
                                            { 
                                            __context__.SourceCodeLine = 162;
                                            MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|||||\r", (ushort)CH, (short)PRESETTOSAVE, (short)CHANNEL, (short)256) ; 
                                            __context__.SourceCodeLine = 160;
                                            } 
                                        
                                        }
                                    
                                    }
                                
                                }
                            
                            } 
                        
                        else 
                            {
                            __context__.SourceCodeLine = 167;
                            // Command 12 lists FM presets from FMPRESETIN with the same fields,
                            // row numbering, 'Preset N' labels and 256 filler rows as command 11.
                            // The limit is 20 whatever AFCAMFMACTIVE says.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 12 ) ) ) ) 
                                { 
                                __context__.SourceCodeLine = 169;
                                // Same field extraction as command 11: ENDINDEX locates the
                                // carriage return, the third field becomes NUMREQUESTED and the
                                // fourth the start preset.
                                ENDINDEX = (ushort) ( Functions.Find( "\r", Buff , ( LENGTH + 1 ) ) ) ; 
                                __context__.SourceCodeLine = 170;
                                NUMREQUESTED = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (NEWPRESETSTARTINDEX + 1), (LENGTH - NEWPRESETSTARTINDEX - 1) ) ) ) ; 
                                __context__.SourceCodeLine = 171;
                                NEWPRESETNUMBERS = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (LENGTH + 1), (ENDINDEX - LENGTH - 1) ) ) ) ; 
                                __context__.SourceCodeLine = 172;
                                NUMTOSEND = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 173;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( NEWPRESETNUMBERS > 0 && NEWPRESETNUMBERS <= 20 ) ) ) ) 
                                    { 
                                    __context__.SourceCodeLine = 175;
                                    for ( CHANNEL  = (ushort) ( NEWPRESETNUMBERS ) ; (CHANNEL  >= NEWPRESETNUMBERS) && (CHANNEL  <= 20) ; CHANNEL  += (ushort)( 1 ) ) 
                                        { 
                                        __context__.SourceCodeLine = 177;
                                        NUMTOSEND = (ushort) ( (NUMTOSEND + 1) ) ; 
                                        __context__.SourceCodeLine = 178;
                                        // A zero reading on FMPRESETIN gets the 'Preset N' label,
                                        // exactly as for AM.
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( FMPRESETIN[ CHANNEL ]  .UshortValue == 0 ) ) ) ) 
                                            {
                                            __context__.SourceCodeLine = 179;
                                            MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}||Preset {4:d}|||\r", (ushort)CH, (short)PRESETTOSAVE, (short)NUMTOSEND, (short)0, (short)CHANNEL) ; 
                                            }
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 181;
                                            MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|||||\r", (ushort)CH, (short)PRESETTOSAVE, (short)NUMTOSEND, (short)FMPRESETIN[ CHANNEL ] .UshortValue) ; 
                                            }
                                        
                                        __context__.SourceCodeLine = 183;
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( NUMTOSEND >= NUMREQUESTED ) ) ) ) 
                                            {
                                            __context__.SourceCodeLine = 184;
                                            break ; 
                                            }
                                        
                                        __context__.SourceCodeLine = 175;
                                        } 
                                    
                                    } 
                                
                                __context__.SourceCodeLine = 187;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( NUMTOSEND < NUMREQUESTED ) ) ) ) 
                                    { 
                                    __context__.SourceCodeLine = 189;
                                    // Filler rows after the FM presets run out, numbered on from
                                    // the last row sent.
                                    for ( CHANNEL  = (ushort) ( ( NUMTOSEND + 1 ) ) ; (CHANNEL  >= ( NUMTOSEND + 1 )) && (CHANNEL  <= NUMREQUESTED) ; CHANNEL  += (ushort)( 1 ) ) 
                                        { 
                                        __context__.SourceCodeLine = 191;
                                        MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|||||\r", (ushort)CH, (short)PRESETTOSAVE, (short)CHANNEL, (short)256) ; 
                                        __context__.SourceCodeLine = 189;
                                        } 
                                    
                                    } 
                                
                                } 
                            
                            else 
                                {
                                __context__.SourceCodeLine = 195;
                                // Command 21 replies ID|21|count with the number of AM presets
                                // available in the current mode: 10 when AFCAMFMACTIVE is high, 20
                                // when it is low.
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 21 ) ) ) ) 
                                    { 
                                    __context__.SourceCodeLine = 197;
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 1 ) ) ) ) 
                                        {
                                        __context__.SourceCodeLine = 199;
                                        MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}||\r", (ushort)CH, (short)PRESETTOSAVE, (short)10) ; 
                                        }
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 201;
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 0 ) ) ) ) 
                                            {
                                            __context__.SourceCodeLine = 203;
                                            MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}||\r", (ushort)CH, (short)PRESETTOSAVE, (short)20) ; 
                                            }
                                        
                                        }
                                    
                                    } 
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 206;
                                    // Command 22 replies ID|22|20, the FM preset count, which does
                                    // not depend on the mode.
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 22 ) ) ) ) 
                                        { 
                                        __context__.SourceCodeLine = 208;
                                        MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}||\r", (ushort)CH, (short)PRESETTOSAVE, (short)20) ; 
                                        } 
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 210;
                                        // Command 31 copies the number in the third field straight
                                        // to NEWAMCHANNEL, with no range check and no reply.
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 31 ) ) ) ) 
                                            { 
                                            __context__.SourceCodeLine = 212;
                                            NEWAMCHANNEL  .Value = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (NEWPRESETSTARTINDEX + 1), (LENGTH - NEWPRESETSTARTINDEX - 1) ) ) ) ; 
                                            } 
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 214;
                                            // Command 32 does the same as 31 for NEWFMCHANNEL.
                                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 32 ) ) ) ) 
                                                { 
                                                __context__.SourceCodeLine = 216;
                                                NEWFMCHANNEL  .Value = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (NEWPRESETSTARTINDEX + 1), (LENGTH - NEWPRESETSTARTINDEX - 1) ) ) ) ; 
                                                } 
                                            
                                            else 
                                                {
                                                __context__.SourceCodeLine = 230;
                                                // Command 33 starts an AM preset save, with the
                                                // target preset in the third field. Nothing is
                                                // replied here; the reply is sent by a feedback
                                                // handler once the save is confirmed.
                                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 33 ) ) ) ) 
                                                    { 
                                                    __context__.SourceCodeLine = 232;
                                                    AMPRESETSAVETYPE = (ushort) ( 1 ) ; 
                                                    __context__.SourceCodeLine = 233;
                                                    NEWCHANNEL = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (NEWPRESETSTARTINDEX + 1), (LENGTH - NEWPRESETSTARTINDEX - 1) ) ) ) ; 
                                                    __context__.SourceCodeLine = 234;
                                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 1 ) ) ) ) 
                                                        {
                                                        __context__.SourceCodeLine = 236;
                                                        // With AFCAMFMACTIVE high the preset must be 1 to 10
                                                        // and the save takes the digital path:
                                                        // AMPRESETSAVEOUT goes high and
                                                        // AMPRESETSAVEFB_OnPush_3 completes it on the next
                                                        // push of AMPRESETSAVEFB.
                                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt ( (NEWCHANNEL > 0) ) ) && Functions.TestForTrue ( Functions.BoolToInt ( (NEWCHANNEL <= 10) ) ) ) ) ) ) 
                                                            { 
                                                            __context__.SourceCodeLine = 238;
                                                            AMPRESETTOSAVE = (ushort) ( NEWCHANNEL ) ; 
                                                            __context__.SourceCodeLine = 239;
                                                            // Remembers who asked so the completion reply can be
                                                            // addressed to them. A second AM save request before
                                                            // completion overwrites both the preset and the
                                                            // requester, so only the latest request gets the
                                                            // reply.
                                                            REQUESTIDSAVINGAMPRESET = (ushort) ( CH ) ; 
                                                            __context__.SourceCodeLine = 240;
                                                            AMPRESETSAVEOUT  .Value = (ushort) ( 1 ) ; 
                                                            }
                                                        
                                                        }
                                                    
                                                    else 
                                                        {
                                                        __context__.SourceCodeLine = 243;
                                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 0 ) ) ) ) 
                                                            {
                                                            __context__.SourceCodeLine = 245;
                                                            // With AFCAMFMACTIVE low the range widens to 1 to 20
                                                            // and the save takes the analog path:
                                                            // AMPRESETMODEOUT is set to 1, and
                                                            // AMPRESETMODEFB_OnChange_1 completes it when
                                                            // AMPRESETMODEFB changes to 1.
                                                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt ( (NEWCHANNEL > 0) ) ) && Functions.TestForTrue ( Functions.BoolToInt ( (NEWCHANNEL <= 20) ) ) ) ) ) ) 
                                                                { 
                                                                __context__.SourceCodeLine = 247;
                                                                AMPRESETTOSAVE = (ushort) ( NEWCHANNEL ) ; 
                                                                __context__.SourceCodeLine = 248;
                                                                REQUESTIDSAVINGAMPRESET = (ushort) ( CH ) ; 
                                                                __context__.SourceCodeLine = 249;
                                                                AMPRESETMODEOUT  .Value = (ushort) ( 1 ) ; 
                                                                }
                                                            
                                                            }
                                                        
                                                        }
                                                    
                                                    } 
                                                
                                                else 
                                                    {
                                                    __context__.SourceCodeLine = 253;
                                                    // Command 34 starts an FM preset save over presets 1
                                                    // to 20 in either mode; AFCAMFMACTIVE only decides
                                                    // which output announces the pending save.
                                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 34 ) ) ) ) 
                                                        { 
                                                        __context__.SourceCodeLine = 255;
                                                        FMPRESETSAVETYPE = (ushort) ( 1 ) ; 
                                                        __context__.SourceCodeLine = 256;
                                                        NEWCHANNEL = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (NEWPRESETSTARTINDEX + 1), (LENGTH - NEWPRESETSTARTINDEX - 1) ) ) ) ; 
                                                        __context__.SourceCodeLine = 257;
                                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt ( (NEWCHANNEL > 0) ) ) && Functions.TestForTrue ( Functions.BoolToInt ( (NEWCHANNEL <= 20) ) ) ) ) ) ) 
                                                            { 
                                                            __context__.SourceCodeLine = 259;
                                                            // FMPRESETTOSAVE and REQUESTIDSAVINGFMPRESET play
                                                            // the same roles as their AM counterparts, and a
                                                            // newer request overwrites an unfinished one.
                                                            FMPRESETTOSAVE = (ushort) ( NEWCHANNEL ) ; 
                                                            __context__.SourceCodeLine = 260;
                                                            REQUESTIDSAVINGFMPRESET = (ushort) ( CH ) ; 
                                                        
                                                        __context__.SourceCodeLine = 262;
                                                        // As for AM, a preset outside the range starts no
                                                        // save.
                                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 1 ) ) ) ) 
                                                            {
                                                            __context__.SourceCodeLine = 263;
                                                            // Digital path: a high FMPRESETSAVEOUT is completed
                                                            // by FMPRESETSAVEFB_OnPush_4 when FMPRESETSAVEFB is
                                                            // pushed.
                                                            FMPRESETSAVEOUT  .Value = (ushort) ( 1 ) ; 
                                                            }
                                                        
                                                        else 
                                                            {
                                                            __context__.SourceCodeLine = 264;
                                                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 0 ) ) ) ) 
                                                                {
                                                                __context__.SourceCodeLine = 265;
                                                                // Analog path: FMPRESETMODEOUT at 1 is completed by
                                                                // FMPRESETMODEFB_OnChange_2 when FMPRESETMODEFB
                                                                // changes to 1.
                                                                FMPRESETMODEOUT  .Value = (ushort) ( 1 ) ; 
                                                                }
                                                            
                                                            }
                                                            }
                                                        
                                                        } 
                                                    
                                                    else 
                                                        {
                                                        __context__.SourceCodeLine = 267;
                                                        // Command 35 is the save-type 2 variant for AM. It
                                                        // only starts a save with AFCAMFMACTIVE low and a
                                                        // preset of 1 to 20, and it sets AMPRESETMODEOUT to
                                                        // 2, so only a mode feedback of 2 completes it. With
                                                        // AFCAMFMACTIVE high no save starts and no output
                                                        // changes.
                                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 35 ) ) ) ) 
                                                            { 
                                                            __context__.SourceCodeLine = 269;
                                                            AMPRESETSAVETYPE = (ushort) ( 2 ) ; 
                                                            __context__.SourceCodeLine = 270;
                                                            NEWCHANNEL = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (NEWPRESETSTARTINDEX + 1), (LENGTH - NEWPRESETSTARTINDEX - 1) ) ) ) ; 
                                                            __context__.SourceCodeLine = 271;
                                                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 0 ) ) ) ) 
                                                                {
                                                                __context__.SourceCodeLine = 273;
                                                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt ( (NEWCHANNEL > 0) ) ) && Functions.TestForTrue ( Functions.BoolToInt ( (NEWCHANNEL <= 20) ) ) ) ) ) ) 
                                                                    { 
                                                                    __context__.SourceCodeLine = 275;
                                                                    AMPRESETTOSAVE = (ushort) ( NEWCHANNEL ) ; 
                                                                    __context__.SourceCodeLine = 276;
                                                                    REQUESTIDSAVINGAMPRESET = (ushort) ( CH ) ; 
                                                                    __context__.SourceCodeLine = 277;
                                                                    AMPRESETMODEOUT  .Value = (ushort) ( 2 ) ; 
                                                                    }
                                                                
                                                                }
                                                            
                                                            } 
                                                        
                                                        else 
                                                            {
                                                            __context__.SourceCodeLine = 281;
                                                            // Command 36 is the FM counterpart of 35:
                                                            // AFCAMFMACTIVE low, presets 1 to 20, and
                                                            // FMPRESETMODEOUT driven to 2.
                                                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 36 ) ) ) ) 
                                                                { 
                                                                __context__.SourceCodeLine = 283;
                                                                FMPRESETSAVETYPE = (ushort) ( 2 ) ; 
                                                                __context__.SourceCodeLine = 284;
                                                                NEWCHANNEL = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (NEWPRESETSTARTINDEX + 1), (LENGTH - NEWPRESETSTARTINDEX - 1) ) ) ) ; 
                                                                __context__.SourceCodeLine = 285;
                                                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 0 ) ) ) ) 
                                                                    {
                                                                    __context__.SourceCodeLine = 287;
                                                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt ( (NEWCHANNEL > 0) ) ) && Functions.TestForTrue ( Functions.BoolToInt ( (NEWCHANNEL <= 20) ) ) ) ) ) ) 
                                                                        { 
                                                                        __context__.SourceCodeLine = 289;
                                                                        FMPRESETTOSAVE = (ushort) ( NEWCHANNEL ) ; 
                                                                        __context__.SourceCodeLine = 290;
                                                                        REQUESTIDSAVINGFMPRESET = (ushort) ( CH ) ; 
                                                                        __context__.SourceCodeLine = 291;
                                                                        FMPRESETMODEOUT  .Value = (ushort) ( 2 ) ; 
                                                                        }
                                                                    
                                                                    }
                                                                
                                                                } 
                                                            
                                                            else 
                                                                {
                                                                __context__.SourceCodeLine = 295;
                                                                // Commands 23 and 24 set NEWAMCHANNEL and
                                                                // NEWFMCHANNEL from the third field, with the same
                                                                // effect as 31 and 32.
                                                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 23 ) ) ) ) 
                                                                    { 
                                                                    __context__.SourceCodeLine = 297;
                                                                    NEWCHANNEL = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (NEWPRESETSTARTINDEX + 1), (LENGTH - NEWPRESETSTARTINDEX - 1) ) ) ) ; 
                                                                    __context__.SourceCodeLine = 298;
                                                                    NEWAMCHANNEL  .Value = (ushort) ( NEWCHANNEL ) ; 
                                                                    } 
                                                                
                                                                else 
                                                                    {
                                                                    __context__.SourceCodeLine = 300;
                                                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( PRESETTOSAVE == 24 ) ) ) ) 
                                                                        { 
                                                                        __context__.SourceCodeLine = 302;
                                                                        NEWCHANNEL = (ushort) ( Functions.Atoi( Functions.Mid( Buff , (NEWPRESETSTARTINDEX + 1), (LENGTH - NEWPRESETSTARTINDEX - 1) ) ) ) ; 
                                                                        __context__.SourceCodeLine = 303;
                                                                        NEWFMCHANNEL  .Value = (ushort) ( NEWCHANNEL ) ; 
                                                                        } 
                                                                    
                                                                    }
                                                                
                                                                }
                                                            
                                                            }
                                                        
                                                        }
                                                    
                                                    }
                                                
                                                }
                                            
                                            }
                                        
                                        }
                                    
                                    }
                                
                                }
                            
                            }
                        
                        __context__.SourceCodeLine = 104;
                        } 
                    
                    __context__.SourceCodeLine = 306;
                    // Released only after the buffer holds no complete line, so the next serial
                    // change starts a fresh drain.
                    SEMAPHORE2 = (ushort) ( 0 ) ; 
                    }
                
                
            }
            catch (Exception e)
                { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this;
            
        }
        
    /// <summary>
    /// Finishes an AM save started on the analog path. It runs on every change of AMPRESETMODEFB
    /// but acts only when a save is pending (AMPRESETMODEOUT nonzero), AFCAMFMACTIVE is low, the
    /// stored preset is 1 to 20 and the new feedback value equals the stored save type. In any
    /// other case the pending state is left untouched and waits for a later change.
    /// </summary>
    object AMPRESETMODEFB_OnChange_1 ( Object __EventInfo__ )
    
        { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 312;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AMPRESETMODEOUT  .Value > 0 ) ) ) ) 
                    {
                    __context__.SourceCodeLine = 314;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 0 ) ) ) ) 
                        {
                        __context__.SourceCodeLine = 316;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt ( (AMPRESETTOSAVE > 0) ) ) && Functions.TestForTrue ( Functions.BoolToInt ( (AMPRESETTOSAVE <= 20) ) ) ) ) ) ) 
                            {
                            __context__.SourceCodeLine = 318;
                            // Save type 1 (command 33) needs a feedback of 1 and type 2 (command
                            // 35) a feedback of 2. For example, with AMPRESETSAVETYPE 2, a change
                            // of AMPRESETMODEFB to 1 does nothing and a later change to 2
                            // completes the save.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt (AMPRESETSAVETYPE == 1) ) && Functions.TestForTrue ( Functions.BoolToInt (AMPRESETMODEFB  .UshortValue == 1) ) ) ) || Functions.TestForTrue ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt (AMPRESETSAVETYPE == 2) ) && Functions.TestForTrue ( Functions.BoolToInt (AMPRESETMODEFB  .UshortValue == 2) ) ) ) ) ) ) ) 
                                { 
                                __context__.SourceCodeLine = 320;
                                // Setting the output high and then low in sequence pulses
                                // AMPRESETFB for the saved preset only. The array is indexed from
                                // 1, which is why a stored preset of 0 is rejected above.
                                AMPRESETFB [ AMPRESETTOSAVE]  .Value = (ushort) ( 1 ) ; 
                                __context__.SourceCodeLine = 321;
                                AMPRESETFB [ AMPRESETTOSAVE]  .Value = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 322;
                                // Clearing AMPRESETMODEOUT and AMPRESETTOSAVE ends the pending
                                // save, so a repeated feedback change afterwards does nothing
                                // more.
                                AMPRESETMODEOUT  .Value = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 323;
                                AMPRESETTOSAVE = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 324;
                                // Replies ID|1 to the stored requester. The second field here is 1
                                // for AM completions and 2 for FM ones, not the command number
                                // that started the save.
                                MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|1|||\r", (int)REQUESTIDSAVINGAMPRESET) ; 
                                __context__.SourceCodeLine = 325;
                                REQUESTIDSAVINGAMPRESET = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 326;
                                AMPRESETSAVETYPE = (ushort) ( 0 ) ; 
                                } 
                            
                            } 
                        
                        } 
                    
                    }
                
                
            }
            catch (Exception e)
                { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this;
            
        }
        
    /// <summary>
    /// Same completion logic as the AM analog handler, applied to FM: it keys on FMPRESETMODEOUT,
    /// FMPRESETTOSAVE, FMPRESETSAVETYPE and FMPRESETMODEFB, pulses FMPRESETFB for the saved preset
    /// and replies ID|2 to REQUESTIDSAVINGFMPRESET.
    /// </summary>
    object FMPRESETMODEFB_OnChange_2 ( Object __EventInfo__ )
    
        { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 335;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( FMPRESETMODEOUT  .Value > 0 ) ) ) ) 
                    {
                    __context__.SourceCodeLine = 337;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 0 ) ) ) ) 
                        {
                        __context__.SourceCodeLine = 339;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt ( (FMPRESETTOSAVE > 0) ) ) && Functions.TestForTrue ( Functions.BoolToInt ( (FMPRESETTOSAVE <= 20) ) ) ) ) ) ) 
                            {
                            __context__.SourceCodeLine = 341;
                            // Save type 1 (command 34 with AFCAMFMACTIVE low) needs a feedback of
                            // 1, and type 2 (command 36) a feedback of 2.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt (FMPRESETSAVETYPE == 1) ) && Functions.TestForTrue ( Functions.BoolToInt (FMPRESETMODEFB  .UshortValue == 1) ) ) ) || Functions.TestForTrue ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt (FMPRESETSAVETYPE == 2) ) && Functions.TestForTrue ( Functions.BoolToInt (FMPRESETMODEFB  .UshortValue == 2) ) ) ) ) ) ) ) 
                                { 
                                __context__.SourceCodeLine = 343;
                                FMPRESETFB [ FMPRESETTOSAVE]  .Value = (ushort) ( 1 ) ; 
                                __context__.SourceCodeLine = 344;
                                FMPRESETFB [ FMPRESETTOSAVE]  .Value = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 345;
                                FMPRESETMODEOUT  .Value = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 346;
                                FMPRESETTOSAVE = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 347;
                                MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|2|||\r", (int)REQUESTIDSAVINGFMPRESET) ; 
                                __context__.SourceCodeLine = 348;
                                REQUESTIDSAVINGFMPRESET = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 349;
                                FMPRESETSAVETYPE = (ushort) ( 0 ) ; 
                                } 
                            
                            } 
                        
                        } 
                    
                    }
                
                
            }
            catch (Exception e)
                { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this;
            
        }
        
    /// <summary>
    /// Finishes an AM save started on the digital path by command 33 with AFCAMFMACTIVE high. It
    /// fires on the rising edge of AMPRESETSAVEFB and requires AMPRESETSAVEOUT to be still high, a
    /// stored preset of 1 to 10 and save type 1; only then does it pulse the preset output and
    /// reply.
    /// </summary>
    object AMPRESETSAVEFB_OnPush_3 ( Object __EventInfo__ )
    
        { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 358;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AMPRESETSAVEOUT  .Value == 1 ) ) ) ) 
                    {
                    __context__.SourceCodeLine = 360;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 1 ) ) ) ) 
                        {
                        __context__.SourceCodeLine = 362;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt ( (AMPRESETTOSAVE > 0) ) ) && Functions.TestForTrue ( Functions.BoolToInt ( (AMPRESETTOSAVE <= 10) ) ) ) ) ) ) 
                            {
                            __context__.SourceCodeLine = 364;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt (AMPRESETSAVETYPE == 1) ) && Functions.TestForTrue ( Functions.BoolToInt (AMPRESETSAVEFB  .Value == 1) ) ) ) ) ) 
                                { 
                                __context__.SourceCodeLine = 366;
                                AMPRESETFB [ AMPRESETTOSAVE]  .Value = (ushort) ( 1 ) ; 
                                __context__.SourceCodeLine = 367;
                                AMPRESETFB [ AMPRESETTOSAVE]  .Value = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 368;
                                // Dropping AMPRESETSAVEOUT ends the request, so a later push with
                                // nothing pending fails the first test and is ignored.
                                AMPRESETSAVEOUT  .Value = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 369;
                                AMPRESETTOSAVE = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 370;
                                // Same completion reply as the analog path, ID|1, addressed to the
                                // stored requester, after which the requester and save type are
                                // zeroed.
                                MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|1|||\r", (int)REQUESTIDSAVINGAMPRESET) ; 
                                __context__.SourceCodeLine = 371;
                                REQUESTIDSAVINGAMPRESET = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 372;
                                AMPRESETSAVETYPE = (ushort) ( 0 ) ; 
                                } 
                            
                            } 
                        
                        } 
                    
                    }
                
                
            }
            catch (Exception e)
                { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this;
            
        }
        
    /// <summary>
    /// FM version of the digital-path completion. It needs FMPRESETSAVEOUT high, AFCAMFMACTIVE
    /// high, a stored preset of 1 to 20 and save type 1, then pulses FMPRESETFB, clears the pending
    /// fields and replies ID|2.
    /// </summary>
    object FMPRESETSAVEFB_OnPush_4 ( Object __EventInfo__ )
    
        { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 381;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( FMPRESETSAVEOUT  .Value == 1 ) ) ) ) 
                    {
                    __context__.SourceCodeLine = 383;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( AFCAMFMACTIVE  .Value == 1 ) ) ) ) 
                        {
                        __context__.SourceCodeLine = 385;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt ( (FMPRESETTOSAVE > 0) ) ) && Functions.TestForTrue ( Functions.BoolToInt ( (FMPRESETTOSAVE <= 20) ) ) ) ) ) ) 
                            {
                            __context__.SourceCodeLine = 387;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt (FMPRESETSAVETYPE == 1) ) && Functions.TestForTrue ( Functions.BoolToInt (FMPRESETSAVEFB  .Value == 1) ) ) ) ) ) 
                                { 
                                __context__.SourceCodeLine = 389;
                                FMPRESETFB [ FMPRESETTOSAVE]  .Value = (ushort) ( 1 ) ; 
                                __context__.SourceCodeLine = 390;
                                FMPRESETFB [ FMPRESETTOSAVE]  .Value = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 391;
                                FMPRESETSAVEOUT  .Value = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 392;
                                FMPRESETTOSAVE = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 393;
                                MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|2|||\r", (int)REQUESTIDSAVINGFMPRESET) ; 
                                __context__.SourceCodeLine = 394;
                                REQUESTIDSAVINGFMPRESET = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 395;
                                FMPRESETSAVETYPE = (ushort) ( 0 ) ; 
                                } 
                            
                            } 
                        
                        } 
                    
                    }
                
                
            }
            catch (Exception e)
                { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this;
            
        }
        
    /// <summary>
    /// Runs at startup and zeroes both semaphore fields, so the first request event finds
    /// SEMAPHORE2 at 0 and is processed.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
            try
            {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                __context__.SourceCodeLine = 405;
                SEMAPHORE = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 406;
                SEMAPHORE2 = (ushort) ( 0 ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            return __obj__;
            
        }
        
        
    /// <summary>
    /// Creates every input and output with its slot index and adds each one to the lookup list for
    /// its kind, then attaches the five event handlers. The handlers are added to the signals' own
    /// event lists, so they can only be attached after the signals exist.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM(this);
        
        // AMACTIVE and FMACTIVE are created and registered like the others; the handlers in this
        // class read only AFCAMFMACTIVE.
        AFCAMFMACTIVE = new Crestron.Logos.SplusObjects.DigitalInput( AFCAMFMACTIVE__DigitalInput__, this );
        m_DigitalInputList.Add( AFCAMFMACTIVE__DigitalInput__, AFCAMFMACTIVE );
        
        AMACTIVE = new Crestron.Logos.SplusObjects.DigitalInput( AMACTIVE__DigitalInput__, this );
        m_DigitalInputList.Add( AMACTIVE__DigitalInput__, AMACTIVE );
        
        FMACTIVE = new Crestron.Logos.SplusObjects.DigitalInput( FMACTIVE__DigitalInput__, this );
        m_DigitalInputList.Add( FMACTIVE__DigitalInput__, FMACTIVE );
        
        AMPRESETSAVEFB = new Crestron.Logos.SplusObjects.DigitalInput( AMPRESETSAVEFB__DigitalInput__, this );
        m_DigitalInputList.Add( AMPRESETSAVEFB__DigitalInput__, AMPRESETSAVEFB );
        
        FMPRESETSAVEFB = new Crestron.Logos.SplusObjects.DigitalInput( FMPRESETSAVEFB__DigitalInput__, this );
        m_DigitalInputList.Add( FMPRESETSAVEFB__DigitalInput__, FMPRESETSAVEFB );
        
        AMPRESETSAVEOUT = new Crestron.Logos.SplusObjects.DigitalOutput( AMPRESETSAVEOUT__DigitalOutput__, this );
        m_DigitalOutputList.Add( AMPRESETSAVEOUT__DigitalOutput__, AMPRESETSAVEOUT );
        
        FMPRESETSAVEOUT = new Crestron.Logos.SplusObjects.DigitalOutput( FMPRESETSAVEOUT__DigitalOutput__, this );
        m_DigitalOutputList.Add( FMPRESETSAVEOUT__DigitalOutput__, FMPRESETSAVEOUT );
        
        // Signal arrays are indexed from 1, so element i+1 gets slot base + i. AMPRESETFB
        // therefore takes digital outputs 2 to 21 and FMPRESETFB takes 22 to 41.
        AMPRESETFB = new InOutArray<DigitalOutput>( 20, this );
        for( uint i = 0; i < 20; i++ )
        {
            AMPRESETFB[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( AMPRESETFB__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( AMPRESETFB__DigitalOutput__ + i, AMPRESETFB[i+1] );
        }
        
        FMPRESETFB = new InOutArray<DigitalOutput>( 20, this );
        for( uint i = 0; i < 20; i++ )
        {
            FMPRESETFB[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( FMPRESETFB__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( FMPRESETFB__DigitalOutput__ + i, FMPRESETFB[i+1] );
        }
        
        AMPRESETMODEFB = new Crestron.Logos.SplusObjects.AnalogInput( AMPRESETMODEFB__AnalogSerialInput__, this );
        m_AnalogInputList.Add( AMPRESETMODEFB__AnalogSerialInput__, AMPRESETMODEFB );
        
        FMPRESETMODEFB = new Crestron.Logos.SplusObjects.AnalogInput( FMPRESETMODEFB__AnalogSerialInput__, this );
        m_AnalogInputList.Add( FMPRESETMODEFB__AnalogSerialInput__, FMPRESETMODEFB );
        
        // AMPRESETIN takes analog/serial input slots 3 to 22 and FMPRESETIN takes 23 to 42. Each
        // element is also passed its array's base slot.
        AMPRESETIN = new InOutArray<AnalogInput>( 20, this );
        for( uint i = 0; i < 20; i++ )
        {
            AMPRESETIN[i+1] = new Crestron.Logos.SplusObjects.AnalogInput( AMPRESETIN__AnalogSerialInput__ + i, AMPRESETIN__AnalogSerialInput__, this );
            m_AnalogInputList.Add( AMPRESETIN__AnalogSerialInput__ + i, AMPRESETIN[i+1] );
        }
        
        FMPRESETIN = new InOutArray<AnalogInput>( 20, this );
        for( uint i = 0; i < 20; i++ )
        {
            FMPRESETIN[i+1] = new Crestron.Logos.SplusObjects.AnalogInput( FMPRESETIN__AnalogSerialInput__ + i, FMPRESETIN__AnalogSerialInput__, this );
            m_AnalogInputList.Add( FMPRESETIN__AnalogSerialInput__ + i, FMPRESETIN[i+1] );
        }
        
        NEWAMCHANNEL = new Crestron.Logos.SplusObjects.AnalogOutput( NEWAMCHANNEL__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( NEWAMCHANNEL__AnalogSerialOutput__, NEWAMCHANNEL );
        
        NEWFMCHANNEL = new Crestron.Logos.SplusObjects.AnalogOutput( NEWFMCHANNEL__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( NEWFMCHANNEL__AnalogSerialOutput__, NEWFMCHANNEL );
        
        AMPRESETMODEOUT = new Crestron.Logos.SplusObjects.AnalogOutput( AMPRESETMODEOUT__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( AMPRESETMODEOUT__AnalogSerialOutput__, AMPRESETMODEOUT );
        
        FMPRESETMODEOUT = new Crestron.Logos.SplusObjects.AnalogOutput( FMPRESETMODEOUT__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( FMPRESETMODEOUT__AnalogSerialOutput__, FMPRESETMODEOUT );
        
        GUIDERESPONSE__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( GUIDERESPONSE__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( GUIDERESPONSE__DOLLAR____AnalogSerialOutput__, GUIDERESPONSE__DOLLAR__ );
        
        // The request input buffers up to 255 characters, which the request handler drains one
        // carriage-return-terminated line at a time.
        GUIDEREQUEST__DOLLAR__ = new Crestron.Logos.SplusObjects.BufferInput( GUIDEREQUEST__DOLLAR____AnalogSerialInput__, 255, this );
        m_StringInputList.Add( GUIDEREQUEST__DOLLAR____AnalogSerialInput__, GUIDEREQUEST__DOLLAR__ );
        
        
        // Request text triggers on every serial change, the mode feedbacks on every analog change,
        // and the two save feedbacks only on a rising edge.
        GUIDEREQUEST__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( GUIDEREQUEST__DOLLAR___OnChange_0, false ) );
        AMPRESETMODEFB.OnAnalogChange.Add( new InputChangeHandlerWrapper( AMPRESETMODEFB_OnChange_1, false ) );
        FMPRESETMODEFB.OnAnalogChange.Add( new InputChangeHandlerWrapper( FMPRESETMODEFB_OnChange_2, false ) );
        AMPRESETSAVEFB.OnDigitalPush.Add( new InputChangeHandlerWrapper( AMPRESETSAVEFB_OnPush_3, false ) );
        FMPRESETSAVEFB.OnDigitalPush.Add( new InputChangeHandlerWrapper( FMPRESETSAVEFB_OnPush_4, false ) );
        
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    public override void LogosSimplSharpInitialize()
    {
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding straight to SplusObject.
    /// </summary>
    public CrestronModuleClass_AMFM_GUIDE_ENGINE_V1_0_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    
    
    private ushort SEMAPHORE = 0;
    /// <summary>
    /// 1 while the request handler is draining the buffer, 0 otherwise.
    /// </summary>
    private ushort SEMAPHORE2 = 0;
    /// <summary>
    /// Preset number of the pending AM and FM saves, 0 when none is pending. The feedback handlers
    /// use them as the index into AMPRESETFB and FMPRESETFB, and their range checks keep that index
    /// within 1 to 20.
    /// </summary>
    private ushort AMPRESETTOSAVE = 0;
    private ushort FMPRESETTOSAVE = 0;
    /// <summary>
    /// Requester IDs taken from the first field of a save request, echoed in the completion reply
    /// and zeroed after it.
    /// </summary>
    private ushort REQUESTIDSAVINGAMPRESET = 0;
    private ushort REQUESTIDSAVINGFMPRESET = 0;
    /// <summary>
    /// Save types: 1 from commands 33 and 34, 2 from 35 and 36. The completion handlers compare
    /// them with the feedback they receive and reset them to 0 once a save completes.
    /// </summary>
    private ushort AMPRESETSAVETYPE = 0;
    private ushort FMPRESETSAVETYPE = 0;
    
    
    
    
    /// <summary>
    /// Selects the AM preset limit (10 when high, 20 when low) and whether saves use the digital
    /// SAVEOUT/SAVEFB path or the analog MODEOUT/MODEFB path.
    /// </summary>
    private DigitalInput AFCAMFMACTIVE;
    private DigitalInput AMACTIVE;
    private DigitalInput FMACTIVE;
    private DigitalInput AMPRESETSAVEFB;
    private DigitalInput FMPRESETSAVEFB;
    /// <summary>
    /// Mode feedback values that are compared against the stored save type to finish analog-path
    /// saves.
    /// </summary>
    private AnalogInput AMPRESETMODEFB;
    private AnalogInput FMPRESETMODEFB;
    private BufferInput GUIDEREQUEST__DOLLAR__;
    /// <summary>
    /// Preset values listed by commands 11 and 12. A reading of 0 on an element produces a 'Preset
    /// N' label in the reply instead of a value.
    /// </summary>
    private InOutArray<AnalogInput> AMPRESETIN;
    private InOutArray<AnalogInput> FMPRESETIN;
    private DigitalOutput AMPRESETSAVEOUT;
    private DigitalOutput FMPRESETSAVEOUT;
    /// <summary>
    /// Each element is pulsed once when the save for its preset completes.
    /// </summary>
    private InOutArray<DigitalOutput> AMPRESETFB;
    private InOutArray<DigitalOutput> FMPRESETFB;
    /// <summary>
    /// Receive the unvalidated channel numbers from commands 31 and 23 (AM) and 32 and 24 (FM).
    /// </summary>
    private AnalogOutput NEWAMCHANNEL;
    private AnalogOutput NEWFMCHANNEL;
    /// <summary>
    /// Announce a pending analog-path save with its save type, 1 or 2, and return to 0 once it
    /// completes.
    /// </summary>
    private AnalogOutput AMPRESETMODEOUT;
    private AnalogOutput FMPRESETMODEOUT;
    /// <summary>
    /// Every reply line ends in a carriage return and starts with the requester ID.
    /// </summary>
    private StringOutput GUIDERESPONSE__DOLLAR__;


/// <summary>
/// Slot indices for each signal kind. Each kind numbers its slots from 0 independently, and each
/// array signal occupies 20 consecutive slots from its base.
/// </summary>
const uint AFCAMFMACTIVE__DigitalInput__ = 0;
const uint AMACTIVE__DigitalInput__ = 1;
const uint FMACTIVE__DigitalInput__ = 2;
const uint AMPRESETSAVEFB__DigitalInput__ = 3;
const uint FMPRESETSAVEFB__DigitalInput__ = 4;
const uint AMPRESETMODEFB__AnalogSerialInput__ = 0;
const uint FMPRESETMODEFB__AnalogSerialInput__ = 1;
const uint GUIDEREQUEST__DOLLAR____AnalogSerialInput__ = 2;
/// <summary>
/// FMPRESETIN starts at 23 because AMPRESETIN occupies the 20 slots from 3 to 22.
/// </summary>
const uint AMPRESETIN__AnalogSerialInput__ = 3;
const uint FMPRESETIN__AnalogSerialInput__ = 23;
const uint AMPRESETSAVEOUT__DigitalOutput__ = 0;
const uint FMPRESETSAVEOUT__DigitalOutput__ = 1;
/// <summary>
/// FMPRESETFB starts at 22, right after AMPRESETFB's 20 slots from 2 to 21.
/// </summary>
const uint AMPRESETFB__DigitalOutput__ = 2;
const uint FMPRESETFB__DigitalOutput__ = 22;
const uint NEWAMCHANNEL__AnalogSerialOutput__ = 0;
const uint NEWFMCHANNEL__AnalogSerialOutput__ = 1;
const uint AMPRESETMODEOUT__AnalogSerialOutput__ = 2;
const uint FMPRESETMODEOUT__AnalogSerialOutput__ = 3;
const uint GUIDERESPONSE__DOLLAR____AnalogSerialOutput__ = 4;

    /// <summary>
    /// Wraps the CEvent methods so their results come back as int, 1 for true and 0 for false.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() {}
        public new void Close() { base.Close(); }
        public new int Reset() { return base.Reset() ? 1 : 0; } 
        public new int Set() { return base.Set() ? 1 : 0; }
        public new int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }
    
    /// <summary>
    /// Same int-returning wrapper style for CMutex.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() {}
        public new void Close() { base.Close(); }
        public new void ReleaseMutex() { base.ReleaseMutex(); }
        public new int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
    }

/// <summary>
/// Returns 1 when the reference is null and 0 otherwise.
/// </summary>
public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }

}
}
