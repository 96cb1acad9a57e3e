/*
 * Keeps an in-memory channel guide and answers paged, pipe-separated queries against it. Messages
 * read from GUIDEINFO$ up to a 0x03 byte go to PROCESS, which updates the CHANNELS slots, the
 * sorted CATEGORIES table, the per-category CATEGORYMAP lists and the sorted FULLLIST and USERLIST
 * through the UPDATE, ADD and REMOVE helpers. Requests come either from GUIDEREQUEST$ or through
 * the PROCESSGUIDEREQUEST delegate hooked on MYXMHW. PROCESSREQUEST reads those shared tables
 * behind the SEMAPHORE2 busy flag, and callers retry while it reports "busy". A preset save takes
 * two steps: request 42 or 43 arms it, and a matching PRESETMODEFB change completes it.
 */
using System;
using Crestron.Logos.SplusObjects;
using Crestron.Logos.SplusLibrary;
using Crestron.SimplSharp;
using Crestron.SatelliteRadioComInterface;

namespace CrestronModule_C2N_TXM_GUIDE_ENGINE_V4_0
{
    /// <summary>
    /// Every event handler, the delegate and FunctionMain read and write the same instance fields:
    /// CHANNELS, CATEGORIES, CATEGORYMAP, the two channel lists with their counts, and the
    /// preset-save variables. Request handling is coordinated through the SEMAPHORE2 flag inside
    /// PROCESSREQUEST. Guide updates from PROCESS change the same tables with no such flag, and
    /// they run in a separate loop started by the GUIDEINFO$ change event.
    /// </summary>
    public class CrestronModuleClass_C2N_TXM_GUIDE_ENGINE_V4_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        /// <summary>
        /// Declares no fields, so this module keeps nothing in nonvolatile memory.
        /// LogosSplusInitialize creates the instance, populates its attribute list and assigns it
        /// to NVRAM.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
        }
        
        SplusNVRAM _SplusNVRAM = null;
        
        /// <summary>
        /// Wraps CEvent so that Reset, Set and Wait return 1 or 0 instead of a bool. These are the
        /// integer truth values that S+ code tests with TestForTrue.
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
        /// Same integer-result wrapper for CMutex. WaitForMutex returns 1 when the mutex was taken
        /// and 0 otherwise.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() {}
            public void Close() { base.Close(); }
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        /// <summary>
        /// Returns 1 for a null reference and 0 otherwise, the integer form of a null test that S+
        /// expressions expect.
        /// </summary>
        public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
        
        /// <summary>
        /// Points the hardware interface's GuideRequestSplus callback at PROCESSGUIDEREQUEST, so
        /// requests arriving through MYXMHW are answered as one returned string. MYXMHW must
        /// already exist, which LogosSimplSharpInitialize ensures. REGISTERDEVICEREGISTRY calls
        /// this before Register, so the callback is in place whether or not registration succeeds.
        /// </summary>
        private void REGDELEGATES (  SplusExecutionContext __context__ ) 
            { 
            __context__.SourceCodeLine = 257;
            // The cast to SiriusXMHWInterface.DelegateFnString needs PROCESSGUIDEREQUEST to keep
            // its string-in, string-out signature.
            MYXMHW . GuideRequestSplus = ( SiriusXMHWInterface.DelegateFnString  )  this.PROCESSGUIDEREQUEST ; 
            __context__.SourceCodeLine = 258;
            }
        
        /// <summary>
        /// Maps one character code to its hex digit value. Codes 48..57 ('0'..'9') give 0..9, and
        /// 65..70 ('A'..'F') and 97..102 ('a'..'f') give 10..15. Anything else yields -1, which the
        /// ushort result turns into 65535. Callers therefore detect a non-digit as any result above
        /// 15. Example: 'C' is 67, and 67 - (65 - 10) = 12.
        /// </summary>
        private ushort CONVERTLETTERTOVALUE (  SplusExecutionContext __context__, ushort J ) 
            { 
            ushort RESULT = 0;
            
            
            __context__.SourceCodeLine = 265;
            // Ranges are tested in order, digits first, then upper case, then lower case; each
            // subtracts the code of its first character and adds 10 for letters.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( J >= 48 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( J <= 57 ) ) ) ) ) 
                {
                __context__.SourceCodeLine = 266;
                RESULT = (ushort) ( J - 48 ) ;
                }
            
            else 
                {
                __context__.SourceCodeLine = 267;
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( J >= 65 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( J <= 70 ) ) ) ) ) 
                    {
                    __context__.SourceCodeLine = 268;
                    RESULT = (ushort) ( J - ( 65 - 10) ) ;
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 269;
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( J >= 97 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( J <= 102 ) ) ) ) ) 
                        {
                        __context__.SourceCodeLine = 270;
                        RESULT = (ushort) ( J - ( 97 - 10) ) ;
                        }
                    
                    else 
                        {
                        __context__.SourceCodeLine = 272;
                        // -1 stored in a ushort becomes 65535, well above any digit value.
                        // HEXTOINT relies on that to stop at a non-hex character.
                        RESULT = (ushort) ( Functions.ToInteger( -( 1 ) ) ) ;
                        }
                    
                    }
                
                }
            
            __context__.SourceCodeLine = 273;
            return (ushort)( RESULT) ; 
            
            }
            
        /// <summary>
        /// Reads hex digits from the start of the string and stops at the first character that is
        /// not one. So "1F\r" gives 31, and an empty or non-hex string gives 0. Each digit shifts
        /// the total one hex place: for "2A", RESULT goes 0 then 2 then 2*16+10 = 42. The ushort
        /// cast keeps only the low 16 bits, so a fifth digit wraps the value. For example "10000"
        /// gives 0. Callers pass Mid slices of a message or request, usually two or three digits.
        /// </summary>
        private ushort HEXTOINT (  SplusExecutionContext __context__, CrestronString TEMP__DOLLAR__ ) 
            { 
            ushort RESULT = 0;
            
            ushort I = 0;
            
            short J = 0;
            
            ushort K = 0;
            
            
            __context__.SourceCodeLine = 283;
            RESULT = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 284;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            // The string length is read once before the loop, so the loop bound is fixed at the
            // number of characters passed in.
            ushort __FN_FOREND_VAL__1 = (ushort)Functions.Length( TEMP__DOLLAR__ ); 
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= __FN_FORSTART_VAL__1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= __FN_FORSTART_VAL__1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 286;
                // Byte returns the character code at the 1-based position I, so the loop visits
                // positions 1 through Length.
                J = (short) ( Byte( TEMP__DOLLAR__ ,  (int) ( I ) ) ) ; 
                __context__.SourceCodeLine = 287;
                K = (ushort) ( CONVERTLETTERTOVALUE( __context__ , (ushort)( J ) ) ) ; 
                __context__.SourceCodeLine = 288;
                // K is unsigned, so the K > 15 test is the one that catches the 65535 returned for
                // a non-digit. The first such character ends the number, and any later characters
                // are ignored, even a trailing \r or 0x03.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( K < 0 ) ) || Functions.TestForTrue  ( Functions.BoolToInt ( K > 15 ) ) ) ) ) 
                    {
                    __context__.SourceCodeLine = 289;
                    break ;
                    }
                
                __context__.SourceCodeLine = 290;
                // Horner's rule: the previous total moves up one hex place and the new digit fills
                // the low four bits. Example: RESULT 3 and K 4 give 52, which is hex 34.
                RESULT = (ushort) ( (RESULT * 16) + K) ; 
                __context__.SourceCodeLine = 284;
                } 
            
            __context__.SourceCodeLine = 292;
            return (ushort)( RESULT) ; 
            
            }
            
        /// <summary>
        /// Keeps CATEGORIES[1..TOTALCATEGORIESSTORED] sorted by CATNUMBER, with no number repeated.
        /// A non-empty TITLE renames an existing number or inserts a new one in order. An empty
        /// TITLE deletes the number if it is stored. Slot 0 is never used. New numbers are dropped
        /// once MAXCATEGORIES (31) entries are stored, and deleting a number that is not stored
        /// changes nothing. PROCESS calls this only with numbers 1 through 31.
        /// </summary>
        private void UPDATECATEGORYLIST (  SplusExecutionContext __context__, ushort NUMBER , CrestronString TITLE__DOLLAR__ ) 
            { 
            ushort J = 0;
            
            ushort I = 0;
            
            
            __context__.SourceCodeLine = 300;
            I = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 301;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = TOTALCATEGORIESSTORED; 
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( J  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (J  >= __FN_FORSTART_VAL__1) && (J  <= __FN_FOREND_VAL__1) ) : ( (J  <= __FN_FORSTART_VAL__1) && (J  >= __FN_FOREND_VAL__1) ) ; J  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 303;
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( CATEGORIES [ J ] . CATNUMBER == NUMBER ) ) ) 
                    { 
                    __context__.SourceCodeLine = 305;
                    I = (ushort) ( J ) ; 
                    __context__.SourceCodeLine = 306;
                    break ; 
                    } 
                
                __context__.SourceCodeLine = 301;
                } 
            
            __context__.SourceCodeLine = 309;
            // A non-empty title means add or rename. The else branch at the end treats an empty
            // title as a delete request.
            if ( Functions.TestForTrue  ( Functions.BoolToInt (Functions.Length( TITLE__DOLLAR__ ) > 0) ) ) 
                { 
                __context__.SourceCodeLine = 311;
                // An existing entry only gets a new name. Its position is already right, because
                // the order depends on CATNUMBER alone.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( I > 0 ) ) ) 
                    { 
                    __context__.SourceCodeLine = 313;
                    CATEGORIES [ I] . CATNAME__DOLLAR__  .UpdateValue ( TITLE__DOLLAR__  ) ; 
                    return ; 
                    } 
                
                __context__.SourceCodeLine = 317;
                // An empty table needs no search: slot 1 takes the entry and the count becomes 1.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( TOTALCATEGORIESSTORED == 0 ) ) ) 
                    { 
                    __context__.SourceCodeLine = 319;
                    CATEGORIES [ 1] . CATNUMBER = (ushort) ( NUMBER ) ; 
                    __context__.SourceCodeLine = 320;
                    CATEGORIES [ 1] . CATNAME__DOLLAR__  .UpdateValue ( TITLE__DOLLAR__  ) ; 
                    __context__.SourceCodeLine = 321;
                    TOTALCATEGORIESSTORED = (ushort) ( 1 ) ; 
                    return ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 323;
                    // At 31 stored entries the new category is dropped without notice. The array
                    // has 32 slots and slot 0 is unused, so TOTAL+1 never goes past index 31 while
                    // this check holds.
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( TOTALCATEGORIESSTORED < MAXCATEGORIES ) ) ) 
                        { 
                        __context__.SourceCodeLine = 325;
                        I = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 326;
                        ushort __FN_FORSTART_VAL__2 = (ushort) ( 1 ) ;
                        ushort __FN_FOREND_VAL__2 = TOTALCATEGORIESSTORED; 
                        int __FN_FORSTEP_VAL__2 = (int)1; 
                        for ( J  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (J  >= __FN_FORSTART_VAL__2) && (J  <= __FN_FOREND_VAL__2) ) : ( (J  <= __FN_FORSTART_VAL__2) && (J  >= __FN_FOREND_VAL__2) ) ; J  += (ushort)__FN_FORSTEP_VAL__2) 
                            {
                            __context__.SourceCodeLine = 328;
                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( NUMBER < CATEGORIES [ J ] . CATNUMBER ) ) ) 
                                {
                                __context__.SourceCodeLine = 330;
                                I = (ushort) ( J ) ; 
                                __context__.SourceCodeLine = 331;
                                break ; 
                                }
                            
                            __context__.SourceCodeLine = 326;
                            }
                        
                        __context__.SourceCodeLine = 334;
                        // No larger number exists, so the entry is appended at TOTAL+1 and the
                        // count rises by one.
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( I == 0 ) ) ) 
                            { 
                            __context__.SourceCodeLine = 336;
                            CATEGORIES [ (TOTALCATEGORIESSTORED + 1)] . CATNUMBER = (ushort) ( NUMBER ) ; 
                            __context__.SourceCodeLine = 337;
                            CATEGORIES [ (TOTALCATEGORIESSTORED + 1)] . CATNAME__DOLLAR__  .UpdateValue ( TITLE__DOLLAR__  ) ; 
                            __context__.SourceCodeLine = 338;
                            TOTALCATEGORIESSTORED = (ushort) ( (TOTALCATEGORIESSTORED + 1) ) ; 
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 342;
                            // Shifts slots I..TOTAL up one place, starting at the top so that no
                            // entry is overwritten before it is copied. The step of -1 is added as
                            // (ushort)65535, which wraps to a decrement. The loop ends when J
                            // drops below I; for I = 1, J wraps to 0 and fails J >= 1. Example:
                            // stored numbers 3, 7, 12 and NUMBER 5 give I = 2. The 12 moves to
                            // slot 4, the 7 to slot 3, the 5 goes into slot 2, and the count
                            // becomes 4.
                            ushort __FN_FORSTART_VAL__3 = (ushort) ( TOTALCATEGORIESSTORED ) ;
                            ushort __FN_FOREND_VAL__3 = (ushort) ( I ) ;
                            int __FN_FORSTEP_VAL__3 = (int)( -1 ) ; 
                            for ( J  = __FN_FORSTART_VAL__3; (__FN_FORSTEP_VAL__3 > 0)  ? ( (J  >= __FN_FORSTART_VAL__3) && (J  <= __FN_FOREND_VAL__3) ) : ( (J  <= __FN_FORSTART_VAL__3) && (J  >= __FN_FOREND_VAL__3) ) ; J  += (ushort)__FN_FORSTEP_VAL__3) 
                                { 
                                __context__.SourceCodeLine = 344;
                                CATEGORIES [ (J + 1)] . CATNUMBER = (ushort) ( CATEGORIES[ J ] .CATNUMBER ) ; 
                                __context__.SourceCodeLine = 345;
                                CATEGORIES [ (J + 1)] . CATNAME__DOLLAR__  .UpdateValue ( CATEGORIES [ J] . CATNAME__DOLLAR__  ) ; 
                                __context__.SourceCodeLine = 342;
                                }
                            
                            __context__.SourceCodeLine = 347;
                            CATEGORIES [ I] . CATNUMBER = (ushort) ( NUMBER ) ; 
                            __context__.SourceCodeLine = 348;
                            CATEGORIES [ I] . CATNAME__DOLLAR__  .UpdateValue ( TITLE__DOLLAR__  ) ; 
                            __context__.SourceCodeLine = 349;
                            TOTALCATEGORIESSTORED = (ushort) ( (TOTALCATEGORIESSTORED + 1) ) ; 
                            } 
                        
                        } 
                    
                    }
                
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 356;
                // Empty title: a delete, which only acts when the first pass found the number.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( I > 0 ) ) ) 
                    { 
                    __context__.SourceCodeLine = 358;
                    // Removing the last entry only needs that slot blanked and the count lowered.
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( I == TOTALCATEGORIESSTORED ) ) ) 
                        { 
                        __context__.SourceCodeLine = 360;
                        CATEGORIES [ TOTALCATEGORIESSTORED] . CATNUMBER = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 361;
                        CATEGORIES [ TOTALCATEGORIESSTORED] . CATNAME__DOLLAR__  .UpdateValue ( ""  ) ; 
                        __context__.SourceCodeLine = 362;
                        TOTALCATEGORIESSTORED = (ushort) ( (TOTALCATEGORIESSTORED - 1) ) ; 
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 366;
                        ushort __FN_FORSTART_VAL__4 = (ushort) ( I ) ;
                        ushort __FN_FOREND_VAL__4 = (ushort) ( (TOTALCATEGORIESSTORED - 1) ) ;
                        int __FN_FORSTEP_VAL__4 = (int)1; 
                        for ( J  = __FN_FORSTART_VAL__4; (__FN_FORSTEP_VAL__4 > 0)  ? ( (J  >= __FN_FORSTART_VAL__4) && (J  <= __FN_FOREND_VAL__4) ) : ( (J  <= __FN_FORSTART_VAL__4) && (J  >= __FN_FOREND_VAL__4) ) ; J  += (ushort)__FN_FORSTEP_VAL__4) 
                            { 
                            __context__.SourceCodeLine = 368;
                            CATEGORIES [ J] . CATNUMBER = (ushort) ( CATEGORIES[ (J + 1) ] .CATNUMBER ) ; 
                            __context__.SourceCodeLine = 369;
                            CATEGORIES [ J] . CATNAME__DOLLAR__  .UpdateValue ( CATEGORIES [ (J + 1)] . CATNAME__DOLLAR__  ) ; 
                            __context__.SourceCodeLine = 366;
                            }
                        
                        __context__.SourceCodeLine = 371;
                        TOTALCATEGORIESSTORED = (ushort) ( (TOTALCATEGORIESSTORED - 1) ) ; 
                        } 
                    
                    } 
                
                } 
            
            }
            
        /// <summary>
        /// Maintains, for one category, the ascending list of channel numbers
        /// CATEGORYMAP.MAP[CATEGORYNUMBER, 1..TOTAL[CATEGORYNUMBER]]. OPERATION 1 inserts
        /// CHANNELNUMBER in order unless it is already present. OPERATION 0 removes it if present.
        /// Category 0 is ignored for both operations, which keeps channels without a category out
        /// of every list. Any OPERATION other than 0 or 1 does nothing. UPDATECHANNELLIST and
        /// UPDATECHANNELSTATUS are the only callers, and they pass the channel's MAINCATEGORY.
        /// </summary>
        private void UPDATECATEGORYMAP (  SplusExecutionContext __context__, ushort CHANNELNUMBER , ushort CATEGORYNUMBER , ushort OPERATION ) 
            { 
            ushort J = 0;
            
            ushort I = 0;
            
            
            __context__.SourceCodeLine = 382;
            I = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 383;
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( OPERATION == 1 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( CATEGORYNUMBER > 0 ) ) ) ) ) 
                { 
                __context__.SourceCodeLine = 385;
                // First channel in this category: it goes in position 1 without a search.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( CATEGORYMAP.TOTAL[ CATEGORYNUMBER ] == 0 ) ) ) 
                    { 
                    __context__.SourceCodeLine = 387;
                    CATEGORYMAP.TOTAL[ CATEGORYNUMBER]  = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 388;
                    CATEGORYMAP.MAP[ CATEGORYNUMBER , 1]  = (ushort) ( CHANNELNUMBER ) ; 
                    return ; 
                    } 
                
                __context__.SourceCodeLine = 392;
                // Look for the channel first, so that a repeated add, such as a channel record
                // sent twice, leaves the list unchanged.
                ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
                ushort __FN_FOREND_VAL__1 = (ushort) ( CATEGORYMAP.TOTAL[ CATEGORYNUMBER] ) ;
                int __FN_FORSTEP_VAL__1 = (int)1; 
                for ( J  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (J  >= __FN_FORSTART_VAL__1) && (J  <= __FN_FOREND_VAL__1) ) : ( (J  <= __FN_FORSTART_VAL__1) && (J  >= __FN_FOREND_VAL__1) ) ; J  += (ushort)__FN_FORSTEP_VAL__1) 
                    { 
                    __context__.SourceCodeLine = 394;
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( CATEGORYMAP.MAP[ CATEGORYNUMBER , J ] == CHANNELNUMBER ) ) ) 
                        { 
                        __context__.SourceCodeLine = 396;
                        I = (ushort) ( J ) ; 
                        __context__.SourceCodeLine = 397;
                        break ; 
                        } 
                    
                    __context__.SourceCodeLine = 392;
                    } 
                
                __context__.SourceCodeLine = 400;
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( I == 0 ) ) ) 
                    { 
                    __context__.SourceCodeLine = 402;
                    ushort __FN_FORSTART_VAL__2 = (ushort) ( 1 ) ;
                    ushort __FN_FOREND_VAL__2 = (ushort) ( CATEGORYMAP.TOTAL[ CATEGORYNUMBER] ) ;
                    int __FN_FORSTEP_VAL__2 = (int)1; 
                    for ( J  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (J  >= __FN_FORSTART_VAL__2) && (J  <= __FN_FOREND_VAL__2) ) : ( (J  <= __FN_FORSTART_VAL__2) && (J  >= __FN_FOREND_VAL__2) ) ; J  += (ushort)__FN_FORSTEP_VAL__2) 
                        {
                        __context__.SourceCodeLine = 404;
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELNUMBER < CATEGORYMAP.MAP[ CATEGORYNUMBER , J ] ) ) ) 
                            {
                            __context__.SourceCodeLine = 406;
                            I = (ushort) ( J ) ; 
                            __context__.SourceCodeLine = 407;
                            break ; 
                            }
                        
                        __context__.SourceCodeLine = 402;
                        }
                    
                    __context__.SourceCodeLine = 410;
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( I == 0 ) ) ) 
                        { 
                        __context__.SourceCodeLine = 412;
                        CATEGORYMAP.MAP[ CATEGORYNUMBER , (CATEGORYMAP.TOTAL[ CATEGORYNUMBER ] + 1)]  = (ushort) ( CHANNELNUMBER ) ; 
                        __context__.SourceCodeLine = 413;
                        CATEGORYMAP.TOTAL[ CATEGORYNUMBER]  = (ushort) ( (CATEGORYMAP.TOTAL[ CATEGORYNUMBER ] + 1) ) ; 
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 417;
                        ushort __FN_FORSTART_VAL__3 = (ushort) ( CATEGORYMAP.TOTAL[ CATEGORYNUMBER] ) ;
                        ushort __FN_FOREND_VAL__3 = (ushort) ( I ) ;
                        int __FN_FORSTEP_VAL__3 = (int)( -1 ) ; 
                        for ( J  = __FN_FORSTART_VAL__3; (__FN_FORSTEP_VAL__3 > 0)  ? ( (J  >= __FN_FORSTART_VAL__3) && (J  <= __FN_FOREND_VAL__3) ) : ( (J  <= __FN_FORSTART_VAL__3) && (J  >= __FN_FOREND_VAL__3) ) ; J  += (ushort)__FN_FORSTEP_VAL__3) 
                            { 
                            __context__.SourceCodeLine = 419;
                            CATEGORYMAP.MAP[ CATEGORYNUMBER , (J + 1)]  = (ushort) ( CATEGORYMAP.MAP[ CATEGORYNUMBER , J ] ) ; 
                            __context__.SourceCodeLine = 417;
                            }
                        
                        __context__.SourceCodeLine = 421;
                        CATEGORYMAP.MAP[ CATEGORYNUMBER , I]  = (ushort) ( CHANNELNUMBER ) ; 
                        __context__.SourceCodeLine = 422;
                        CATEGORYMAP.TOTAL[ CATEGORYNUMBER]  = (ushort) ( (CATEGORYMAP.TOTAL[ CATEGORYNUMBER ] + 1) ) ; 
                        } 
                    
                    } 
                
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 427;
                // OPERATION 0 with a real category removes the channel. An empty category list has
                // nothing to search.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( OPERATION == 0 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( CATEGORYNUMBER > 0 ) ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 429;
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( CATEGORYMAP.TOTAL[ CATEGORYNUMBER ] > 0 ) ) ) 
                        { 
                        __context__.SourceCodeLine = 431;
                        ushort __FN_FORSTART_VAL__4 = (ushort) ( 1 ) ;
                        ushort __FN_FOREND_VAL__4 = (ushort) ( CATEGORYMAP.TOTAL[ CATEGORYNUMBER] ) ;
                        int __FN_FORSTEP_VAL__4 = (int)1; 
                        for ( J  = __FN_FORSTART_VAL__4; (__FN_FORSTEP_VAL__4 > 0)  ? ( (J  >= __FN_FORSTART_VAL__4) && (J  <= __FN_FOREND_VAL__4) ) : ( (J  <= __FN_FORSTART_VAL__4) && (J  >= __FN_FOREND_VAL__4) ) ; J  += (ushort)__FN_FORSTEP_VAL__4) 
                            { 
                            __context__.SourceCodeLine = 433;
                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( CATEGORYMAP.MAP[ CATEGORYNUMBER , J ] == CHANNELNUMBER ) ) ) 
                                { 
                                __context__.SourceCodeLine = 435;
                                I = (ushort) ( J ) ; 
                                __context__.SourceCodeLine = 436;
                                break ; 
                                } 
                            
                            __context__.SourceCodeLine = 431;
                            }
                        
                        __context__.SourceCodeLine = 439;
                        // I > 0 only when the channel was found. A channel not in this category
                        // leaves the list and its TOTAL unchanged.
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( I > 0 ) ) ) 
                            { 
                            __context__.SourceCodeLine = 441;
                            // The channel is the tail: blanking its position and lowering TOTAL is
                            // enough.
                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( I == CATEGORYMAP.TOTAL[ CATEGORYNUMBER ] ) ) ) 
                                { 
                                __context__.SourceCodeLine = 443;
                                CATEGORYMAP.MAP[ CATEGORYNUMBER , CATEGORYMAP.TOTAL[ CATEGORYNUMBER ] ]  = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 444;
                                CATEGORYMAP.TOTAL[ CATEGORYNUMBER]  = (ushort) ( (CATEGORYMAP.TOTAL[ CATEGORYNUMBER ] - 1) ) ; 
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 448;
                                ushort __FN_FORSTART_VAL__5 = (ushort) ( I ) ;
                                ushort __FN_FOREND_VAL__5 = (ushort) ( (CATEGORYMAP.TOTAL[ CATEGORYNUMBER ] - 1) ) ;
                                int __FN_FORSTEP_VAL__5 = (int)1; 
                                for ( J  = __FN_FORSTART_VAL__5; (__FN_FORSTEP_VAL__5 > 0)  ? ( (J  >= __FN_FORSTART_VAL__5) && (J  <= __FN_FOREND_VAL__5) ) : ( (J  <= __FN_FORSTART_VAL__5) && (J  >= __FN_FOREND_VAL__5) ) ; J  += (ushort)__FN_FORSTEP_VAL__5) 
                                    { 
                                    __context__.SourceCodeLine = 450;
                                    CATEGORYMAP.MAP[ CATEGORYNUMBER , J ]  = (ushort) ( CATEGORYMAP.MAP[ CATEGORYNUMBER , (J + 1) ] ) ; 
                                    __context__.SourceCodeLine = 448;
                                    }
                                
                                __context__.SourceCodeLine = 452;
                                CATEGORYMAP.TOTAL[ CATEGORYNUMBER]  = (ushort) ( (CATEGORYMAP.TOTAL[ CATEGORYNUMBER ] - 1) ) ; 
                                } 
                            
                            } 
                        
                        } 
                    
                    } 
                
                }
            
            }
            
        /// <summary>
        /// Inserts NUMBER into LIST[1..TOTAL], keeping the list ascending with no repeats, and
        /// raises TOTAL through the ref. LIST and TOTAL are passed by ref so one routine serves
        /// both FULLLIST with FULLLISTTOTALCHANNELS and USERLIST with USERLISTTOTALCHANNELS. Both
        /// arrays have 256 slots, and slot 0 is not used. Example: 2, 5, 9 plus 6 ends as 2, 5, 6,
        /// 9 with TOTAL 4.
        /// </summary>
        private void ADDCHANNELTOLIST (  SplusExecutionContext __context__, ushort NUMBER , ref ushort[] LIST , ref ushort TOTAL ) 
            { 
            ushort J = 0;
            
            ushort I = 0;
            
            
            __context__.SourceCodeLine = 464;
            // Empty list: NUMBER goes straight to position 1.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( TOTAL == 0 ) ) ) 
                { 
                __context__.SourceCodeLine = 466;
                TOTAL = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 467;
                LIST [ 1] = (ushort) ( NUMBER ) ; 
                return ; 
                } 
            
            __context__.SourceCodeLine = 471;
            // Skip if already present, so channel and status messages that repeat for a channel
            // never duplicate it.
            I = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 472;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort) ( TOTAL ) ;
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( J  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (J  >= __FN_FORSTART_VAL__1) && (J  <= __FN_FOREND_VAL__1) ) : ( (J  <= __FN_FORSTART_VAL__1) && (J  >= __FN_FOREND_VAL__1) ) ; J  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 474;
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( NUMBER == LIST [ J ] ) ) ) 
                    { 
                    __context__.SourceCodeLine = 476;
                    I = (ushort) ( J ) ; 
                    __context__.SourceCodeLine = 477;
                    break ; 
                    } 
                
                __context__.SourceCodeLine = 472;
                } 
            
            __context__.SourceCodeLine = 480;
            // Not present: find the first larger number. I = 0 means NUMBER is the largest and is
            // appended.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( I == 0 ) ) ) 
                { 
                __context__.SourceCodeLine = 482;
                ushort __FN_FORSTART_VAL__2 = (ushort) ( 1 ) ;
                ushort __FN_FOREND_VAL__2 = (ushort) ( TOTAL ) ;
                int __FN_FORSTEP_VAL__2 = (int)1; 
                for ( J  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (J  >= __FN_FORSTART_VAL__2) && (J  <= __FN_FOREND_VAL__2) ) : ( (J  <= __FN_FORSTART_VAL__2) && (J  >= __FN_FOREND_VAL__2) ) ; J  += (ushort)__FN_FORSTEP_VAL__2) 
                    {
                    __context__.SourceCodeLine = 484;
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( NUMBER < LIST [ J ] ) ) ) 
                        {
                        __context__.SourceCodeLine = 486;
                        I = (ushort) ( J ) ; 
                        __context__.SourceCodeLine = 487;
                        break ; 
                        }
                    
                    __context__.SourceCodeLine = 482;
                    }
                
                __context__.SourceCodeLine = 490;
                // Appends at TOTAL+1 when nothing larger is stored.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( I == 0 ) ) ) 
                    { 
                    __context__.SourceCodeLine = 492;
                    LIST [ (TOTAL + 1)]  = (ushort) ( NUMBER ) ; 
                    __context__.SourceCodeLine = 493;
                    TOTAL = (ushort) ( (TOTAL + 1) ) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 497;
                    // Shifts I..TOTAL up one place, starting at the top, then places NUMBER at I.
                    // In the 2, 5, 9 plus 6 example, I = 3: the 9 moves to position 4 and the 6
                    // takes position 3.
                    ushort __FN_FORSTART_VAL__3 = (ushort) ( TOTAL ) ;
                    ushort __FN_FOREND_VAL__3 = (ushort) ( I ) ;
                    int __FN_FORSTEP_VAL__3 = (int)( -1 ) ; 
                    for ( J  = __FN_FORSTART_VAL__3; (__FN_FORSTEP_VAL__3 > 0)  ? ( (J  >= __FN_FORSTART_VAL__3) && (J  <= __FN_FOREND_VAL__3) ) : ( (J  <= __FN_FORSTART_VAL__3) && (J  >= __FN_FOREND_VAL__3) ) ; J  += (ushort)__FN_FORSTEP_VAL__3) 
                        {
                        __context__.SourceCodeLine = 498;
                        LIST [ (J + 1)]  = (ushort) ( LIST[ J ] ) ; 
                        __context__.SourceCodeLine = 497;
                        }
                    
                    __context__.SourceCodeLine = 499;
                    LIST [ I]  = (ushort) ( NUMBER ) ; 
                    __context__.SourceCodeLine = 500;
                    TOTAL = (ushort) ( (TOTAL + 1) ) ; 
                    } 
                
                } 
            
            }
            
        /// <summary>
        /// Deletes NUMBER from LIST[1..TOTAL] if present. It closes the gap so the list stays
        /// ascending and contiguous, and lowers TOTAL by one. An empty list or an absent number
        /// leaves both untouched, so callers may remove a channel that was never added.
        /// </summary>
        private void REMOVECHANNELFROMLIST (  SplusExecutionContext __context__, ushort NUMBER , ref ushort[] LIST , ref ushort TOTAL ) 
            { 
            ushort J = 0;
            
            ushort I = 0;
            
            
            __context__.SourceCodeLine = 511;
            // TOTAL 0 skips the search entirely.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( TOTAL > 0 ) ) ) 
                { 
                __context__.SourceCodeLine = 513;
                I = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 514;
                ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
                ushort __FN_FOREND_VAL__1 = (ushort) ( TOTAL ) ;
                int __FN_FORSTEP_VAL__1 = (int)1; 
                for ( J  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (J  >= __FN_FORSTART_VAL__1) && (J  <= __FN_FOREND_VAL__1) ) : ( (J  <= __FN_FORSTART_VAL__1) && (J  >= __FN_FOREND_VAL__1) ) ; J  += (ushort)__FN_FORSTEP_VAL__1) 
                    { 
                    __context__.SourceCodeLine = 516;
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( LIST [ J ] == NUMBER ) ) ) 
                        { 
                        __context__.SourceCodeLine = 518;
                        I = (ushort) ( J ) ; 
                        __context__.SourceCodeLine = 519;
                        break ; 
                        } 
                    
                    __context__.SourceCodeLine = 514;
                    } 
                
                __context__.SourceCodeLine = 522;
                // Only a found entry changes anything below.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( I > 0 ) ) ) 
                    { 
                    __context__.SourceCodeLine = 524;
                    // Tail entry: zeroing it is enough before the shared decrement.
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( I == TOTAL ) ) ) 
                        {
                        __context__.SourceCodeLine = 525;
                        LIST [ TOTAL]  = (ushort) ( 0 ) ; 
                        }
                    
                    else 
                        {
                        __context__.SourceCodeLine = 528;
                        // Middle entry: later positions move down one. The former tail value
                        // remains past the new TOTAL. Example: 2, 5, 9 minus 5 copies 9 to
                        // position 2.
                        ushort __FN_FORSTART_VAL__2 = (ushort) ( I ) ;
                        ushort __FN_FOREND_VAL__2 = (ushort) ( (TOTAL - 1) ) ;
                        int __FN_FORSTEP_VAL__2 = (int)1; 
                        for ( J  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (J  >= __FN_FORSTART_VAL__2) && (J  <= __FN_FOREND_VAL__2) ) : ( (J  <= __FN_FORSTART_VAL__2) && (J  >= __FN_FOREND_VAL__2) ) ; J  += (ushort)__FN_FORSTEP_VAL__2) 
                            {
                            __context__.SourceCodeLine = 529;
                            LIST [ J]  = (ushort) ( LIST[ (J + 1) ] ) ; 
                            __context__.SourceCodeLine = 528;
                            }
                        
                        }
                    
                    __context__.SourceCodeLine = 531;
                    // Runs for both branches, once per actual removal.
                    TOTAL = (ushort) ( (TOTAL - 1) ) ; 
                    } 
                
                } 
            
            }
            
        /// <summary>
        /// Applies a full channel record to CHANNELS[NUMBER] and to the lists derived from it. The
        /// two low STATUS bits decide the outcome. Both clear means the channel is present: its
        /// slot is filled, it joins FULLLIST, and unless STATUS_USERBLOCKED (8) is set it also
        /// joins USERLIST and its category list. Otherwise the channel leaves every list and its
        /// slot is reset to STATUS_UNUSED. NUMBER indexes CHANNELS directly, so callers keep it at
        /// 255 or below, as PROCESS does.
        /// </summary>
        private void UPDATECHANNELLIST (  SplusExecutionContext __context__, ushort NUMBER , CrestronString TITLE__DOLLAR__ , ushort MAINCATEGORY , ushort STATUS ) 
            { 
            
            __context__.SourceCodeLine = 538;
            // Example: PROCESS shifts message flags left by 3, so flags 1 arrive as 8. 8 & 3 is 0,
            // so the channel is present, and the 8 marks it blocked.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( (STATUS & 3 ) == 0 ) ) ) 
                { 
                __context__.SourceCodeLine = 540;
                // A slot holds its own channel number while the channel is present, and 0 once it
                // is cleared. GETINDEXFROMCHANNELNUMBER and the code 25 rows read this field.
                CHANNELS [ NUMBER] . NUMBER = (ushort) ( NUMBER ) ; 
                __context__.SourceCodeLine = 541;
                // A channel sent again under another category leaves its old one first.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELS [ NUMBER ] . MAINCATEGORY != MAINCATEGORY ) ) ) 
                    { 
                    UPDATECATEGORYMAP (  __context__ , (ushort)( NUMBER ), (ushort)( CHANNELS [ NUMBER ] . MAINCATEGORY ), (ushort)( 0 )) ; 
                    } 
                
                // Assigned only after the old category list was left, because that removal reads
                // the previous MAINCATEGORY.
                CHANNELS [ NUMBER] . MAINCATEGORY = (ushort) ( MAINCATEGORY ) ; 
                __context__.SourceCodeLine = 542;
                CHANNELS [ NUMBER] . TITLE__DOLLAR__  .UpdateValue ( TITLE__DOLLAR__  ) ; 
                __context__.SourceCodeLine = 543;
                CHANNELS [ NUMBER] . STATUS = (ushort) ( STATUS ) ; 
                __context__.SourceCodeLine = 544;
                // FULLLIST holds every present channel, whatever the block flag says.
                ADDCHANNELTOLIST (  __context__ , (ushort)( NUMBER ), ref FULLLIST , ref FULLLISTTOTALCHANNELS ) ; 
                __context__.SourceCodeLine = 545;
                // A blocked channel is taken out of USERLIST and out of its category list, so it
                // drops out of both code 24 and code 25 pages but stays in code 23 pages.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( (STATUS & STATUS_USERBLOCKED ) == 0 ) ) ) 
                    { 
                    __context__.SourceCodeLine = 547;
                    ADDCHANNELTOLIST (  __context__ , (ushort)( NUMBER ), ref USERLIST , ref USERLISTTOTALCHANNELS ) ; 
                    __context__.SourceCodeLine = 548;
                    UPDATECATEGORYMAP (  __context__ , (ushort)( NUMBER ), (ushort)( MAINCATEGORY ), (ushort)( 1 )) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 552;
                    REMOVECHANNELFROMLIST (  __context__ , (ushort)( NUMBER ), ref USERLIST , ref USERLISTTOTALCHANNELS ) ; 
                    __context__.SourceCodeLine = 553;
                    UPDATECATEGORYMAP (  __context__ , (ushort)( NUMBER ), (ushort)( MAINCATEGORY ), (ushort)( 0 )) ; 
                    } 
                
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 558;
                // Removal path: the slot stops matching its own channel number.
                CHANNELS [ NUMBER] . NUMBER = (ushort) ( 0 ) ; 
                // The category list removal runs before MAINCATEGORY is zeroed, because
                // UPDATECATEGORYMAP needs the category the channel was filed under.
                __context__.SourceCodeLine = 564;
                UPDATECATEGORYMAP (  __context__ , (ushort)( NUMBER ), (ushort)( CHANNELS [ NUMBER ] . MAINCATEGORY ), (ushort)( 0 )) ; 
                __context__.SourceCodeLine = 559;
                CHANNELS [ NUMBER] . MAINCATEGORY = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 560;
                CHANNELS [ NUMBER] . TITLE__DOLLAR__  .UpdateValue ( ""  ) ; 
                __context__.SourceCodeLine = 561;
                // A cleared slot reports STATUS 1. This value also appears in later song
                // broadcasts from PROCESS code 2, which send CHANNELS[...].STATUS.
                CHANNELS [ NUMBER] . STATUS = (ushort) ( STATUS_UNUSED ) ; 
                __context__.SourceCodeLine = 562;
                // Both lists are cleaned. REMOVECHANNELFROMLIST ignores a channel that is not
                // listed, so no membership check is needed.
                REMOVECHANNELFROMLIST (  __context__ , (ushort)( NUMBER ), ref FULLLIST , ref FULLLISTTOTALCHANNELS ) ; 
                __context__.SourceCodeLine = 563;
                REMOVECHANNELFROMLIST (  __context__ , (ushort)( NUMBER ), ref USERLIST , ref USERLISTTOTALCHANNELS ) ; 
                } 
            
            }
            
        /// <summary>
        /// Applies a status-only message to a channel, keeping its title and category. With both
        /// low STATUS bits clear the channel stays present and joins FULLLIST. Otherwise its texts,
        /// list entries and category are cleared, and the passed STATUS is stored rather than
        /// STATUS_UNUSED. The block flag is then applied after either branch. Not blocked adds the
        /// channel to USERLIST and its category list; blocked clears artist and song and removes
        /// both entries. PROCESS always passes a value shifted left by 3, so its low bits are
        /// clear.
        /// </summary>
        private void UPDATECHANNELSTATUS (  SplusExecutionContext __context__, ushort NUMBER , ushort STATUS ) 
            { 
            
            __context__.SourceCodeLine = 570;
            // Low bits clear: present.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( (STATUS & 3 ) == 0 ) ) ) 
                { 
                __context__.SourceCodeLine = 572;
                // Title and MAINCATEGORY are left as the last channel record set them. A status
                // message only adds the channel back to FULLLIST.
                CHANNELS [ NUMBER] . NUMBER = (ushort) ( NUMBER ) ; 
                __context__.SourceCodeLine = 573;
                CHANNELS [ NUMBER] . STATUS = (ushort) ( STATUS ) ; 
                __context__.SourceCodeLine = 574;
                ADDCHANNELTOLIST (  __context__ , (ushort)( NUMBER ), ref FULLLIST , ref FULLLISTTOTALCHANNELS ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 578;
                // Cleared branch: every text field is blanked, while STATUS keeps the incoming
                // value.
                CHANNELS [ NUMBER] . NUMBER = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 579;
                CHANNELS [ NUMBER] . STATUS = (ushort) ( STATUS ) ; 
                __context__.SourceCodeLine = 580;
                CHANNELS [ NUMBER] . TITLE__DOLLAR__  .UpdateValue ( ""  ) ; 
                __context__.SourceCodeLine = 581;
                CHANNELS [ NUMBER] . ARTIST__DOLLAR__  .UpdateValue ( ""  ) ; 
                __context__.SourceCodeLine = 582;
                CHANNELS [ NUMBER] . SONG__DOLLAR__  .UpdateValue ( ""  ) ; 
                __context__.SourceCodeLine = 583;
                REMOVECHANNELFROMLIST (  __context__ , (ushort)( NUMBER ), ref FULLLIST , ref FULLLISTTOTALCHANNELS ) ; 
                __context__.SourceCodeLine = 584;
                REMOVECHANNELFROMLIST (  __context__ , (ushort)( NUMBER ), ref USERLIST , ref USERLISTTOTALCHANNELS ) ; 
                __context__.SourceCodeLine = 585;
                // Only a channel filed under a category has a category list entry to remove.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELS [ NUMBER ] . MAINCATEGORY > 0 ) ) ) 
                    {
                    __context__.SourceCodeLine = 586;
                    UPDATECATEGORYMAP (  __context__ , (ushort)( NUMBER ), (ushort)( CHANNELS [ NUMBER ] . MAINCATEGORY ), (ushort)( 0 )) ; 
                    }
                
                __context__.SourceCodeLine = 587;
                // Zeroed after the category list removal above, which still needed the old value.
                CHANNELS [ NUMBER] . MAINCATEGORY = (ushort) ( 0 ) ; 
                } 
            
            __context__.SourceCodeLine = 589;
            // This block-flag check runs after both branches, using STATUS as passed in.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( (STATUS & STATUS_USERBLOCKED ) == 0 ) ) ) 
                { 
                __context__.SourceCodeLine = 591;
                ADDCHANNELTOLIST (  __context__ , (ushort)( NUMBER ), ref USERLIST , ref USERLISTTOTALCHANNELS ) ; 
                __context__.SourceCodeLine = 592;
                // Uses the channel's stored MAINCATEGORY, since a status message carries no
                // category. With category 0 the list call does nothing.
                UPDATECATEGORYMAP (  __context__ , (ushort)( NUMBER ), (ushort)( CHANNELS [ NUMBER ] . MAINCATEGORY ), (ushort)( 1 )) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 596;
                // A blocked channel loses its now-playing texts as well as its USERLIST and
                // category list entries.
                CHANNELS [ NUMBER] . ARTIST__DOLLAR__  .UpdateValue ( ""  ) ; 
                __context__.SourceCodeLine = 597;
                CHANNELS [ NUMBER] . SONG__DOLLAR__  .UpdateValue ( ""  ) ; 
                __context__.SourceCodeLine = 598;
                REMOVECHANNELFROMLIST (  __context__ , (ushort)( NUMBER ), ref USERLIST , ref USERLISTTOTALCHANNELS ) ; 
                __context__.SourceCodeLine = 599;
                UPDATECATEGORYMAP (  __context__ , (ushort)( NUMBER ), (ushort)( CHANNELS [ NUMBER ] . MAINCATEGORY ), (ushort)( 0 )) ; 
                } 
            
            }
            
        /// <summary>
        /// Stores the now-playing song and artist in CHANNELS[NUMBER]. NUMBER is used as an index
        /// with no check, so every caller keeps it at 255 or below before calling.
        /// </summary>
        private void UPDATESONGLIST (  SplusExecutionContext __context__, ushort NUMBER , CrestronString SONG__DOLLAR__ , CrestronString ARTIST__DOLLAR__ ) 
            { 
            
            __context__.SourceCodeLine = 605;
            CHANNELS [ NUMBER] . ARTIST__DOLLAR__  .UpdateValue ( ARTIST__DOLLAR__  ) ; 
            __context__.SourceCodeLine = 606;
            CHANNELS [ NUMBER] . SONG__DOLLAR__  .UpdateValue ( SONG__DOLLAR__  ) ; 
            
            }
            
        /// <summary>
        /// Scans CHANNELS slots 1 through TOTALCHANNELSSTORED for a slot whose NUMBER equals NUMBER
        /// and returns that slot's MAINCATEGORY. It returns 0 when no slot in that range matches.
        /// </summary>
        private ushort GETCATEGORYFROMCHANNELNUMBER (  SplusExecutionContext __context__, ushort NUMBER ) 
            { 
            ushort J = 0;
            
            ushort I = 0;
            
            
            __context__.SourceCodeLine = 614;
            I = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 615;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort) ( TOTALCHANNELSSTORED ) ;
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( J  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (J  >= __FN_FORSTART_VAL__1) && (J  <= __FN_FOREND_VAL__1) ) : ( (J  <= __FN_FORSTART_VAL__1) && (J  >= __FN_FOREND_VAL__1) ) ; J  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 617;
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELS [ J ] . NUMBER == NUMBER ) ) ) 
                    { 
                    __context__.SourceCodeLine = 619;
                    I = (ushort) ( CHANNELS[ J ] .MAINCATEGORY ) ; 
                    __context__.SourceCodeLine = 620;
                    break ; 
                    } 
                
                __context__.SourceCodeLine = 615;
                } 
            
            __context__.SourceCodeLine = 623;
            return (ushort)( I) ; 
            
            }
            
        /// <summary>
        /// Returns the 1-based position of channel NUMBER within LIST[1..TOTAL], or 0 when it is
        /// absent. It compares CHANNELS[LIST[J]].NUMBER rather than LIST[J] itself. For a present
        /// channel the two are equal, because UPDATECHANNELLIST and UPDATECHANNELSTATUS set
        /// CHANNELS[n].NUMBER to n. Example: USERLIST 3, 8, 15 with NUMBER 8 returns 2. Codes 33
        /// and 34 in PROCESSREQUEST use this for CURRENTCHANNEL.
        /// </summary>
        private ushort GETINDEXFROMCHANNELNUMBER (  SplusExecutionContext __context__, ushort NUMBER , ushort TOTAL , ushort[] LIST ) 
            { 
            ushort J = 0;
            
            ushort I = 0;
            
            
            __context__.SourceCodeLine = 631;
            I = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 632;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort) ( TOTAL ) ;
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( J  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (J  >= __FN_FORSTART_VAL__1) && (J  <= __FN_FOREND_VAL__1) ) : ( (J  <= __FN_FORSTART_VAL__1) && (J  >= __FN_FOREND_VAL__1) ) ; J  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 634;
                // The first match wins. The lists hold no repeats, so there is at most one.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELS [ LIST[ J ] ] . NUMBER == NUMBER ) ) ) 
                    { 
                    __context__.SourceCodeLine = 636;
                    I = (ushort) ( J ) ; 
                    __context__.SourceCodeLine = 637;
                    break ; 
                    } 
                
                __context__.SourceCodeLine = 632;
                } 
            
            __context__.SourceCodeLine = 640;
            return (ushort)( I) ; 
            
            }
            
        /// <summary>
        /// Returns the CHANNELS slot index in 1..TOTALCHANNELSSTORED whose NUMBER equals NUMBER, or
        /// 0 when none in that range does.
        /// </summary>
        private ushort LOOKUPCHANNEL (  SplusExecutionContext __context__, ushort NUMBER ) 
            { 
            ushort J = 0;
            
            ushort I = 0;
            
            
            __context__.SourceCodeLine = 648;
            I = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 649;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort) ( TOTALCHANNELSSTORED ) ;
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( J  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (J  >= __FN_FORSTART_VAL__1) && (J  <= __FN_FOREND_VAL__1) ) : ( (J  <= __FN_FORSTART_VAL__1) && (J  >= __FN_FOREND_VAL__1) ) ; J  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 651;
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELS [ J ] . NUMBER == NUMBER ) ) ) 
                    { 
                    __context__.SourceCodeLine = 653;
                    I = (ushort) ( J ) ; 
                    __context__.SourceCodeLine = 654;
                    break ; 
                    } 
                
                __context__.SourceCodeLine = 649;
                } 
            
            __context__.SourceCodeLine = 657;
            return (ushort)( I) ; 
            
            }
            
        /// <summary>
        /// Returns the stored name of category NUMBER. It returns an empty string when the number
        /// is not in CATEGORIES[1..TOTALCATEGORIESSTORED]. Category 0 therefore gives an empty
        /// string, since stored numbers are 1 through 31. Every channel row in PROCESSREQUEST calls
        /// this once, for the channel's MAINCATEGORY. The scan is linear over at most 31 entries.
        /// </summary>
        private CrestronString GETCATEGORYNAMEFROMNUMBER (  SplusExecutionContext __context__, ushort NUMBER ) 
            { 
            ushort J = 0;
            CrestronString I;
            I  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 32, this );
            
            
            __context__.SourceCodeLine = 665;
            // Starts empty, so a failed search returns "" rather than text from an earlier call.
            I  .UpdateValue ( ""  ) ; 
            __context__.SourceCodeLine = 666;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort) ( TOTALCATEGORIESSTORED ) ;
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( J  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (J  >= __FN_FORSTART_VAL__1) && (J  <= __FN_FOREND_VAL__1) ) : ( (J  <= __FN_FORSTART_VAL__1) && (J  >= __FN_FOREND_VAL__1) ) ; J  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 668;
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( CATEGORIES [ J ] . CATNUMBER == NUMBER ) ) ) 
                    { 
                    __context__.SourceCodeLine = 670;
                    I  .UpdateValue ( CATEGORIES [ J] . CATNAME__DOLLAR__  ) ; 
                    __context__.SourceCodeLine = 671;
                    break ; 
                    } 
                
                __context__.SourceCodeLine = 666;
                } 
            
            __context__.SourceCodeLine = 674;
            return ( I ) ; 
            
            }
            
        /// <summary>
        /// Formats one pipe-separated channel update and sends it both to MYXMHW.SendGlobalUpdate
        /// and to the GUIDERESPONSE2$ output. The line is
        /// "0|1|&lt;number&gt;|&lt;artist&gt;|&lt;song&gt;||&lt;status&gt;\r". Artist comes before
        /// song in the text, although the parameters are song then artist. Example: channel 20,
        /// artist "A", song "B" and status 8 give "0|1|20|A|B||8\r".
        /// </summary>
        private void SENDGLOBALUPDATE (  SplusExecutionContext __context__, ushort NUMBER , CrestronString SONG__DOLLAR__ , CrestronString ARTIST__DOLLAR__ , ushort STATUS ) 
            { 
            CrestronString OUTPUT2__DOLLAR__;
            OUTPUT2__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 255, this );
            
            
            __context__.SourceCodeLine = 681;
            // The 255-character buffer limits the whole line. Long artist and song texts share
            // that space.
            MakeString ( OUTPUT2__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3}|{4}||{5:d}\r", (ushort)0, (short)1, (short)NUMBER, ARTIST__DOLLAR__ , SONG__DOLLAR__ , (ushort)STATUS) ; 
            __context__.SourceCodeLine = 682;
            // Built once, so the hardware interface and the output receive identical text. The
            // output is written after the interface call.
            MYXMHW . SendGlobalUpdate ( OUTPUT2__DOLLAR__ .ToSimplSharpString()) ; 
            __context__.SourceCodeLine = 683;
            GUIDERESPONSE2__DOLLAR__  .UpdateValue ( OUTPUT2__DOLLAR__  ) ; 
            
            }
            
        /// <summary>
        /// Parses one message taken from GUIDEINFO$, everything up to and including its 0x03 end
        /// byte, and routes it by a two-hex-digit item code. The first byte must equal HEADER. The
        /// code sits at position OFFSET, and CURSOR marks the first \r after it, where the fields
        /// begin. Fields are separated by \r. The last field runs to the end of the message minus
        /// one byte, which drops the 0x03. Messages with another first byte, or item codes not
        /// handled below, change nothing.
        /// </summary>
        private void PROCESS (  SplusExecutionContext __context__, CrestronString TEMP__DOLLAR__ ) 
            { 
            ushort ITEM = 0;
            
            ushort CURSOR = 0;
            
            ushort DELIM1 = 0;
            
            ushort DELIM2 = 0;
            
            ushort DELIM3 = 0;
            
            ushort DELIM4 = 0;
            
            ushort DELIM5 = 0;
            
            ushort DELIM6 = 0;
            
            ushort DELIM7 = 0;
            
            ushort DELIM8 = 0;
            
            ushort CATEGORYNUMBER = 0;
            
            ushort CHANNELNUMBER = 0;
            
            ushort STATUSVALUE = 0;
            
            ushort CATEGORYVALUE = 0;
            
            CrestronString CATEGORYNAME__DOLLAR__;
            CATEGORYNAME__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 32, this );
            
            CrestronString CHANNELNAME__DOLLAR__;
            CHANNELNAME__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 32, this );
            
            CrestronString CHANNELARTIST__DOLLAR__;
            CHANNELARTIST__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 32, this );
            
            CrestronString CHANNELSONG__DOLLAR__;
            CHANNELSONG__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 32, this );
            
            
            __context__.SourceCodeLine = 709;
            
            __context__.SourceCodeLine = 718;
            // Byte compares the raw character code, so HEADER 1 or 2 means a leading byte of value
            // 1 or 2, not the digit characters '1' or '2'.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( Byte( TEMP__DOLLAR__ ,  (int) ( 1 ) ) == HEADER ) ) ) 
                { 
                __context__.SourceCodeLine = 720;
                // ITEM comes from exactly two hex characters at OFFSET. With OFFSET 2, a message
                // whose positions 2 and 3 hold "0A" gives ITEM 10; "32" gives 50.
                ITEM = (ushort) ( HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( OFFSET ) ,  (int) ( 2 ) ) ) ) ; 
                __context__.SourceCodeLine = 721;
                // Find searches from OFFSET onward, so CURSOR is the \r that ends the item code
                // field. Every field read below starts at CURSOR + 1.
                CURSOR = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( OFFSET ) ) ) ; 
                __context__.SourceCodeLine = 722;
                // Codes 16..35 carry preset names. The output slot is ITEM - 15, so 16 (hex 10)
                // fills preset 1 and 35 (hex 23) fills preset 20, matching the 20 elements
                // PRESETNAMEOUT$ has.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( ITEM >= 16 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( ITEM <= 35 ) ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 724;
                    // The length Length - CURSOR - 1 takes everything after CURSOR except the
                    // final byte, the 0x03 that Gather leaves at the end. Example: length 12 with
                    // CURSOR 4 gives the 7 bytes at positions 5 through 11.
                    PRESETNAMEOUT__DOLLAR__ [ (ITEM - (16  - 1))]  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - CURSOR) - 1) ) )  ) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 728;
                    // ITEM is parsed as hex, so each case value is the decimal form of the two
                    // characters sent: case 10 arrives as "0A", case 50 as "32".
                    switch ((ushort)(ITEM))
                    { 
                    // Category record: a hex number, \r, then the name. Numbers outside 1..31 are
                    // ignored. This matches the 31 usable CATEGORIES slots and the range over
                    // which FunctionMain clears CATEGORYMAP.
                    case 0 : 
                        __context__.SourceCodeLine = 732;
                        DELIM1 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (CURSOR + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 733;
                        // DELIM1 - CURSOR - 1 is the length of the text strictly between the two
                        // \r bytes. Example: CURSOR 4 and DELIM1 7 give the two characters at
                        // positions 5 and 6.
                        CATEGORYNUMBER = (ushort) ( HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((DELIM1 - CURSOR) - 1) ) ) ) ) ; 
                        __context__.SourceCodeLine = 734;
                        CATEGORYNAME__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (DELIM1 + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - DELIM1) - 1) ) )  ) ; 
                        __context__.SourceCodeLine = 735;
                        // A name that is empty after the terminator is dropped deletes the
                        // category, because UPDATECATEGORYLIST treats an empty title as removal.
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( CATEGORYNUMBER > 0 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( CATEGORYNUMBER <= 31 ) ) ) ) ) 
                            { 
                            __context__.SourceCodeLine = 736;
                            UPDATECATEGORYLIST (  __context__ , (ushort)( CATEGORYNUMBER ), CATEGORYNAME__DOLLAR__ ) ; 
                            } 
                        
                        __context__.SourceCodeLine = 737;
                        
                        __context__.SourceCodeLine = 740;
                        break ;
                    // Channel record with nine \r-separated fields after CURSOR: 1 channel (hex),
                    // 3 name, 4 category (hex), 6 song, 7 artist, 8 a hex check value, 9 hex
                    // flags. Fields 2 and 5 are not read. All eight delimiters are found first,
                    // because the check value in field 8 decides whether the other fields are
                    // used.
                    case 1 : 
                        __context__.SourceCodeLine = 744;
                        DELIM1 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (CURSOR + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 745;
                        DELIM2 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (DELIM1 + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 746;
                        DELIM3 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (DELIM2 + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 747;
                        DELIM4 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (DELIM3 + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 748;
                        DELIM5 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (DELIM4 + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 749;
                        DELIM6 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (DELIM5 + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 750;
                        DELIM7 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (DELIM6 + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 751;
                        DELIM8 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (DELIM7 + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 752;
                        // The channel number is read before the check, so even a rejected record
                        // still identifies which channel to clear.
                        CHANNELNUMBER = (ushort) ( HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((DELIM1 - CURSOR) - 1) ) ) ) ) ; 
                        __context__.SourceCodeLine = 753;
                        // Only check values 256 and 1038 (hex 100 and 40E) accept the record. Any
                        // other value clears the channel in the else branch below.
                        STATUSVALUE = (ushort) ( HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (DELIM7 + 1) ) ,  (int) ( ((DELIM8 - DELIM7) - 1) ) ) ) ) ; 
                        __context__.SourceCodeLine = 754;
                        // Channel numbers above 255 would fall outside the 256 CHANNELS slots, so
                        // they are skipped in both branches.
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( STATUSVALUE == 256 ) ) || Functions.TestForTrue  ( Functions.BoolToInt ( STATUSVALUE == 1038 ) ) ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELNUMBER <= 255 ) ) ) ) ) 
                            { 
                            __context__.SourceCodeLine = 756;
                            // The name field is copied into a 32-character buffer, which bounds
                            // the title stored for the channel.
                            CHANNELNAME__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (DELIM2 + 1) ) ,  (int) ( ((DELIM3 - DELIM2) - 1) ) )  ) ; 
                            __context__.SourceCodeLine = 757;
                            CATEGORYVALUE = (ushort) ( HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (DELIM3 + 1) ) ,  (int) ( ((DELIM4 - DELIM3) - 1) ) ) ) ) ; 
                            __context__.SourceCodeLine = 758;
                            CHANNELSONG__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (DELIM5 + 1) ) ,  (int) ( ((DELIM6 - DELIM5) - 1) ) )  ) ; 
                            __context__.SourceCodeLine = 759;
                            CHANNELARTIST__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (DELIM6 + 1) ) ,  (int) ( ((DELIM7 - DELIM6) - 1) ) )  ) ; 
                            __context__.SourceCodeLine = 760;
                            // Flags are shifted left three bits before storage. Their low bits
                            // then sit above the two bits that UPDATECHANNELLIST tests with & 3,
                            // and flag bit 0 becomes STATUS_USERBLOCKED (8). Example: flags "3"
                            // become 24, which is present (24 & 3 is 0) and blocked (24 & 8 is 8).
                            STATUSVALUE = (ushort) ( (HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (DELIM8 + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - DELIM8) - 1) ) ) ) << 3) ) ; 
                            __context__.SourceCodeLine = 761;
                            // The record's fields go to the slot and the lists first;
                            // UPDATESONGLIST then only writes the two texts.
                            UPDATECHANNELLIST (  __context__ , (ushort)( CHANNELNUMBER ), CHANNELNAME__DOLLAR__ , (ushort)( CATEGORYVALUE ), (ushort)( STATUSVALUE )) ; 
                            __context__.SourceCodeLine = 762;
                            UPDATESONGLIST (  __context__ , (ushort)( CHANNELNUMBER ), CHANNELSONG__DOLLAR__ , CHANNELARTIST__DOLLAR__ ) ; 
                            __context__.SourceCodeLine = 763;
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 767;
                            // Rejected record: the channel is rewritten as empty. STATUSVALUE
                            // collapses to 1 for any non-zero check value, and UPDATECHANNELLIST
                            // treats 1 as removal. A check value of 0 stays 0 and instead takes
                            // the present branch, with an empty name and category 0.
                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELNUMBER <= 255 ) ) ) 
                                { 
                                __context__.SourceCodeLine = 769;
                                CATEGORYVALUE = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 770;
                                CHANNELNAME__DOLLAR__  .UpdateValue ( ""  ) ; 
                                __context__.SourceCodeLine = 771;
                                CHANNELSONG__DOLLAR__  .UpdateValue ( ""  ) ; 
                                __context__.SourceCodeLine = 772;
                                CHANNELARTIST__DOLLAR__  .UpdateValue ( ""  ) ; 
                                __context__.SourceCodeLine = 773;
                                // BoolToInt(x && 255) is 1 when x is non-zero and 0 otherwise; for
                                // example 5 gives 1 and 0 gives 0.
                                STATUSVALUE = (ushort) ( Functions.BoolToInt ( Functions.TestForTrue( STATUSVALUE ) && Functions.TestForTrue( 255 ) ) ) ; 
                                __context__.SourceCodeLine = 774;
                                UPDATECHANNELLIST (  __context__ , (ushort)( CHANNELNUMBER ), CHANNELNAME__DOLLAR__ , (ushort)( CATEGORYVALUE ), (ushort)( STATUSVALUE )) ; 
                                __context__.SourceCodeLine = 775;
                                UPDATESONGLIST (  __context__ , (ushort)( CHANNELNUMBER ), CHANNELSONG__DOLLAR__ , CHANNELARTIST__DOLLAR__ ) ; 
                                } 
                            
                            } 
                        
                        __context__.SourceCodeLine = 777;
                        // Checked after both branches, so it reads CHANNELNAME$ as accepted or as
                        // blanked. A rejected record has an empty name and finds no tag.
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELNUMBER == 0 ) ) ) 
                            { 
                            __context__.SourceCodeLine = 779;
                            // CURSOR is reused here as a position within the channel name, not
                            // within the message.
                            CURSOR = (ushort) ( Functions.Find( "RADIO ID:" , CHANNELNAME__DOLLAR__ ) ) ; 
                            __context__.SourceCodeLine = 780;
                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( CURSOR > 0 ) ) ) 
                                {
                                __context__.SourceCodeLine = 781;
                                // The tag "RADIO ID:" is 9 characters, so the value starts at
                                // CURSOR + 9 and has Length - CURSOR - 8 characters. For "RADIO
                                // ID:ABC" (length 12, CURSOR 1) that gives "ABC".
                                ACTIVATIONNUMBER__DOLLAR__  .UpdateValue ( Functions.Mid ( CHANNELNAME__DOLLAR__ ,  (int) ( (CURSOR + 9) ) ,  (int) ( ((Functions.Length( CHANNELNAME__DOLLAR__ ) - CURSOR) - 8) ) )  ) ; 
                                }
                            
                            __context__.SourceCodeLine = 782;
                            }
                        
                        __context__.SourceCodeLine = 786;
                        break ;
                    // Now-playing update: field 1 is the channel, field 3 the song, field 4 the
                    // artist; field 2 is not read. The texts are stored and then broadcast with
                    // the channel's stored STATUS, so a song update never changes list membership.
                    case 2 : 
                        __context__.SourceCodeLine = 790;
                        DELIM1 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (CURSOR + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 791;
                        DELIM2 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (DELIM1 + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 792;
                        DELIM3 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (DELIM2 + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 793;
                        DELIM4 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (DELIM3 + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 794;
                        CHANNELNUMBER = (ushort) ( HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((DELIM1 - CURSOR) - 1) ) ) ) ) ; 
                        __context__.SourceCodeLine = 795;
                        // CHANNELNUMBER is unsigned, so only the upper limit can reject a value.
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELNUMBER >= 0 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELNUMBER <= 255 ) ) ) ) ) 
                            { 
                            __context__.SourceCodeLine = 797;
                            CHANNELSONG__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (DELIM2 + 1) ) ,  (int) ( ((DELIM3 - DELIM2) - 1) ) )  ) ; 
                            __context__.SourceCodeLine = 798;
                            CHANNELARTIST__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (DELIM3 + 1) ) ,  (int) ( ((DELIM4 - DELIM3) - 1) ) )  ) ; 
                            __context__.SourceCodeLine = 799;
                            UPDATESONGLIST (  __context__ , (ushort)( CHANNELNUMBER ), CHANNELSONG__DOLLAR__ , CHANNELARTIST__DOLLAR__ ) ; 
                            __context__.SourceCodeLine = 800;
                            // Passes CHANNELS[...].STATUS, so the broadcast repeats the last
                            // status the guide recorded for this channel, or 1 for a cleared slot.
                            SENDGLOBALUPDATE (  __context__ , (ushort)( CHANNELNUMBER ), CHANNELSONG__DOLLAR__ , CHANNELARTIST__DOLLAR__ , (ushort)( CHANNELS[ CHANNELNUMBER ] .STATUS )) ; 
                            } 
                        
                        __context__.SourceCodeLine = 802;
                        
                        __context__.SourceCodeLine = 805;
                        break ;
                    // Status change: field 1 is the channel, field 2 a check value, and the flags
                    // run to the end. An accepted value updates the status only, keeping title and
                    // category, and broadcasts with the stored song and artist. A check value of 0
                    // leaves everything as it was. Any other value clears the channel as in case
                    // 1.
                    case 4 : 
                        __context__.SourceCodeLine = 809;
                        DELIM1 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (CURSOR + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 810;
                        DELIM2 = (ushort) ( Functions.Find( "\r" , TEMP__DOLLAR__ , (int)( (DELIM1 + 1) ) ) ) ; 
                        __context__.SourceCodeLine = 811;
                        CHANNELNUMBER = (ushort) ( HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((DELIM1 - CURSOR) - 1) ) ) ) ) ; 
                        __context__.SourceCodeLine = 812;
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELNUMBER >= 0 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELNUMBER <= 255 ) ) ) ) ) 
                            { 
                            __context__.SourceCodeLine = 814;
                            // Only two delimiters are needed here, because the flags field runs to
                            // the end of the message.
                            STATUSVALUE = (ushort) ( HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (DELIM1 + 1) ) ,  (int) ( ((DELIM2 - DELIM1) - 1) ) ) ) ) ; 
                            __context__.SourceCodeLine = 815;
                            // The same two accepted check values as in case 1.
                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( STATUSVALUE == 256 ) ) || Functions.TestForTrue  ( Functions.BoolToInt ( STATUSVALUE == 1038 ) ) ) ) ) 
                                { 
                                __context__.SourceCodeLine = 817;
                                // Same three-bit shift as case 1, so STATUS_USERBLOCKED again
                                // reflects flag bit 0.
                                STATUSVALUE = (ushort) ( (HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (DELIM2 + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - DELIM2) - 1) ) ) ) << 3) ) ; 
                                __context__.SourceCodeLine = 818;
                                UPDATECHANNELSTATUS (  __context__ , (ushort)( CHANNELNUMBER ), (ushort)( STATUSVALUE )) ; 
                                __context__.SourceCodeLine = 819;
                                // Reads song and artist after UPDATECHANNELSTATUS, which empties
                                // them for a blocked channel, so the broadcast carries the cleared
                                // texts.
                                SENDGLOBALUPDATE (  __context__ , (ushort)( CHANNELNUMBER ), CHANNELS[ CHANNELNUMBER ] .SONG__DOLLAR__ , CHANNELS[ CHANNELNUMBER ] .ARTIST__DOLLAR__ , (ushort)( STATUSVALUE )) ; 
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 821;
                                // This break leaves the switch, not a loop: a zero check value
                                // ends processing of the message with nothing changed.
                                if ( Functions.TestForTrue  ( Functions.BoolToInt ( STATUSVALUE == 0 ) ) ) 
                                    { 
                                    __context__.SourceCodeLine = 825;
                                    break ; 
                                    } 
                                
                                __context__.SourceCodeLine = 829;
                                CATEGORYVALUE = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 830;
                                CHANNELNAME__DOLLAR__  .UpdateValue ( ""  ) ; 
                                __context__.SourceCodeLine = 831;
                                CHANNELSONG__DOLLAR__  .UpdateValue ( ""  ) ; 
                                __context__.SourceCodeLine = 832;
                                CHANNELARTIST__DOLLAR__  .UpdateValue ( ""  ) ; 
                                __context__.SourceCodeLine = 833;
                                // Zero was handled above, so this always yields 1, and
                                // UPDATECHANNELLIST takes its removal branch.
                                STATUSVALUE = (ushort) ( Functions.BoolToInt ( Functions.TestForTrue( STATUSVALUE ) && Functions.TestForTrue( 255 ) ) ) ; 
                                __context__.SourceCodeLine = 834;
                                UPDATECHANNELLIST (  __context__ , (ushort)( CHANNELNUMBER ), CHANNELNAME__DOLLAR__ , (ushort)( CATEGORYVALUE ), (ushort)( STATUSVALUE )) ; 
                                __context__.SourceCodeLine = 835;
                                UPDATESONGLIST (  __context__ , (ushort)( CHANNELNUMBER ), CHANNELSONG__DOLLAR__ , CHANNELARTIST__DOLLAR__ ) ; 
                                } 
                            
                            } 
                        
                        __context__.SourceCodeLine = 838;
                        break ;
                    // Codes 10 to 15 (hex 0A to 0F) copy the text after CURSOR, minus the final
                    // 0x03, straight to one output each. These outputs never touch the guide
                    // tables.
                    case 10 : 
                        __context__.SourceCodeLine = 842;
                        TUNEDCHANNELNAMEOUT__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - CURSOR) - 1) ) )  ) ; 
                        __context__.SourceCodeLine = 843;
                        break ;
                    case 11 : 
                        __context__.SourceCodeLine = 847;
                        TUNEDCHANNELCATEGORYOUT__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - CURSOR) - 1) ) )  ) ; 
                        __context__.SourceCodeLine = 848;
                        break ;
                    case 13 : 
                        __context__.SourceCodeLine = 852;
                        TUNEDCHANNELARTISTOUT__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - CURSOR) - 1) ) )  ) ; 
                        __context__.SourceCodeLine = 853;
                        break ;
                    // Code 12 feeds the song output and code 13 the artist output, although they
                    // appear in the opposite order in the switch.
                    case 12 : 
                        __context__.SourceCodeLine = 857;
                        TUNEDCHANNELSONGOUT__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - CURSOR) - 1) ) )  ) ; 
                        __context__.SourceCodeLine = 858;
                        break ;
                    case 14 : 
                        __context__.SourceCodeLine = 862;
                        TUNEDCHANNELNUMBEROUT__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - CURSOR) - 1) ) )  ) ; 
                        __context__.SourceCodeLine = 863;
                        break ;
                    case 15 : 
                        __context__.SourceCodeLine = 867;
                        DIAGNOSTICSTRINGOUT__DOLLAR__  .UpdateValue ( Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - CURSOR) - 1) ) )  ) ; 
                        __context__.SourceCodeLine = 868;
                        break ;
                    // Codes 50 and 51 (hex 32 and 33) carry a hex number that is converted and
                    // sent as an analog value. Example: text "1F" sets 31.
                    case 50 : 
                        __context__.SourceCodeLine = 872;
                        SATSIGNALSTRENGTHOUT  .Value = (ushort) ( HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - CURSOR) - 1) ) ) ) ) ; 
                        __context__.SourceCodeLine = 873;
                        break ;
                    case 51 : 
                        __context__.SourceCodeLine = 877;
                        REPSIGNALSTRENGTHOUT  .Value = (ushort) ( HEXTOINT( __context__ , Functions.Mid ( TEMP__DOLLAR__ ,  (int) ( (CURSOR + 1) ) ,  (int) ( ((Functions.Length( TEMP__DOLLAR__ ) - CURSOR) - 1) ) ) ) ) ; 
                        __context__.SourceCodeLine = 878;
                        break ;
                    
                    } 
                    
                    } 
                
                } 
            
            }
            
        /// <summary>
        /// Completes a preset save armed by request 42 or 43. It acts only when PRESETMODEOUT is
        /// non-zero, PRESETTOSAVE is 1..20, and the new PRESETMODEFB value equals the armed
        /// PRESETSAVETYPE (1 with 1, 2 with 2). Any other feedback value leaves the save pending.
        /// It then pulses that preset's feedback output, reports "60|10|&lt;preset&gt;\r" to
        /// MYXMHW, answers the arming request with "&lt;id&gt;|10\r" on GUIDERESPONSE3$, and clears
        /// all save state.
        /// </summary>
        object PRESETMODEFB_OnChange_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                CrestronString TEMP2USERPRESETNAME__DOLLAR__;
                // The 20-character buffer fits the longest report, "60|10|20\r".
                TEMP2USERPRESETNAME__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 20, this );
                
                
                __context__.SourceCodeLine = 889;
                // PRESETMODEOUT is the value this module raised when arming the save, so 0 here
                // means nothing is pending.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( PRESETMODEOUT  .Value > 0 ) ) ) 
                    { 
                    __context__.SourceCodeLine = 891;
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( PRESETTOSAVE > 0 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( PRESETTOSAVE <= 20 ) ) ) ) ) 
                        { 
                        __context__.SourceCodeLine = 893;
                        // Type and feedback must agree. Type 1 with feedback 2, for example, is
                        // ignored, and the pending save stays armed.
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( PRESETSAVETYPE == 1 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( PRESETMODEFB  .UshortValue == 1 ) ) ) ) || Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( PRESETSAVETYPE == 2 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( PRESETMODEFB  .UshortValue == 2 ) ) ) ) ) ) ) 
                            { 
                            __context__.SourceCodeLine = 895;
                            // High then low gives downstream logic one rising edge for the saved
                            // preset.
                            PRESETFB [ PRESETTOSAVE]  .Value = (ushort) ( 1 ) ; 
                            __context__.SourceCodeLine = 896;
                            PRESETFB [ PRESETTOSAVE]  .Value = (ushort) ( 0 ) ; 
                            __context__.SourceCodeLine = 897;
                            // Built before PRESETTOSAVE is cleared two steps later, since the
                            // report embeds the preset number.
                            MakeString ( TEMP2USERPRESETNAME__DOLLAR__ , "{0:d}|10|{1:d}\r", (ushort)60, (ushort)PRESETTOSAVE) ; 
                            __context__.SourceCodeLine = 898;
                            // Dropping PRESETMODEOUT to 0 also disarms this handler for later
                            // feedback changes.
                            PRESETMODEOUT  .Value = (ushort) ( 0 ) ; 
                            __context__.SourceCodeLine = 899;
                            PRESETTOSAVE = (ushort) ( 0 ) ; 
                            __context__.SourceCodeLine = 900;
                            // Must come before REQUESTIDSAVINGPRESET is cleared, because the reply
                            // carries the id of the request that armed the save.
                            MakeString ( GUIDERESPONSE3__DOLLAR__ , "{0:d}|10\r", (ushort)REQUESTIDSAVINGPRESET) ; 
                            __context__.SourceCodeLine = 901;
                            // The report goes to the hardware interface after the reply has been
                            // written on GUIDERESPONSE3$.
                            MYXMHW . SendPresetUpdateEvent ( TEMP2USERPRESETNAME__DOLLAR__ .ToSimplSharpString()) ; 
                            __context__.SourceCodeLine = 902;
                            REQUESTIDSAVINGPRESET = (ushort) ( 0 ) ; 
                            __context__.SourceCodeLine = 903;
                            PRESETSAVETYPE = (ushort) ( 0 ) ; 
                            } 
                        
                        } 
                    
                    } 
                
                
            }
            catch (System.Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
            }
            
        /// <summary>
        /// Answers one request of the form "id|code|max|start|category" from the guide tables. It
        /// runs only while no other request holds SEMAPHORE2, POWERONFB is high and POWERINGONFB is
        /// low. Otherwise it returns "busy" when another request is running, or "Device is not
        /// On.". With SUPPRESSOUTPUTSTRING set, every reply line is appended to RESPONSE$ and
        /// returned. With it clear, each line is written to GUIDERESPONSE$ as it is made, and an
        /// empty string is returned. Codes not handled below also return an empty string.
        /// </summary>
        private CrestronString PROCESSREQUEST (  SplusExecutionContext __context__, CrestronString REQUEST , ushort SUPPRESSOUTPUTSTRING ) 
            { 
            ushort I = 0;
            
            ushort INDEX = 0;
            
            ushort COUNT = 0;
            
            ushort PIPE1 = 0;
            
            ushort PIPE2 = 0;
            
            ushort PIPE3 = 0;
            
            ushort PIPE4 = 0;
            
            ushort REQUESTID = 0;
            
            ushort MAXENTRIES = 0;
            
            ushort STARTINDEX = 0;
            
            ushort REQUESTCODE = 0;
            
            ushort CATEGORYID = 0;
            
            ushort VALUE = 0;
            
            CrestronString REQUEST2__DOLLAR__;
            REQUEST2__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 255, this );
            
            CrestronString REQUEST3__DOLLAR__;
            REQUEST3__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 255, this );
            
            CrestronString RESPONSE__DOLLAR__;
            // The 65534-character buffer holds a whole page when lines are collected for the
            // delegate path.
            RESPONSE__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 65534, this );
            
            
            __context__.SourceCodeLine = 932;
            // REQUEST2$ is the string that every later search and Mid reads.
            REQUEST2__DOLLAR__  .UpdateValue ( REQUEST  ) ; 
            
            __context__.SourceCodeLine = 934;
            // All three conditions must hold: no request in progress, POWERONFB high, POWERINGONFB
            // low.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( SEMAPHORE2 == 0 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( POWERONFB  .Value == 1 ) ) ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( POWERINGONFB  .Value == 0 ) ) ) ) ) 
                { 
                __context__.SourceCodeLine = 936;
                // Set before any work and cleared just before the reply is returned, so a second
                // caller arriving in between gets "busy" and retries.
                SEMAPHORE2 = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 938;
                // Cleared per call, because the appends below build on whatever RESPONSE$ holds.
                RESPONSE__DOLLAR__  .UpdateValue ( ""  ) ; 
                __context__.SourceCodeLine = 940;
                // PIPE1 to PIPE4 are the positions of the first four '|' characters. A field
                // between two pipes is Mid(p + 1, next - p - 1). Example: "7|21|5|1|\r" gives
                // pipes at 2, 5, 7 and 9, so max is Mid(6, 1) = "5" and start is Mid(8, 1) = "1".
                PIPE1 = (ushort) ( Functions.Find( "|" , REQUEST2__DOLLAR__ ) ) ; 
                __context__.SourceCodeLine = 941;
                PIPE2 = (ushort) ( Functions.Find( "|" , REQUEST2__DOLLAR__ , (int)( (PIPE1 + 1) ) ) ) ; 
                __context__.SourceCodeLine = 942;
                PIPE3 = (ushort) ( Functions.Find( "|" , REQUEST2__DOLLAR__ , (int)( (PIPE2 + 1) ) ) ) ; 
                __context__.SourceCodeLine = 943;
                PIPE4 = (ushort) ( Functions.Find( "|" , REQUEST2__DOLLAR__ , (int)( (PIPE3 + 1) ) ) ) ; 
                __context__.SourceCodeLine = 944;
                // Atoi reads the leading number, which is the id before the first pipe.
                REQUESTID = (ushort) ( Functions.Atoi( REQUEST2__DOLLAR__ ) ) ; 
                __context__.SourceCodeLine = 945;
                // The code is the second field. It selects one of the branches below, tested in
                // sequence.
                REQUESTCODE = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE1 + 1) ) ,  (int) ( ((PIPE2 - PIPE1) - 1) ) ) ) ) ; 
                __context__.SourceCodeLine = 947;
                // Code 21 pages through the category table. It writes rows for CATEGORIES[start..]
                // until max rows, then padding rows up to max, then a closing "<id>|52" line.
                // Example: max 5, start 2 and three categories give rows 1 and 2 for slots 2 and
                // 3, padding rows 3 to 5, then 52.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 21 ) ) ) 
                    {
                    __context__.SourceCodeLine = 949;
                    MAXENTRIES = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE2 + 1) ) ,  (int) ( ((PIPE3 - PIPE2) - 1) ) ) ) ) ; 
                    __context__.SourceCodeLine = 950;
                    STARTINDEX = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE3 + 1) ) ,  (int) ( ((PIPE4 - PIPE3) - 1) ) ) ) ) ; 
                    __context__.SourceCodeLine = 951;
                    COUNT = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 952;
                    // A start past the stored count yields no data rows, only padding.
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( STARTINDEX <= TOTALCATEGORIESSTORED ) ) ) 
                        {
                        __context__.SourceCodeLine = 954;
                        ushort __FN_FORSTART_VAL__1 = (ushort) ( STARTINDEX ) ;
                        ushort __FN_FOREND_VAL__1 = (ushort) ( TOTALCATEGORIESSTORED ) ;
                        int __FN_FORSTEP_VAL__1 = (int)1; 
                        for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= __FN_FORSTART_VAL__1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= __FN_FORSTART_VAL__1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                            {
                            __context__.SourceCodeLine = 956;
                            // COUNT numbers rows from 1 whatever the start. The limit is checked
                            // after each row is made, so a max of 0 still gives one row when start
                            // is in range.
                            COUNT = (ushort) ( (COUNT + 1) ) ; 
                            __context__.SourceCodeLine = 957;
                            // Suppressed: the line is appended to the returned text. Not
                            // suppressed: each MakeString on GUIDERESPONSE$ sends that line at
                            // once.
                            if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                { 
                                __context__.SourceCodeLine = 959;
                                // Row layout: id, 21, an empty field, row number, category number,
                                // name, then four empty fields.
                                MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}||{2:d}|{3:d}|{4}||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)COUNT, (short)CATEGORIES[ I ] .CATNUMBER, CATEGORIES[ I ] .CATNAME__DOLLAR__ ) ; 
                                __context__.SourceCodeLine = 960;
                                RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 964;
                                MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}||{2:d}|{3:d}|{4}||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)COUNT, (short)CATEGORIES[ I ] .CATNUMBER, CATEGORIES[ I ] .CATNAME__DOLLAR__ ) ; 
                                } 
                            
                            __context__.SourceCodeLine = 967;
                            // Stops once max rows exist, even if more categories remain past this
                            // page.
                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( COUNT >= MAXENTRIES ) ) ) 
                                {
                                __context__.SourceCodeLine = 968;
                                break ;
                                }
                            
                            __context__.SourceCodeLine = 954;
                            }
                        
                        }
                    
                    __context__.SourceCodeLine = 971;
                    // Padding rows numbered COUNT+1 through max carry VALIDEND (256) in the
                    // category column and no name. A reply therefore has exactly max rows before
                    // its closing line whenever max is at least 1.
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( COUNT < MAXENTRIES ) ) ) 
                        { 
                        __context__.SourceCodeLine = 973;
                        ushort __FN_FORSTART_VAL__2 = (ushort) ( (COUNT + 1) ) ;
                        ushort __FN_FOREND_VAL__2 = (ushort) ( MAXENTRIES ) ;
                        int __FN_FORSTEP_VAL__2 = (int)1; 
                        for ( I  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (I  >= __FN_FORSTART_VAL__2) && (I  <= __FN_FOREND_VAL__2) ) : ( (I  <= __FN_FORSTART_VAL__2) && (I  >= __FN_FOREND_VAL__2) ) ; I  += (ushort)__FN_FORSTEP_VAL__2) 
                            { 
                            __context__.SourceCodeLine = 975;
                            if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                { 
                                __context__.SourceCodeLine = 977;
                                MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}||{2:d}|{3:d}|||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)I, (short)VALIDEND) ; 
                                __context__.SourceCodeLine = 978;
                                RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 982;
                                MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}||{2:d}|{3:d}|||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)I, (short)VALIDEND) ; 
                                } 
                            
                            __context__.SourceCodeLine = 973;
                            }
                        
                        } 
                    
                    // Closing line: 52 ends a category page. The other pages end with 50 (user
                    // list), 51 (full list), 53 (category channels) and 54 (presets).
                    __context__.SourceCodeLine = 987;
                    if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                        { 
                        __context__.SourceCodeLine = 989;
                        MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}\r", (ushort)REQUESTID, (short)52) ; 
                        __context__.SourceCodeLine = 990;
                        RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 994;
                        MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}\r", (ushort)REQUESTID, (short)52) ; 
                        } 
                    
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 998;
                    // Code 24 pages USERLIST the same way. A row is
                    // id|24|status|row|channel|category name|title|artist|song|, and the category
                    // name is looked up from the channel's MAINCATEGORY. Padding rows put 0 in the
                    // status column and VALIDEND in the channel column. The page ends with
                    // "<id>|50".
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 24 ) ) ) 
                        {
                        __context__.SourceCodeLine = 1000;
                        MAXENTRIES = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE2 + 1) ) ,  (int) ( ((PIPE3 - PIPE2) - 1) ) ) ) ) ; 
                        __context__.SourceCodeLine = 1001;
                        STARTINDEX = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE3 + 1) ) ,  (int) ( ((PIPE4 - PIPE3) - 1) ) ) ) ) ; 
                        __context__.SourceCodeLine = 1003;
                        COUNT = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 1004;
                        // USERLIST positions, not channel numbers, are paged: start 3 means the
                        // third listed channel.
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( STARTINDEX <= USERLISTTOTALCHANNELS ) ) ) 
                            {
                            __context__.SourceCodeLine = 1006;
                            ushort __FN_FORSTART_VAL__3 = (ushort) ( STARTINDEX ) ;
                            ushort __FN_FOREND_VAL__3 = (ushort) ( USERLISTTOTALCHANNELS ) ;
                            int __FN_FORSTEP_VAL__3 = (int)1; 
                            for ( I  = __FN_FORSTART_VAL__3; (__FN_FORSTEP_VAL__3 > 0)  ? ( (I  >= __FN_FORSTART_VAL__3) && (I  <= __FN_FOREND_VAL__3) ) : ( (I  <= __FN_FORSTART_VAL__3) && (I  >= __FN_FOREND_VAL__3) ) ; I  += (ushort)__FN_FORSTEP_VAL__3) 
                                {
                                __context__.SourceCodeLine = 1008;
                                COUNT = (ushort) ( (COUNT + 1) ) ; 
                                __context__.SourceCodeLine = 1010;
                                if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                    {
                                    __context__.SourceCodeLine = 1012;
                                    // The channel column is the list entry itself, and every other
                                    // column is read from the CHANNELS slot it indexes.
                                    MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|{5}|{6}|{7}|{8}|\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)CHANNELS[ USERLIST[ I ] ] .STATUS, (short)COUNT, (short)USERLIST[ I ] , GETCATEGORYNAMEFROMNUMBER (  __context__ , (ushort)( CHANNELS[ USERLIST[ I ] ] .MAINCATEGORY ) ), CHANNELS[ USERLIST[ I ] ] .TITLE__DOLLAR__ , CHANNELS[ USERLIST[ I ] ] .ARTIST__DOLLAR__ , CHANNELS[ USERLIST[ I ] ] .SONG__DOLLAR__ ) ; 
                                    __context__.SourceCodeLine = 1013;
                                    RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                    } 
                                
                                else 
                                    { 
                                    __context__.SourceCodeLine = 1016;
                                    MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|{5}|{6}|{7}|{8}|\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)CHANNELS[ USERLIST[ I ] ] .STATUS, (short)COUNT, (short)USERLIST[ I ] , GETCATEGORYNAMEFROMNUMBER (  __context__ , (ushort)( CHANNELS[ USERLIST[ I ] ] .MAINCATEGORY ) ), CHANNELS[ USERLIST[ I ] ] .TITLE__DOLLAR__ , CHANNELS[ USERLIST[ I ] ] .ARTIST__DOLLAR__ , CHANNELS[ USERLIST[ I ] ] .SONG__DOLLAR__ ) ; 
                                    } 
                                
                                __context__.SourceCodeLine = 1019;
                                if ( Functions.TestForTrue  ( Functions.BoolToInt ( COUNT >= MAXENTRIES ) ) ) 
                                    {
                                    __context__.SourceCodeLine = 1020;
                                    break ;
                                    }
                                
                                __context__.SourceCodeLine = 1006;
                                }
                            
                            } 
                        
                        __context__.SourceCodeLine = 1024;
                        // Padding again runs from the next unused row number to max.
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( COUNT < MAXENTRIES ) ) ) 
                            { 
                            __context__.SourceCodeLine = 1026;
                            ushort __FN_FORSTART_VAL__4 = (ushort) ( (COUNT + 1) ) ;
                            ushort __FN_FOREND_VAL__4 = (ushort) ( MAXENTRIES ) ;
                            int __FN_FORSTEP_VAL__4 = (int)1; 
                            for ( I  = __FN_FORSTART_VAL__4; (__FN_FORSTEP_VAL__4 > 0)  ? ( (I  >= __FN_FORSTART_VAL__4) && (I  <= __FN_FOREND_VAL__4) ) : ( (I  <= __FN_FORSTART_VAL__4) && (I  >= __FN_FOREND_VAL__4) ) ; I  += (ushort)__FN_FORSTEP_VAL__4) 
                                { 
                                __context__.SourceCodeLine = 1028;
                                if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                    { 
                                    __context__.SourceCodeLine = 1030;
                                    MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)I, (short)VALIDEND) ; 
                                    __context__.SourceCodeLine = 1031;
                                    RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                    } 
                                
                                else 
                                    { 
                                    __context__.SourceCodeLine = 1035;
                                    MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)I, (short)VALIDEND) ; 
                                    } 
                                
                                __context__.SourceCodeLine = 1026;
                                }
                            
                            } 
                        
                        __context__.SourceCodeLine = 1040;
                        if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                            { 
                            __context__.SourceCodeLine = 1042;
                            MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}\r", (ushort)REQUESTID, (short)50) ; 
                            __context__.SourceCodeLine = 1043;
                            RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 1047;
                            MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}\r", (ushort)REQUESTID, (short)50) ; 
                            } 
                        
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 1050;
                        // Code 23 is the same page over FULLLIST, which also holds user-blocked
                        // channels, and it ends with "<id>|51".
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 23 ) ) ) 
                            {
                            __context__.SourceCodeLine = 1052;
                            MAXENTRIES = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE2 + 1) ) ,  (int) ( ((PIPE3 - PIPE2) - 1) ) ) ) ) ; 
                            __context__.SourceCodeLine = 1053;
                            STARTINDEX = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE3 + 1) ) ,  (int) ( ((PIPE4 - PIPE3) - 1) ) ) ) ) ; 
                            __context__.SourceCodeLine = 1055;
                            COUNT = (ushort) ( 0 ) ; 
                            __context__.SourceCodeLine = 1056;
                            // Paging starts at position START of FULLLIST, with the same rules for
                            // start and max as code 21.
                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( STARTINDEX <= FULLLISTTOTALCHANNELS ) ) ) 
                                {
                                __context__.SourceCodeLine = 1058;
                                ushort __FN_FORSTART_VAL__5 = (ushort) ( STARTINDEX ) ;
                                ushort __FN_FOREND_VAL__5 = (ushort) ( FULLLISTTOTALCHANNELS ) ;
                                int __FN_FORSTEP_VAL__5 = (int)1; 
                                for ( I  = __FN_FORSTART_VAL__5; (__FN_FORSTEP_VAL__5 > 0)  ? ( (I  >= __FN_FORSTART_VAL__5) && (I  <= __FN_FOREND_VAL__5) ) : ( (I  <= __FN_FORSTART_VAL__5) && (I  >= __FN_FOREND_VAL__5) ) ; I  += (ushort)__FN_FORSTEP_VAL__5) 
                                    {
                                    __context__.SourceCodeLine = 1060;
                                    COUNT = (ushort) ( (COUNT + 1) ) ; 
                                    __context__.SourceCodeLine = 1062;
                                    if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                        {
                                        __context__.SourceCodeLine = 1064;
                                        MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|{5}|{6}|{7}|{8}|\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)CHANNELS[ FULLLIST[ I ] ] .STATUS, (short)COUNT, (short)FULLLIST[ I ] , GETCATEGORYNAMEFROMNUMBER (  __context__ , (ushort)( CHANNELS[ FULLLIST[ I ] ] .MAINCATEGORY ) ), CHANNELS[ FULLLIST[ I ] ] .TITLE__DOLLAR__ , CHANNELS[ FULLLIST[ I ] ] .ARTIST__DOLLAR__ , CHANNELS[ FULLLIST[ I ] ] .SONG__DOLLAR__ ) ; 
                                        __context__.SourceCodeLine = 1065;
                                        RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                        } 
                                    
                                    else 
                                        { 
                                        __context__.SourceCodeLine = 1069;
                                        MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|{5}|{6}|{7}|{8}|\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)CHANNELS[ FULLLIST[ I ] ] .STATUS, (short)COUNT, (short)FULLLIST[ I ] , GETCATEGORYNAMEFROMNUMBER (  __context__ , (ushort)( CHANNELS[ FULLLIST[ I ] ] .MAINCATEGORY ) ), CHANNELS[ FULLLIST[ I ] ] .TITLE__DOLLAR__ , CHANNELS[ FULLLIST[ I ] ] .ARTIST__DOLLAR__ , CHANNELS[ FULLLIST[ I ] ] .SONG__DOLLAR__ ) ; 
                                        } 
                                    
                                    __context__.SourceCodeLine = 1072;
                                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( COUNT >= MAXENTRIES ) ) ) 
                                        {
                                        __context__.SourceCodeLine = 1073;
                                        break ;
                                        }
                                    
                                    __context__.SourceCodeLine = 1058;
                                    }
                                
                                } 
                            
                            __context__.SourceCodeLine = 1077;
                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( COUNT < MAXENTRIES ) ) ) 
                                { 
                                __context__.SourceCodeLine = 1079;
                                ushort __FN_FORSTART_VAL__6 = (ushort) ( (COUNT + 1) ) ;
                                ushort __FN_FOREND_VAL__6 = (ushort) ( MAXENTRIES ) ;
                                int __FN_FORSTEP_VAL__6 = (int)1; 
                                for ( I  = __FN_FORSTART_VAL__6; (__FN_FORSTEP_VAL__6 > 0)  ? ( (I  >= __FN_FORSTART_VAL__6) && (I  <= __FN_FOREND_VAL__6) ) : ( (I  <= __FN_FORSTART_VAL__6) && (I  >= __FN_FOREND_VAL__6) ) ; I  += (ushort)__FN_FORSTEP_VAL__6) 
                                    { 
                                    __context__.SourceCodeLine = 1081;
                                    if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                        { 
                                        __context__.SourceCodeLine = 1083;
                                        MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)I, (short)VALIDEND) ; 
                                        __context__.SourceCodeLine = 1084;
                                        RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                        } 
                                    
                                    else 
                                        { 
                                        __context__.SourceCodeLine = 1088;
                                        MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)I, (short)VALIDEND) ; 
                                        } 
                                    
                                    __context__.SourceCodeLine = 1079;
                                    }
                                
                                } 
                            
                            __context__.SourceCodeLine = 1093;
                            if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                { 
                                __context__.SourceCodeLine = 1095;
                                MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}\r", (ushort)REQUESTID, (short)51) ; 
                                __context__.SourceCodeLine = 1096;
                                RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 1100;
                                MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}\r", (ushort)REQUESTID, (short)51) ; 
                                } 
                            
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 1104;
                            // Code 25 pages the channels filed under one category in CATEGORYMAP.
                            // The category id is the fifth field, read to the end of the string
                            // minus its final byte. The channel column comes from
                            // CHANNELS[...].NUMBER, and the page ends with "<id>|53".
                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 25 ) ) ) 
                                {
                                __context__.SourceCodeLine = 1106;
                                MAXENTRIES = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE2 + 1) ) ,  (int) ( ((PIPE3 - PIPE2) - 1) ) ) ) ) ; 
                                __context__.SourceCodeLine = 1107;
                                STARTINDEX = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE3 + 1) ) ,  (int) ( ((PIPE4 - PIPE3) - 1) ) ) ) ) ; 
                                __context__.SourceCodeLine = 1108;
                                // Length - PIPE4 - 1 drops the trailing \r that Remove leaves on
                                // the request. Atoi then reads the digits.
                                CATEGORYID = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE4 + 1) ) ,  (int) ( ((Functions.Length( REQUEST2__DOLLAR__ ) - PIPE4) - 1) ) ) ) ) ; 
                                __context__.SourceCodeLine = 1109;
                                COUNT = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 1110;
                                // CATEGORYID is taken straight from the request and indexes
                                // CATEGORYMAP.TOTAL only within MAXCATEGORIES (31); a category
                                // beyond it has no channels, so every row is padding.
                                if ( Functions.TestForTrue  ( Functions.BoolToInt ( CATEGORYID <= MAXCATEGORIES && STARTINDEX <= CATEGORYMAP.TOTAL[ CATEGORYID ] ) ) ) 
                                    {
                                    __context__.SourceCodeLine = 1112;
                                    ushort __FN_FORSTART_VAL__7 = (ushort) ( STARTINDEX ) ;
                                    ushort __FN_FOREND_VAL__7 = (ushort) ( CATEGORYMAP.TOTAL[ CATEGORYID ] ) ;
                                    int __FN_FORSTEP_VAL__7 = (int)1; 
                                    for ( I  = __FN_FORSTART_VAL__7; (__FN_FORSTEP_VAL__7 > 0)  ? ( (I  >= __FN_FORSTART_VAL__7) && (I  <= __FN_FOREND_VAL__7) ) : ( (I  <= __FN_FORSTART_VAL__7) && (I  >= __FN_FOREND_VAL__7) ) ; I  += (ushort)__FN_FORSTEP_VAL__7) 
                                        {
                                        __context__.SourceCodeLine = 1114;
                                        COUNT = (ushort) ( (COUNT + 1) ) ; 
                                        __context__.SourceCodeLine = 1115;
                                        if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                            {
                                            __context__.SourceCodeLine = 1117;
                                            // The MAP entry is a channel number and is used
                                            // directly as the CHANNELS index.
                                            MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|{5}|{6}|{7}|{8}|\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .STATUS, (short)COUNT, (short)CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .NUMBER, GETCATEGORYNAMEFROMNUMBER (  __context__ , (ushort)( CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .MAINCATEGORY ) ), CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .TITLE__DOLLAR__ , CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .ARTIST__DOLLAR__ , CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .SONG__DOLLAR__ ) ; 
                                            __context__.SourceCodeLine = 1118;
                                            RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                            } 
                                        
                                        else 
                                            { 
                                            __context__.SourceCodeLine = 1122;
                                            MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|{5}|{6}|{7}|{8}|\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .STATUS, (short)COUNT, (short)CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .NUMBER, GETCATEGORYNAMEFROMNUMBER (  __context__ , (ushort)( CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .MAINCATEGORY ) ), CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .TITLE__DOLLAR__ , CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .ARTIST__DOLLAR__ , CHANNELS[ CATEGORYMAP.MAP[ CATEGORYID , I ] ] .SONG__DOLLAR__ ) ; 
                                            } 
                                        
                                        __context__.SourceCodeLine = 1125;
                                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( COUNT >= MAXENTRIES ) ) ) 
                                            {
                                            __context__.SourceCodeLine = 1126;
                                            break ;
                                            }
                                        
                                        __context__.SourceCodeLine = 1112;
                                        }
                                    
                                    } 
                                
                                __context__.SourceCodeLine = 1129;
                                // Padding rows follow the same layout as the list pages, with 0
                                // status and VALIDEND.
                                if ( Functions.TestForTrue  ( Functions.BoolToInt ( COUNT < MAXENTRIES ) ) ) 
                                    { 
                                    __context__.SourceCodeLine = 1131;
                                    ushort __FN_FORSTART_VAL__8 = (ushort) ( (COUNT + 1) ) ;
                                    ushort __FN_FOREND_VAL__8 = (ushort) ( MAXENTRIES ) ;
                                    int __FN_FORSTEP_VAL__8 = (int)1; 
                                    for ( I  = __FN_FORSTART_VAL__8; (__FN_FORSTEP_VAL__8 > 0)  ? ( (I  >= __FN_FORSTART_VAL__8) && (I  <= __FN_FOREND_VAL__8) ) : ( (I  <= __FN_FORSTART_VAL__8) && (I  >= __FN_FOREND_VAL__8) ) ; I  += (ushort)__FN_FORSTEP_VAL__8) 
                                        { 
                                        __context__.SourceCodeLine = 1133;
                                        if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                            { 
                                            __context__.SourceCodeLine = 1135;
                                            MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)I, (short)VALIDEND) ; 
                                            __context__.SourceCodeLine = 1136;
                                            RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                            } 
                                        
                                        else 
                                            { 
                                            __context__.SourceCodeLine = 1140;
                                            MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)I, (short)VALIDEND) ; 
                                            } 
                                        
                                        __context__.SourceCodeLine = 1131;
                                        }
                                    
                                    } 
                                
                                __context__.SourceCodeLine = 1145;
                                if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                    { 
                                    __context__.SourceCodeLine = 1147;
                                    MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}\r", (ushort)REQUESTID, (short)53) ; 
                                    __context__.SourceCodeLine = 1148;
                                    RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                    } 
                                
                                else 
                                    { 
                                    __context__.SourceCodeLine = 1152;
                                    MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}\r", (ushort)REQUESTID, (short)53) ; 
                                    } 
                                
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 1155;
                                // Code 22 pages the 20 preset inputs from start to MAXPRESETS. A
                                // preset input of 0 gives a row titled "Preset <n>" with channel
                                // 0. A channel with an empty title gives an "Off Air" row. Any
                                // other channel gives the full channel row. The page ends with
                                // "<id>|54".
                                if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 22 ) ) ) 
                                    {
                                    __context__.SourceCodeLine = 1157;
                                    MAXENTRIES = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE2 + 1) ) ,  (int) ( ((PIPE3 - PIPE2) - 1) ) ) ) ) ; 
                                    __context__.SourceCodeLine = 1158;
                                    STARTINDEX = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE3 + 1) ) ,  (int) ( ((PIPE4 - PIPE3) - 1) ) ) ) ) ; 
                                    __context__.SourceCodeLine = 1159;
                                    COUNT = (ushort) ( 0 ) ; 
                                    __context__.SourceCodeLine = 1160;
                                    // The range is fixed at 20 presets, not a stored count, so
                                    // start 21 or more yields only padding.
                                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( STARTINDEX <= MAXPRESETS ) ) ) 
                                        {
                                        __context__.SourceCodeLine = 1162;
                                        ushort __FN_FORSTART_VAL__9 = (ushort) ( STARTINDEX ) ;
                                        ushort __FN_FOREND_VAL__9 = (ushort) ( MAXPRESETS ) ;
                                        int __FN_FORSTEP_VAL__9 = (int)1; 
                                        for ( I  = __FN_FORSTART_VAL__9; (__FN_FORSTEP_VAL__9 > 0)  ? ( (I  >= __FN_FORSTART_VAL__9) && (I  <= __FN_FOREND_VAL__9) ) : ( (I  <= __FN_FORSTART_VAL__9) && (I  >= __FN_FOREND_VAL__9) ) ; I  += (ushort)__FN_FORSTEP_VAL__9) 
                                            {
                                            __context__.SourceCodeLine = 1164;
                                            COUNT = (ushort) ( (COUNT + 1) ) ; 
                                            __context__.SourceCodeLine = 1165;
                                            // A PRESETIN value is used directly as a CHANNELS
                                            // index, like a channel number.
                                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( PRESETIN[ I ] . UshortValue == 0 ) ) ) 
                                                {
                                                __context__.SourceCodeLine = 1167;
                                                if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                                    {
                                                    __context__.SourceCodeLine = 1169;
                                                    MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}||Preset {5:d}|||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)COUNT, (short)ZERO, (short)I) ; 
                                                    __context__.SourceCodeLine = 1170;
                                                    RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                                    } 
                                                
                                                else 
                                                    { 
                                                    __context__.SourceCodeLine = 1174;
                                                    MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}||Preset {5:d}|||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)COUNT, (short)ZERO, (short)I) ; 
                                                    } 
                                                
                                                } 
                                            
                                            else 
                                                { 
                                                __context__.SourceCodeLine = 1179;
                                                // An empty title means the channel has no record,
                                                // including one cleared by UPDATECHANNELLIST. Such a
                                                // channel is reported as Off Air with its NUMBER,
                                                // which is 0 once cleared.
                                                if ( Functions.TestForTrue  ( Functions.BoolToInt ( CHANNELS [ PRESETIN[ I ] . UshortValue ] .TITLE__DOLLAR__ == "" ) ) ) 
                                                    { 
                                                    __context__.SourceCodeLine = 1181;
                                                    if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                                        { 
                                                        __context__.SourceCodeLine = 1183;
                                                        MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}||Off Air|||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)COUNT, (short)CHANNELS[ PRESETIN[ I ] .UshortValue ] .NUMBER) ; 
                                                        __context__.SourceCodeLine = 1184;
                                                        RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                                        } 
                                                    
                                                    else 
                                                        { 
                                                        __context__.SourceCodeLine = 1188;
                                                        MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}||Off Air|||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)COUNT, (short)CHANNELS[ PRESETIN[ I ] .UshortValue ] .NUMBER) ; 
                                                        } 
                                                    
                                                    } 
                                                
                                                else 
                                                    { 
                                                    __context__.SourceCodeLine = 1193;
                                                    if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                                        { 
                                                        __context__.SourceCodeLine = 1195;
                                                        MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|{5}|{6}|{7}|{8}|\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)CHANNELS[ PRESETIN[ I ] .UshortValue ] .STATUS, (short)COUNT, (short)CHANNELS[ PRESETIN[ I ] .UshortValue ] .NUMBER, GETCATEGORYNAMEFROMNUMBER (  __context__ , (ushort)( CHANNELS[ PRESETIN[ I ] .UshortValue ] .MAINCATEGORY ) ), CHANNELS[ PRESETIN[ I ] .UshortValue ] .TITLE__DOLLAR__ , CHANNELS[ PRESETIN[ I ] .UshortValue ] .ARTIST__DOLLAR__ , CHANNELS[ PRESETIN[ I ] .UshortValue ] .SONG__DOLLAR__ ) ; 
                                                        __context__.SourceCodeLine = 1196;
                                                        RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                                        } 
                                                    
                                                    else 
                                                        { 
                                                        __context__.SourceCodeLine = 1200;
                                                        MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|{5}|{6}|{7}|{8}|\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)CHANNELS[ PRESETIN[ I ] .UshortValue ] .STATUS, (short)COUNT, (short)CHANNELS[ PRESETIN[ I ] .UshortValue ] .NUMBER, GETCATEGORYNAMEFROMNUMBER (  __context__ , (ushort)( CHANNELS[ PRESETIN[ I ] .UshortValue ] .MAINCATEGORY ) ), CHANNELS[ PRESETIN[ I ] .UshortValue ] .TITLE__DOLLAR__ , CHANNELS[ PRESETIN[ I ] .UshortValue ] .ARTIST__DOLLAR__ , CHANNELS[ PRESETIN[ I ] .UshortValue ] .SONG__DOLLAR__ ) ; 
                                                        } 
                                                    
                                                    } 
                                                
                                                } 
                                            
                                            __context__.SourceCodeLine = 1204;
                                            // Here COUNT counts presets visited, empty ones
                                            // included, so max limits rows, not channels.
                                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( COUNT >= MAXENTRIES ) ) ) 
                                                {
                                                __context__.SourceCodeLine = 1205;
                                                break ;
                                                }
                                            
                                            __context__.SourceCodeLine = 1162;
                                            }
                                        
                                        } 
                                    
                                    __context__.SourceCodeLine = 1208;
                                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( COUNT < MAXENTRIES ) ) ) 
                                        { 
                                        __context__.SourceCodeLine = 1210;
                                        ushort __FN_FORSTART_VAL__10 = (ushort) ( (COUNT + 1) ) ;
                                        ushort __FN_FOREND_VAL__10 = (ushort) ( MAXENTRIES ) ;
                                        int __FN_FORSTEP_VAL__10 = (int)1; 
                                        for ( I  = __FN_FORSTART_VAL__10; (__FN_FORSTEP_VAL__10 > 0)  ? ( (I  >= __FN_FORSTART_VAL__10) && (I  <= __FN_FOREND_VAL__10) ) : ( (I  <= __FN_FORSTART_VAL__10) && (I  >= __FN_FOREND_VAL__10) ) ; I  += (ushort)__FN_FORSTEP_VAL__10) 
                                            { 
                                            __context__.SourceCodeLine = 1212;
                                            if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                                { 
                                                __context__.SourceCodeLine = 1214;
                                                MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)I, (short)VALIDEND) ; 
                                                __context__.SourceCodeLine = 1215;
                                                RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                                } 
                                            
                                            else 
                                                { 
                                                __context__.SourceCodeLine = 1219;
                                                MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}|{4:d}|||||\r", (ushort)REQUESTID, (short)REQUESTCODE, (ushort)ZERO, (short)I, (short)VALIDEND) ; 
                                                } 
                                            
                                            __context__.SourceCodeLine = 1210;
                                            }
                                        
                                        } 
                                    
                                    __context__.SourceCodeLine = 1224;
                                    if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                        { 
                                        __context__.SourceCodeLine = 1226;
                                        MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}\r", (ushort)REQUESTID, (short)54) ; 
                                        __context__.SourceCodeLine = 1227;
                                        RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                        } 
                                    
                                    else 
                                        { 
                                        __context__.SourceCodeLine = 1231;
                                        MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}\r", (ushort)REQUESTID, (short)54) ; 
                                        } 
                                    
                                    } 
                                
                                else 
                                    { 
                                    __context__.SourceCodeLine = 1234;
                                    // Code 31 returns only the stored category count; code 32
                                    // below returns MAXPRESETS (20).
                                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 31 ) ) ) 
                                        { 
                                        __context__.SourceCodeLine = 1236;
                                        if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                            { 
                                            __context__.SourceCodeLine = 1238;
                                            MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)TOTALCATEGORIESSTORED) ; 
                                            __context__.SourceCodeLine = 1239;
                                            RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                            } 
                                        
                                        else 
                                            { 
                                            __context__.SourceCodeLine = 1243;
                                            MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)TOTALCATEGORIESSTORED) ; 
                                            } 
                                        
                                        } 
                                    
                                    else 
                                        { 
                                        __context__.SourceCodeLine = 1246;
                                        // A fixed value, independent of how many presets hold a
                                        // channel.
                                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 32 ) ) ) 
                                            { 
                                            __context__.SourceCodeLine = 1248;
                                            if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                                { 
                                                __context__.SourceCodeLine = 1250;
                                                MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)MAXPRESETS) ; 
                                                __context__.SourceCodeLine = 1251;
                                                RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                                } 
                                            
                                            else 
                                                { 
                                                __context__.SourceCodeLine = 1255;
                                                MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)MAXPRESETS) ; 
                                                } 
                                            
                                            } 
                                        
                                        else 
                                            { 
                                            __context__.SourceCodeLine = 1258;
                                            // Codes 34 and 33 report the size of USERLIST or
                                            // FULLLIST and the 1-based position of CURRENTCHANNEL
                                            // in it. Example: user list 3, 8, 15 with channel 8
                                            // gives "<id>|34|3|2".
                                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 34 ) ) ) 
                                                { 
                                                __context__.SourceCodeLine = 1260;
                                                INDEX = (ushort) ( GETINDEXFROMCHANNELNUMBER( __context__ , (ushort)( CURRENTCHANNEL  .UshortValue ), (ushort)( USERLISTTOTALCHANNELS ), USERLIST ) ) ; 
                                                __context__.SourceCodeLine = 1261;
                                                if ( Functions.TestForTrue  ( Functions.BoolToInt ( INDEX == 0 ) ) ) 
                                                    {
                                                    __context__.SourceCodeLine = 1262;
                                                    // A channel that is not listed reports position 1,
                                                    // so the reported index always points at a real row
                                                    // when the list is non-empty.
                                                    INDEX = (ushort) ( 1 ) ; 
                                                    }
                                                
                                                __context__.SourceCodeLine = 1263;
                                                if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                                    { 
                                                    __context__.SourceCodeLine = 1265;
                                                    MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)USERLISTTOTALCHANNELS, (short)INDEX) ; 
                                                    __context__.SourceCodeLine = 1266;
                                                    RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                                    } 
                                                
                                                else 
                                                    { 
                                                    __context__.SourceCodeLine = 1270;
                                                    MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)USERLISTTOTALCHANNELS, (short)INDEX) ; 
                                                    } 
                                                
                                                } 
                                            
                                            else 
                                                { 
                                                __context__.SourceCodeLine = 1273;
                                                // Same report for FULLLIST, which includes blocked
                                                // channels.
                                                if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 33 ) ) ) 
                                                    { 
                                                    __context__.SourceCodeLine = 1275;
                                                    INDEX = (ushort) ( GETINDEXFROMCHANNELNUMBER( __context__ , (ushort)( CURRENTCHANNEL  .UshortValue ), (ushort)( FULLLISTTOTALCHANNELS ), FULLLIST ) ) ; 
                                                    __context__.SourceCodeLine = 1276;
                                                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( INDEX == 0 ) ) ) 
                                                        {
                                                        __context__.SourceCodeLine = 1277;
                                                        INDEX = (ushort) ( 1 ) ; 
                                                        }
                                                    
                                                    __context__.SourceCodeLine = 1278;
                                                    if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                                        { 
                                                        __context__.SourceCodeLine = 1280;
                                                        MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)FULLLISTTOTALCHANNELS, (short)INDEX) ; 
                                                        __context__.SourceCodeLine = 1281;
                                                        RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                                        } 
                                                    
                                                    else 
                                                        { 
                                                        __context__.SourceCodeLine = 1285;
                                                        MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3:d}\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)FULLLISTTOTALCHANNELS, (short)INDEX) ; 
                                                        } 
                                                    
                                                    } 
                                                
                                                else 
                                                    { 
                                                    __context__.SourceCodeLine = 1288;
                                                    // Code 35 reports how many channels are filed under
                                                    // the category in field 3, together with its name.
                                                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 35 ) ) ) 
                                                        { 
                                                        __context__.SourceCodeLine = 1290;
                                                        VALUE = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE2 + 1) ) ,  (int) ( ((PIPE3 - PIPE2) - 1) ) ) ) ) ; 
                                                        __context__.SourceCodeLine = 1291;
                                                        if ( Functions.TestForTrue  ( SUPPRESSOUTPUTSTRING ) ) 
                                                            { 
                                                            __context__.SourceCodeLine = 1293;
                                                            // Ids above MAXCATEGORIES report 0 channels, and
                                                            // their name lookup returns an empty string.
                                                            MakeString ( REQUEST3__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3}\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)(VALUE <= MAXCATEGORIES ? CATEGORYMAP.TOTAL[ VALUE ] : 0) , GETCATEGORYNAMEFROMNUMBER (  __context__ , (ushort)( VALUE ) )) ; 
                                                            __context__.SourceCodeLine = 1294;
                                                            RESPONSE__DOLLAR__  .UpdateValue ( RESPONSE__DOLLAR__ + REQUEST3__DOLLAR__  ) ; 
                                                            } 
                                                        
                                                        else 
                                                            { 
                                                            __context__.SourceCodeLine = 1298;
                                                            MakeString ( GUIDERESPONSE__DOLLAR__ , "{0:d}|{1:d}|{2:d}|{3}\r", (ushort)REQUESTID, (short)REQUESTCODE, (short)(VALUE <= MAXCATEGORIES ? CATEGORYMAP.TOTAL[ VALUE ] : 0) , GETCATEGORYNAMEFROMNUMBER (  __context__ , (ushort)( VALUE ) )) ; 
                                                            } 
                                                        
                                                        } 
                                                    
                                                    else 
                                                        { 
                                                        __context__.SourceCodeLine = 1301;
                                                        // Codes 41 and 36 write field 3, as a number, to the
                                                        // NEWCHANNEL output and produce no reply text.
                                                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 41 ) ) ) 
                                                            {
                                                            __context__.SourceCodeLine = 1303;
                                                            NEWCHANNEL  .Value = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE2 + 1) ) ,  (int) ( ((PIPE3 - PIPE2) - 1) ) ) ) ) ; 
                                                            }
                                                        
                                                        else 
                                                            { 
                                                            __context__.SourceCodeLine = 1305;
                                                            // Code 44 reads the preset number from field 3 and
                                                            // produces no reply text.
                                                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 44 ) ) ) 
                                                                { 
                                                                __context__.SourceCodeLine = 1307;
                                                                VALUE = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE2 + 1) ) ,  (int) ( ((PIPE3 - PIPE2) - 1) ) ) ) ) ; 
                                                                __context__.SourceCodeLine = 1308;
                                                                // The preset feedback is pulsed high then low, so
                                                                // downstream logic sees one rising edge per recall
                                                                // request of a preset 1 to 20.
                                                                if ( Functions.TestForTrue  ( Functions.BoolToInt ( VALUE > 0 && VALUE <= 20 ) ) ) 
                                                                    { 
                                                                PRESETFB [ VALUE]  .Value = (ushort) ( 1 ) ; 
                                                                __context__.SourceCodeLine = 1309;
                                                                PRESETFB [ VALUE]  .Value = (ushort) ( 0 ) ; 
                                                                    } 
                                                                } 
                                                            
                                                            else 
                                                                { 
                                                                __context__.SourceCodeLine = 1311;
                                                                // Codes 42 and 43 arm a save of type 1 or 2. They
                                                                // store the preset number and request id and raise
                                                                // PRESETMODEOUT to the type. The reply comes later
                                                                // from PRESETMODEFB_OnChange_0 once matching
                                                                // feedback arrives.
                                                                if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 42 ) ) ) 
                                                                    { 
                                                                    __context__.SourceCodeLine = 1313;
                                                                    PRESETSAVETYPE = (ushort) ( 1 ) ; 
                                                                    __context__.SourceCodeLine = 1314;
                                                                    VALUE = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE2 + 1) ) ,  (int) ( ((PIPE3 - PIPE2) - 1) ) ) ) ) ; 
                                                                    __context__.SourceCodeLine = 1315;
                                                                    // PRESETSAVETYPE is already set before this test. A
                                                                    // preset number outside 1..20 stores nothing else
                                                                    // and does not raise PRESETMODEOUT.
                                                                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( VALUE > 0 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( VALUE <= 20 ) ) ) ) ) 
                                                                        { 
                                                                        __context__.SourceCodeLine = 1317;
                                                                        PRESETTOSAVE = (ushort) ( VALUE ) ; 
                                                                        __context__.SourceCodeLine = 1318;
                                                                        REQUESTIDSAVINGPRESET = (ushort) ( REQUESTID ) ; 
                                                                        __context__.SourceCodeLine = 1319;
                                                                        PRESETMODEOUT  .Value = (ushort) ( 1 ) ; 
                                                                        } 
                                                                    
                                                                    } 
                                                                
                                                                else 
                                                                    { 
                                                                    __context__.SourceCodeLine = 1322;
                                                                    // Type 2 follows the same steps, and its reply
                                                                    // likewise waits for feedback value 2.
                                                                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 43 ) ) ) 
                                                                        { 
                                                                        __context__.SourceCodeLine = 1324;
                                                                        PRESETSAVETYPE = (ushort) ( 2 ) ; 
                                                                        __context__.SourceCodeLine = 1325;
                                                                        VALUE = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE2 + 1) ) ,  (int) ( ((PIPE3 - PIPE2) - 1) ) ) ) ) ; 
                                                                        __context__.SourceCodeLine = 1326;
                                                                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.TestForTrue  ( Functions.BoolToInt ( VALUE > 0 ) ) && Functions.TestForTrue  ( Functions.BoolToInt ( VALUE <= 20 ) ) ) ) ) 
                                                                            { 
                                                                            __context__.SourceCodeLine = 1328;
                                                                            PRESETTOSAVE = (ushort) ( VALUE ) ; 
                                                                            __context__.SourceCodeLine = 1329;
                                                                            REQUESTIDSAVINGPRESET = (ushort) ( REQUESTID ) ; 
                                                                            __context__.SourceCodeLine = 1330;
                                                                            PRESETMODEOUT  .Value = (ushort) ( 2 ) ; 
                                                                            } 
                                                                        
                                                                        } 
                                                                    
                                                                    else 
                                                                        { 
                                                                        __context__.SourceCodeLine = 1333;
                                                                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( REQUESTCODE == 36 ) ) ) 
                                                                            {
                                                                            __context__.SourceCodeLine = 1335;
                                                                            NEWCHANNEL  .Value = (ushort) ( Functions.Atoi( Functions.Mid ( REQUEST2__DOLLAR__ ,  (int) ( (PIPE2 + 1) ) ,  (int) ( ((PIPE3 - PIPE2) - 1) ) ) ) ) ; 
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
                            
                            }
                        
                        }
                    
                    }
                
                // Released after all reply text is built, just before returning it.
                __context__.SourceCodeLine = 1337;
                SEMAPHORE2 = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 1338;
                return ( RESPONSE__DOLLAR__ ) ; 
                } 
            
            __context__.SourceCodeLine = 1340;
            // Reached only when the gate failed. A set SEMAPHORE2 means another request is in
            // progress, and callers retry on "busy".
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( SEMAPHORE2 == 1 ) ) ) 
                {
                __context__.SourceCodeLine = 1342;
                return ( (CrestronString) "busy" ) ; 
                }
            
            // The remaining failure is the power check: POWERONFB low or POWERINGONFB high.
            __context__.SourceCodeLine = 1346;
            return ( (CrestronString) "Device is not On." ) ; 
            
            }
            
        /// <summary>
        /// Entry point that MYXMHW calls through GuideRequestSplus. It keeps the request text up to
        /// and including its first \r, then calls PROCESSREQUEST with output suppressed, so the
        /// whole page comes back as one string. A "busy" answer makes it call ProcessLogic and
        /// retry, which lets the request holding SEMAPHORE2 finish. Any other answer, including
        /// "Device is not On." or an empty string, is returned as is.
        /// </summary>
        public SimplSharpString PROCESSGUIDEREQUEST ( SimplSharpString REQUEST ) 
            { 
            CrestronString RESPONSE2__DOLLAR__;
            RESPONSE2__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 255, this );
            
            CrestronString RESPONSE__DOLLAR__;
            RESPONSE__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 65534, this );
            
            ushort RESPONDED = 0;
            
            
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 1355;
                // Remove takes everything through the first \r of the incoming text.
                RESPONSE2__DOLLAR__  = ( CrestronString ) Functions.Remove ( "\r" , ( CrestronString ) REQUEST .ToString() ) .ToString() ; 
                __context__.SourceCodeLine = 1356;
                RESPONDED = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 1358;
                // Retries until PROCESSREQUEST returns anything other than "busy".
                while ( Functions.TestForTrue  ( Functions.BoolToInt ( RESPONDED == 0 ) ) ) 
                    { 
                    __context__.SourceCodeLine = 1360;
                    RESPONSE__DOLLAR__  = ( CrestronString ) PROCESSREQUEST (  __context__ , RESPONSE2__DOLLAR__ , (ushort)( 1 )) .ToString() ; 
                    __context__.SourceCodeLine = 1362;
                    // Compared as text: only the exact reply "busy" triggers a retry.
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( RESPONSE__DOLLAR__ == "busy" ) ) ) 
                        { 
                        __context__.SourceCodeLine = 1364;
                        // ProcessLogic yields this thread, so other logic, including the request
                        // holding SEMAPHORE2, can advance before the retry.
                        Functions.ProcessLogic ( ) ; 
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 1368;
                        RESPONDED = (ushort) ( 1 ) ; 
                        } 
                    
                    __context__.SourceCodeLine = 1358;
                    }
                
                __context__.SourceCodeLine = 1371;
                // Returns the collected page, or the refusal text, to the hardware interface.
                return ( ( SimplSharpString ) RESPONSE__DOLLAR__ .ToString() ) ; 
            }
            finally { ObjectFinallyHandler(); }
            }
            
        /// <summary>
        /// Expected value of a guide message's first byte. It is 2 by default and after
        /// CONCATENATESTRINGS is released, and 1 while CONCATENATESTRINGS is held.
        /// </summary>
        ushort HEADER = 0;
        
        /// <summary>
        /// Position of the two-digit item code in a guide message: 2 by default and on release, 5
        /// while CONCATENATESTRINGS is held.
        /// </summary>
        ushort OFFSET = 0;
        
        /// <summary>
        /// Drains GUIDEREQUEST$ one \r-terminated request at a time and answers each on the
        /// outputs, with suppression off. It retries through ProcessLogic while PROCESSREQUEST
        /// reports "busy". Text without a closing \r stays in the buffer until more data raises
        /// this event again.
        /// </summary>
        object GUIDEREQUEST__DOLLAR___OnChange_1 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                CrestronString RESPONSE2__DOLLAR__;
                RESPONSE2__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 255, this );
                
                ushort RESPONDED = 0;
                
                CrestronString RESPONSE__DOLLAR__;
                RESPONSE__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 65534, this );
                
                
                __context__.SourceCodeLine = 1380;
                RESPONDED = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 1381;
                // Loops while the buffer still holds a complete request, so several requests
                // arriving together are all answered.
                while ( Functions.TestForTrue  ( Functions.BoolToInt( (Functions.Find( "\r" ,  GUIDEREQUEST__DOLLAR__ ) > 0) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 1383;
                    // RESPONDED is reset for each request, so each one gets its own retry loop.
                    RESPONSE2__DOLLAR__  .UpdateValue ( Functions.Remove ( "\r" , GUIDEREQUEST__DOLLAR__ )  ) ; 
                    RESPONDED = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 1385;
                    while ( Functions.TestForTrue  ( Functions.BoolToInt ( RESPONDED == 0 ) ) ) 
                        { 
                        __context__.SourceCodeLine = 1387;
                        // The returned text is only checked for "busy". With suppression off, the
                        // reply rows have already gone out on GUIDERESPONSE$.
                        RESPONSE__DOLLAR__  .UpdateValue ( PROCESSREQUEST (  __context__ , RESPONSE2__DOLLAR__ , (ushort)( 0 ))  ) ; 
                        __context__.SourceCodeLine = 1388;
                        // Only "busy" is retried; "Device is not On." ends the loop with nothing
                        // written to the outputs.
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( RESPONSE__DOLLAR__ == "busy" ) ) ) 
                            { 
                            __context__.SourceCodeLine = 1390;
                            Functions.ProcessLogic ( ) ; 
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 1394;
                            RESPONDED = (ushort) ( 1 ) ; 
                            } 
                        
                        __context__.SourceCodeLine = 1385;
                        }
                    
                    __context__.SourceCodeLine = 1381;
                    }
                
                
            }
            catch (System.Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
            }
            
        /// <summary>
        /// Holding CONCATENATESTRINGS switches PROCESS to messages whose first byte is 1 and whose
        /// item code starts at position 5.
        /// </summary>
        object CONCATENATESTRINGS_OnPush_2 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 1401;
                HEADER = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 1402;
                OFFSET = (ushort) ( 5 ) ; 
                
            
            }
            catch (System.Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
            }
            
        /// <summary>
        /// Releasing it restores the defaults set in FunctionMain: first byte 2, item code at
        /// position 2.
        /// </summary>
        object CONCATENATESTRINGS_OnRelease_3 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 1407;
                HEADER = (ushort) ( 2 ) ; 
                __context__.SourceCodeLine = 1408;
                OFFSET = (ushort) ( 2 ) ; 
                
            
            }
            catch (System.Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
            }
            
        /// <summary>
        /// Runs one endless loop for the life of the program. Gather waits until a 0x03 byte is in
        /// GUIDEINFO$, returns everything through it, and PROCESS handles that message. The loop
        /// never exits, so every later message is parsed by this same invocation in arrival order.
        /// </summary>
        object GUIDEINFO__DOLLAR___OnChange_4 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                CrestronString TEMP__DOLLAR__;
                TEMP__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 255, this );
                
                
                __context__.SourceCodeLine = 1415;
                while ( Functions.TestForTrue  ( 1 ) ) 
                    { 
                    __context__.SourceCodeLine = 1417;
                    // The message is copied into a 255-character buffer, which bounds the length
                    // PROCESS sees.
                    TEMP__DOLLAR__  .UpdateValue ( Functions.Gather ( "\u0003" , GUIDEINFO__DOLLAR__ )  ) ; 
                    __context__.SourceCodeLine = 1418;
                    PROCESS (  __context__ , TEMP__DOLLAR__ ) ; 
                    __context__.SourceCodeLine = 1415;
                    }
                
                
            }
            catch (System.Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
            }
            
        object SHOWCATLIST_OnPush_5 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 1426;
                
            
            }
            catch (System.Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
            }
            
        object SHOWCHANNELLIST_OnPush_6 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 1439;
                
            
            }
            catch (System.Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
            }
            
        object SHOWCATEGORYCHANNELS_OnChange_7 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 1453;
                
            
            }
            catch (System.Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
            }
            
        /// <summary>
        /// Builds FOCUSLIST$ as one binary string: bytes 2 and 160, then one byte per non-zero
        /// preset channel in preset order, then byte 3. Empty presets are skipped rather than sent
        /// as 0. Example: presets 1 and 3 set to 5 and 12, the rest 0, give 02 A0 05 0C 03. At most
        /// 20 channel bytes plus 3 framing bytes fit the 50-character buffer.
        /// </summary>
        object GENERATEFOCUSLIST_OnPush_8 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                CrestronString RESULT__DOLLAR__;
                RESULT__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 50, this );
                
                ushort I = 0;
                
                
                __context__.SourceCodeLine = 1471;
                // Starts with the two leading bytes, replacing any earlier contents of the buffer.
                MakeString ( RESULT__DOLLAR__ , "{0}{1}" , Functions.Chr( 2 ) , Functions.Chr( 160 ) ) ; 
                __context__.SourceCodeLine = 1472;
                ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
                ushort __FN_FOREND_VAL__1 = (ushort) ( MAXPRESETS ) ;
                int __FN_FORSTEP_VAL__1 = (int)1; 
                for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= __FN_FORSTART_VAL__1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= __FN_FORSTART_VAL__1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                    { 
                    __context__.SourceCodeLine = 1474;
                    // A preset value of 0 adds no byte, so the channel bytes hold only the presets
                    // that are set.
                    if ( Functions.TestForTrue  ( Functions.BoolToInt( !(PRESETIN[ I ] .UshortValue == 0) ) ) ) 
                        { 
                        __context__.SourceCodeLine = 1475;
                        // MakeString appends by reading RESULT$ back into itself, followed by the
                        // channel number as one byte.
                        MakeString ( RESULT__DOLLAR__ , "{0}{1}" , RESULT__DOLLAR__ , Functions.Chr( (int) ( PRESETIN[ I ] .UshortValue ) )) ; 
                        } 
                    
                    __context__.SourceCodeLine = 1472;
                    } 
                
                __context__.SourceCodeLine = 1477;
                // The closing byte is added when writing the output, so FOCUSLIST$ is sent once
                // with the complete string.
                MakeString ( FOCUSLIST__DOLLAR__ , "{0}{1}" , RESULT__DOLLAR__ , Functions.Chr( 3 ) ) ; 
                
                
            }
            catch (System.Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
            }
            
        /// <summary>
        /// Hooks the request delegate, then registers EQUIP_ID with MYXMHW and copies Register's
        /// result to ISREGISTEREDWITHDEVICEREGISTRY. A result of 0 or an EQUIP_ID of 0 only raises
        /// a user notice. The delegate stays hooked either way. FunctionMain calls this directly,
        /// or the 60-second wait callback calls it.
        /// </summary>
        private void REGISTERDEVICEREGISTRY (  SplusExecutionContext __context__ )
            { 
            ushort PLACEHOLDERISREGISTERED = 0;
            
            
            __context__.SourceCodeLine = 1485;
            // Runs first and unconditionally, so requests through MYXMHW are answered even when
            // registration fails.
            REGDELEGATES (  __context__  ) ; 
            
            __context__.SourceCodeLine = 1487;
            // EQUIP_ID 0 is treated as not configured and skips Register.
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( EQUIP_ID  .UshortValue > 0 ) ) ) 
                { 
                __context__.SourceCodeLine = 1489;
                // Register's result becomes both the output and the success test below.
                PLACEHOLDERISREGISTERED = (ushort) ( MYXMHW.Register( EQUIP_ID.IntValue ) ) ; 
                __context__.SourceCodeLine = 1490;
                ISREGISTEREDWITHDEVICEREGISTRY  .Value = (ushort) ( PLACEHOLDERISREGISTERED ) ; 
                __context__.SourceCodeLine = 1492;
                // Failure is only reported. Nothing retries registration.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( PLACEHOLDERISREGISTERED == 0 ) ) ) 
                    {
                    __context__.SourceCodeLine = 1494;
                    GenerateUserNotice ( "C2N-TXM Guide Engine 4.0 unable to register equipment ID {0:d} with Device Registry.  Contact Crestron." , (short)EQUIP_ID.UshortValue) ; 
                    }
                
                } 
            
            else 
                {
                __context__.SourceCodeLine = 1499;
                GenerateUserNotice ( "C2N-TXM Guide Engine 4.0 received invalid Equipment ID of {0:d}.  Unable to register with Device Registry." , (short)EQUIP_ID.UshortValue) ; 
                }
            
            }
            
        /// <summary>
        /// Resets the parse settings, the request and preset-save state and every guide table. It
        /// then registers with the device registry once program start-up has finished. If
        /// WaitForInitializationComplete reports failure, registration is deferred 60 seconds
        /// through the WAITLABEL_2 callback, and FunctionMain returns at once.
        /// </summary>
        public override object FunctionMain (  object __obj__ ) 
            {
            ushort K = 0;
            
            ushort I = 0;
            
            try
            {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                
                __context__.SourceCodeLine = 1507;
                // Default framing: first byte 2, item code at position 2, matching a released
                // CONCATENATESTRINGS.
                HEADER = (ushort) ( 2 ) ; 
                __context__.SourceCodeLine = 1508;
                OFFSET = (ushort) ( 2 ) ; 
                __context__.SourceCodeLine = 1509;
                // Both flags start clear, so the first request passes the SEMAPHORE2 gate.
                SEMAPHORE = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 1510;
                SEMAPHORE2 = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 1511;
                TOTALCATEGORIESSTORED = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 1512;
                PRESETTOSAVE = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 1513;
                REQUESTIDSAVINGPRESET = (ushort) ( 0 ) ; 
                
                __context__.SourceCodeLine = 1515;
                // Category slots 1 through 31 are blanked, the whole sorted range.
                ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
                ushort __FN_FOREND_VAL__1 = (ushort) ( MAXCATEGORIES ) ;
                int __FN_FORSTEP_VAL__1 = (int)1; 
                for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= __FN_FORSTART_VAL__1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= __FN_FORSTART_VAL__1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                    { 
                    __context__.SourceCodeLine = 1517;
                    CATEGORIES [ I] . CATNUMBER = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 1518;
                    CATEGORIES [ I] . CATNAME__DOLLAR__  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 1515;
                    } 
                
                __context__.SourceCodeLine = 1520;
                // Channel slots 1 through 255 lose their texts, category and status.
                ushort __FN_FORSTART_VAL__2 = (ushort) ( 1 ) ;
                ushort __FN_FOREND_VAL__2 = (ushort) ( MAXCHANNELS ) ;
                int __FN_FORSTEP_VAL__2 = (int)1; 
                for ( I  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (I  >= __FN_FORSTART_VAL__2) && (I  <= __FN_FOREND_VAL__2) ) : ( (I  <= __FN_FORSTART_VAL__2) && (I  >= __FN_FOREND_VAL__2) ) ; I  += (ushort)__FN_FORSTEP_VAL__2) 
                    { 
                    __context__.SourceCodeLine = 1522;
                    CHANNELS [ I] . TITLE__DOLLAR__  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 1523;
                    CHANNELS [ I] . ARTIST__DOLLAR__  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 1524;
                    CHANNELS [ I] . SONG__DOLLAR__  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 1525;
                    CHANNELS [ I] . MAINCATEGORY = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 1526;
                    CHANNELS [ I] . STATUS = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 1520;
                    } 
                
                __context__.SourceCodeLine = 1528;
                // Every category list is emptied, its TOTAL zeroed and all 255 positions blanked.
                ushort __FN_FORSTART_VAL__3 = (ushort) ( 1 ) ;
                ushort __FN_FOREND_VAL__3 = (ushort) ( MAXCATEGORIES ) ;
                int __FN_FORSTEP_VAL__3 = (int)1; 
                for ( I  = __FN_FORSTART_VAL__3; (__FN_FORSTEP_VAL__3 > 0)  ? ( (I  >= __FN_FORSTART_VAL__3) && (I  <= __FN_FOREND_VAL__3) ) : ( (I  <= __FN_FORSTART_VAL__3) && (I  >= __FN_FOREND_VAL__3) ) ; I  += (ushort)__FN_FORSTEP_VAL__3) 
                    { 
                    __context__.SourceCodeLine = 1530;
                    CATEGORYMAP.TOTAL[ I]  = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 1531;
                    ushort __FN_FORSTART_VAL__4 = (ushort) ( 1 ) ;
                    ushort __FN_FOREND_VAL__4 = (ushort) ( MAXCHANNELS ) ;
                    int __FN_FORSTEP_VAL__4 = (int)1; 
                    for ( K  = __FN_FORSTART_VAL__4; (__FN_FORSTEP_VAL__4 > 0)  ? ( (K  >= __FN_FORSTART_VAL__4) && (K  <= __FN_FOREND_VAL__4) ) : ( (K  <= __FN_FORSTART_VAL__4) && (K  >= __FN_FOREND_VAL__4) ) ; K  += (ushort)__FN_FORSTEP_VAL__4) 
                        { 
                        __context__.SourceCodeLine = 1533;
                        CATEGORYMAP.MAP[ I , K]  = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 1531;
                        } 
                    
                    __context__.SourceCodeLine = 1528;
                    } 
                
                __context__.SourceCodeLine = 1537;
                // A negative result counts as failure. Registration then waits for the timer
                // instead of running now.
                if ( Functions.TestForTrue  ( Functions.BoolToInt( WaitForInitializationComplete() < 0) ) ) 
                    { 
                    __context__.SourceCodeLine = 1539;
                    GenerateUserNotice ( "WaitforInitializationComplete failed for C2N-TXM Guide Engine 4.0.  Completing initialization after 60 second wait." ) ; 
                    __context__.SourceCodeLine = 1540;
                    // One-shot wait of 60000 ms. Its callback performs the deferred registration.
                    CreateWait ( "__SPLS_TMPVAR__WAITLABEL_2__" , 60000 , __SPLS_TMPVAR__WAITLABEL_2___Callback ) ;
                    __context__.SourceCodeLine = 1544;
                    return  __obj__ ; 
                    } 
                
                __context__.SourceCodeLine = 1547;
                // Normal start: registration runs at once.
                REGISTERDEVICEREGISTRY (  __context__  ) ; 
                
                
            }
            catch (System.Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            return __obj__;
            }
            
        /// <summary>
        /// Fires once, 60 seconds after a failed start-up wait. It removes the finished wait from
        /// the pending list and performs the deferred registration.
        /// </summary>
        public void __SPLS_TMPVAR__WAITLABEL_2___CallbackFn( object stateInfo )
            {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                // Taken off the list before the work, so the label can be created again later.
                __LocalWait__.RemoveFromList();
                __context__.SourceCodeLine = 1542;
                REGISTERDEVICEREGISTRY (  __context__  ) ; 
                
            
            }
            catch (System.Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            }
            
        /// <summary>
        /// Allocates all storage and signals and attaches the handlers. CHANNELS has 256 slots, so
        /// a channel number from 0 to 255 indexes it directly. CATEGORIES has 32 slots, so 1-based
        /// category slots reach 31. FULLLIST and USERLIST have 256 slots used from position 1. The
        /// 20-element signal arrays are filled at i + 1, so presets are 1-based, matching
        /// PRESETFB[n] and PRESETIN[n] in the handlers.
        /// </summary>
        public override void LogosSplusInitialize()
            {
            SocketInfo __socketinfo__ = new SocketInfo( 1, this );
            InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
            _SplusNVRAM = new SplusNVRAM( this );
            // Ordered channel lists; position 0 is never used.
            FULLLIST  = new ushort[ 256 ];
            USERLIST  = new ushort[ 256 ];
            CATEGORYMAP  = new CATEGORYSTRUCTURE( this, true );
            CATEGORYMAP .PopulateCustomAttributeList( false );
            
            // One slot per possible channel number, each with its own title, artist and song
            // strings.
            CHANNELS  = new CHANNELDATA[ 256 ];
            for( uint i = 0; i < 256; i++ )
            {
                CHANNELS [i]  = new CHANNELDATA( this, true );
                CHANNELS [i] .PopulateCustomAttributeList( false );
            }
            
            
            // Slot 0 exists but is outside the sorted 1..31 range that UPDATECATEGORYLIST
            // maintains.
            CATEGORIES  = new CATEGORYDATA[ 32 ];
            for( uint i = 0; i < 32; i++ )
            {
                CATEGORIES [i]  = new CATEGORYDATA( this, true );
                CATEGORIES [i] .PopulateCustomAttributeList( false );
            }
            
            
            POWERONFB = new Crestron.Logos.SplusObjects.DigitalInput( POWERONFB__DigitalInput__, this );
            m_DigitalInputList.Add( POWERONFB__DigitalInput__, POWERONFB );
            
            POWERINGONFB = new Crestron.Logos.SplusObjects.DigitalInput( POWERINGONFB__DigitalInput__, this );
            m_DigitalInputList.Add( POWERINGONFB__DigitalInput__, POWERINGONFB );
            
            SHOWCATLIST = new Crestron.Logos.SplusObjects.DigitalInput( SHOWCATLIST__DigitalInput__, this );
            m_DigitalInputList.Add( SHOWCATLIST__DigitalInput__, SHOWCATLIST );
            
            SHOWCHANNELLIST = new Crestron.Logos.SplusObjects.DigitalInput( SHOWCHANNELLIST__DigitalInput__, this );
            m_DigitalInputList.Add( SHOWCHANNELLIST__DigitalInput__, SHOWCHANNELLIST );
            
            GENERATEFOCUSLIST = new Crestron.Logos.SplusObjects.DigitalInput( GENERATEFOCUSLIST__DigitalInput__, this );
            m_DigitalInputList.Add( GENERATEFOCUSLIST__DigitalInput__, GENERATEFOCUSLIST );
            
            CONCATENATESTRINGS = new Crestron.Logos.SplusObjects.DigitalInput( CONCATENATESTRINGS__DigitalInput__, this );
            m_DigitalInputList.Add( CONCATENATESTRINGS__DigitalInput__, CONCATENATESTRINGS );
            
            ISREGISTEREDWITHDEVICEREGISTRY = new Crestron.Logos.SplusObjects.DigitalOutput( ISREGISTEREDWITHDEVICEREGISTRY__DigitalOutput__, this );
            m_DigitalOutputList.Add( ISREGISTEREDWITHDEVICEREGISTRY__DigitalOutput__, ISREGISTEREDWITHDEVICEREGISTRY );
            
            // PRESETFB[1..20] map to digital outputs 1 through 20.
            PRESETFB = new InOutArray<DigitalOutput>( 20, this );
            for( uint i = 0; i < 20; i++ )
            {
                PRESETFB[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( PRESETFB__DigitalOutput__ + i, this );
                m_DigitalOutputList.Add( PRESETFB__DigitalOutput__ + i, PRESETFB[i+1] );
            }
            
            SHOWCATEGORYCHANNELS = new Crestron.Logos.SplusObjects.AnalogInput( SHOWCATEGORYCHANNELS__AnalogSerialInput__, this );
            m_AnalogInputList.Add( SHOWCATEGORYCHANNELS__AnalogSerialInput__, SHOWCATEGORYCHANNELS );
            
            CURRENTCHANNEL = new Crestron.Logos.SplusObjects.AnalogInput( CURRENTCHANNEL__AnalogSerialInput__, this );
            m_AnalogInputList.Add( CURRENTCHANNEL__AnalogSerialInput__, CURRENTCHANNEL );
            
            PRESETMODEFB = new Crestron.Logos.SplusObjects.AnalogInput( PRESETMODEFB__AnalogSerialInput__, this );
            m_AnalogInputList.Add( PRESETMODEFB__AnalogSerialInput__, PRESETMODEFB );
            
            EQUIP_ID = new Crestron.Logos.SplusObjects.AnalogInput( EQUIP_ID__AnalogSerialInput__, this );
            m_AnalogInputList.Add( EQUIP_ID__AnalogSerialInput__, EQUIP_ID );
            
            // PRESETIN[1..20] map to inputs 6 through 25. Each holds a preset's channel number.
            PRESETIN = new InOutArray<AnalogInput>( 20, this );
            for( uint i = 0; i < 20; i++ )
            {
                PRESETIN[i+1] = new Crestron.Logos.SplusObjects.AnalogInput( PRESETIN__AnalogSerialInput__ + i, PRESETIN__AnalogSerialInput__, this );
                m_AnalogInputList.Add( PRESETIN__AnalogSerialInput__ + i, PRESETIN[i+1] );
            }
            
            NEWCHANNEL = new Crestron.Logos.SplusObjects.AnalogOutput( NEWCHANNEL__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( NEWCHANNEL__AnalogSerialOutput__, NEWCHANNEL );
            
            PRESETMODEOUT = new Crestron.Logos.SplusObjects.AnalogOutput( PRESETMODEOUT__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( PRESETMODEOUT__AnalogSerialOutput__, PRESETMODEOUT );
            
            SATSIGNALSTRENGTHOUT = new Crestron.Logos.SplusObjects.AnalogOutput( SATSIGNALSTRENGTHOUT__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( SATSIGNALSTRENGTHOUT__AnalogSerialOutput__, SATSIGNALSTRENGTHOUT );
            
            REPSIGNALSTRENGTHOUT = new Crestron.Logos.SplusObjects.AnalogOutput( REPSIGNALSTRENGTHOUT__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( REPSIGNALSTRENGTHOUT__AnalogSerialOutput__, REPSIGNALSTRENGTHOUT );
            
            GUIDERESPONSE__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( GUIDERESPONSE__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( GUIDERESPONSE__DOLLAR____AnalogSerialOutput__, GUIDERESPONSE__DOLLAR__ );
            
            GUIDERESPONSE2__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( GUIDERESPONSE2__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( GUIDERESPONSE2__DOLLAR____AnalogSerialOutput__, GUIDERESPONSE2__DOLLAR__ );
            
            GUIDERESPONSE3__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( GUIDERESPONSE3__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( GUIDERESPONSE3__DOLLAR____AnalogSerialOutput__, GUIDERESPONSE3__DOLLAR__ );
            
            ACTIVATIONNUMBER__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( ACTIVATIONNUMBER__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( ACTIVATIONNUMBER__DOLLAR____AnalogSerialOutput__, ACTIVATIONNUMBER__DOLLAR__ );
            
            FOCUSLIST__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( FOCUSLIST__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( FOCUSLIST__DOLLAR____AnalogSerialOutput__, FOCUSLIST__DOLLAR__ );
            
            TUNEDCHANNELNAMEOUT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TUNEDCHANNELNAMEOUT__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( TUNEDCHANNELNAMEOUT__DOLLAR____AnalogSerialOutput__, TUNEDCHANNELNAMEOUT__DOLLAR__ );
            
            TUNEDCHANNELCATEGORYOUT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TUNEDCHANNELCATEGORYOUT__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( TUNEDCHANNELCATEGORYOUT__DOLLAR____AnalogSerialOutput__, TUNEDCHANNELCATEGORYOUT__DOLLAR__ );
            
            TUNEDCHANNELSONGOUT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TUNEDCHANNELSONGOUT__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( TUNEDCHANNELSONGOUT__DOLLAR____AnalogSerialOutput__, TUNEDCHANNELSONGOUT__DOLLAR__ );
            
            TUNEDCHANNELARTISTOUT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TUNEDCHANNELARTISTOUT__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( TUNEDCHANNELARTISTOUT__DOLLAR____AnalogSerialOutput__, TUNEDCHANNELARTISTOUT__DOLLAR__ );
            
            TUNEDCHANNELNUMBEROUT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TUNEDCHANNELNUMBEROUT__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( TUNEDCHANNELNUMBEROUT__DOLLAR____AnalogSerialOutput__, TUNEDCHANNELNUMBEROUT__DOLLAR__ );
            
            DIAGNOSTICSTRINGOUT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( DIAGNOSTICSTRINGOUT__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( DIAGNOSTICSTRINGOUT__DOLLAR____AnalogSerialOutput__, DIAGNOSTICSTRINGOUT__DOLLAR__ );
            
            // PRESETNAMEOUT$[1..20] receive names from PROCESS item codes 16 through 35.
            PRESETNAMEOUT__DOLLAR__ = new InOutArray<StringOutput>( 20, this );
            for( uint i = 0; i < 20; i++ )
            {
                PRESETNAMEOUT__DOLLAR__[i+1] = new Crestron.Logos.SplusObjects.StringOutput( PRESETNAMEOUT__DOLLAR____AnalogSerialOutput__ + i, this );
                m_StringOutputList.Add( PRESETNAMEOUT__DOLLAR____AnalogSerialOutput__ + i, PRESETNAMEOUT__DOLLAR__[i+1] );
            }
            
            // GUIDEINFO$ buffers up to 5000 characters of guide data for Gather. GUIDEREQUEST$
            // holds 255, the same size as the request copy in PROCESSREQUEST.
            GUIDEINFO__DOLLAR__ = new Crestron.Logos.SplusObjects.BufferInput( GUIDEINFO__DOLLAR____AnalogSerialInput__, 5000, this );
            m_StringInputList.Add( GUIDEINFO__DOLLAR____AnalogSerialInput__, GUIDEINFO__DOLLAR__ );
            
            GUIDEREQUEST__DOLLAR__ = new Crestron.Logos.SplusObjects.BufferInput( GUIDEREQUEST__DOLLAR____AnalogSerialInput__, 255, this );
            m_StringInputList.Add( GUIDEREQUEST__DOLLAR____AnalogSerialInput__, GUIDEREQUEST__DOLLAR__ );
            
            // The WaitFunction that FunctionMain hands to CreateWait for deferred registration.
            __SPLS_TMPVAR__WAITLABEL_2___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_2___CallbackFn );
            
            
            // PRESETMODEFB drives save completion. GUIDEREQUEST$ and GUIDEINFO$ carry requests and
            // guide data. CONCATENATESTRINGS push and release switch the message framing.
            PRESETMODEFB.OnAnalogChange.Add( new InputChangeHandlerWrapper( PRESETMODEFB_OnChange_0, false ) );
            GUIDEREQUEST__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( GUIDEREQUEST__DOLLAR___OnChange_1, false ) );
            CONCATENATESTRINGS.OnDigitalPush.Add( new InputChangeHandlerWrapper( CONCATENATESTRINGS_OnPush_2, false ) );
            CONCATENATESTRINGS.OnDigitalRelease.Add( new InputChangeHandlerWrapper( CONCATENATESTRINGS_OnRelease_3, false ) );
            GUIDEINFO__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( GUIDEINFO__DOLLAR___OnChange_4, true ) );
            SHOWCATLIST.OnDigitalPush.Add( new InputChangeHandlerWrapper( SHOWCATLIST_OnPush_5, false ) );
            SHOWCHANNELLIST.OnDigitalPush.Add( new InputChangeHandlerWrapper( SHOWCHANNELLIST_OnPush_6, false ) );
            SHOWCATEGORYCHANNELS.OnAnalogChange.Add( new InputChangeHandlerWrapper( SHOWCATEGORYCHANNELS_OnChange_7, false ) );
            GENERATEFOCUSLIST.OnDigitalPush.Add( new InputChangeHandlerWrapper( GENERATEFOCUSLIST_OnPush_8, false ) );
            // Done after all signals exist; the NVRAM structure has no fields to populate.
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            NVRAM = _SplusNVRAM;
            
            }
            
        /// <summary>
        /// Creates the hardware interface that REGDELEGATES, REGISTERDEVICEREGISTRY,
        /// SENDGLOBALUPDATE and the preset-save handler call through.
        /// </summary>
        public override void LogosSimplSharpInitialize()
            {
            MYXMHW = new SiriusXMHWInterface();
            
            
            }
            
        public CrestronModuleClass_C2N_TXM_GUIDE_ENGINE_V4_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        
        
        SiriusXMHWInterface MYXMHW;
        
        /// <summary>
        /// Signal indexes within each kind. Analog and serial inputs share one numbering, as do
        /// analog and serial outputs.
        /// </summary>
        const uint POWERONFB__DigitalInput__ = 0;
        const uint POWERINGONFB__DigitalInput__ = 1;
        const uint SHOWCATLIST__DigitalInput__ = 2;
        const uint SHOWCHANNELLIST__DigitalInput__ = 3;
        const uint GENERATEFOCUSLIST__DigitalInput__ = 4;
        const uint CONCATENATESTRINGS__DigitalInput__ = 5;
        /// <summary>
        /// SHOWCATEGORYCHANNELS, CURRENTCHANNEL, PRESETMODEFB and EQUIP_ID are analog inputs
        /// interleaved in this shared numbering with the two serial buffers.
        /// </summary>
        const uint SHOWCATEGORYCHANNELS__AnalogSerialInput__ = 0;
        const uint GUIDEINFO__DOLLAR____AnalogSerialInput__ = 1;
        const uint GUIDEREQUEST__DOLLAR____AnalogSerialInput__ = 2;
        const uint CURRENTCHANNEL__AnalogSerialInput__ = 3;
        const uint PRESETMODEFB__AnalogSerialInput__ = 4;
        const uint EQUIP_ID__AnalogSerialInput__ = 5;
        /// <summary>
        /// PRESETIN starts here and takes indexes 6 through 25, one per preset.
        /// </summary>
        const uint PRESETIN__AnalogSerialInput__ = 6;
        /// <summary>
        /// The only single digital output; the preset pulses follow it.
        /// </summary>
        const uint ISREGISTEREDWITHDEVICEREGISTRY__DigitalOutput__ = 0;
        /// <summary>
        /// PRESETFB occupies digital outputs 1 through 20.
        /// </summary>
        const uint PRESETFB__DigitalOutput__ = 1;
        /// <summary>
        /// Analog outputs take 0 through 3, and the serial outputs continue the same numbering from
        /// 4.
        /// </summary>
        const uint NEWCHANNEL__AnalogSerialOutput__ = 0;
        const uint PRESETMODEOUT__AnalogSerialOutput__ = 1;
        const uint SATSIGNALSTRENGTHOUT__AnalogSerialOutput__ = 2;
        const uint REPSIGNALSTRENGTHOUT__AnalogSerialOutput__ = 3;
        /// <summary>
        /// Channel pages use GUIDERESPONSE$, SENDGLOBALUPDATE uses GUIDERESPONSE2$, and preset-save
        /// replies use GUIDERESPONSE3$.
        /// </summary>
        const uint GUIDERESPONSE__DOLLAR____AnalogSerialOutput__ = 4;
        const uint GUIDERESPONSE2__DOLLAR____AnalogSerialOutput__ = 5;
        const uint GUIDERESPONSE3__DOLLAR____AnalogSerialOutput__ = 6;
        const uint ACTIVATIONNUMBER__DOLLAR____AnalogSerialOutput__ = 7;
        const uint FOCUSLIST__DOLLAR____AnalogSerialOutput__ = 8;
        const uint TUNEDCHANNELNAMEOUT__DOLLAR____AnalogSerialOutput__ = 9;
        const uint TUNEDCHANNELCATEGORYOUT__DOLLAR____AnalogSerialOutput__ = 10;
        const uint TUNEDCHANNELSONGOUT__DOLLAR____AnalogSerialOutput__ = 11;
        const uint TUNEDCHANNELARTISTOUT__DOLLAR____AnalogSerialOutput__ = 12;
        const uint TUNEDCHANNELNUMBEROUT__DOLLAR____AnalogSerialOutput__ = 13;
        const uint DIAGNOSTICSTRINGOUT__DOLLAR____AnalogSerialOutput__ = 14;
        /// <summary>
        /// PRESETNAMEOUT$ occupies indexes 15 through 34.
        /// </summary>
        const uint PRESETNAMEOUT__DOLLAR____AnalogSerialOutput__ = 15;
        
        Crestron.Logos.SplusObjects.DigitalInput POWERONFB;
        Crestron.Logos.SplusObjects.DigitalInput POWERINGONFB;
        Crestron.Logos.SplusObjects.DigitalInput SHOWCATLIST;
        Crestron.Logos.SplusObjects.DigitalInput SHOWCHANNELLIST;
        Crestron.Logos.SplusObjects.DigitalInput GENERATEFOCUSLIST;
        Crestron.Logos.SplusObjects.DigitalInput CONCATENATESTRINGS;
        Crestron.Logos.SplusObjects.AnalogInput SHOWCATEGORYCHANNELS;
        Crestron.Logos.SplusObjects.BufferInput GUIDEINFO__DOLLAR__;
        Crestron.Logos.SplusObjects.BufferInput GUIDEREQUEST__DOLLAR__;
        Crestron.Logos.SplusObjects.AnalogInput CURRENTCHANNEL;
        Crestron.Logos.SplusObjects.AnalogInput PRESETMODEFB;
        Crestron.Logos.SplusObjects.AnalogInput EQUIP_ID;
        Crestron.Logos.SplusObjects.DigitalOutput ISREGISTEREDWITHDEVICEREGISTRY;
        Crestron.Logos.SplusObjects.AnalogOutput NEWCHANNEL;
        Crestron.Logos.SplusObjects.AnalogOutput PRESETMODEOUT;
        Crestron.Logos.SplusObjects.AnalogOutput SATSIGNALSTRENGTHOUT;
        Crestron.Logos.SplusObjects.AnalogOutput REPSIGNALSTRENGTHOUT;
        Crestron.Logos.SplusObjects.StringOutput GUIDERESPONSE__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput GUIDERESPONSE2__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput GUIDERESPONSE3__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput ACTIVATIONNUMBER__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput FOCUSLIST__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput TUNEDCHANNELNAMEOUT__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput TUNEDCHANNELCATEGORYOUT__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput TUNEDCHANNELSONGOUT__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput TUNEDCHANNELARTISTOUT__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput TUNEDCHANNELNUMBEROUT__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput DIAGNOSTICSTRINGOUT__DOLLAR__;
        InOutArray<DigitalOutput> PRESETFB;
        InOutArray<AnalogInput> PRESETIN;
        InOutArray<StringOutput> PRESETNAMEOUT__DOLLAR__;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_2___Callback;
        
        
        /// <summary>
        /// Written as the status column of padding and empty-preset rows, and as the channel column
        /// of empty-preset rows.
        /// </summary>
        const short ZERO = 0;
        /// <summary>
        /// Placed in the channel or category column of padding rows, which marks rows past the end
        /// of the data.
        /// </summary>
        const short VALIDEND = 256;
        /// <summary>
        /// Status given to a cleared channel. Its low bits are non-zero, so &amp; 3 marks it as not
        /// present.
        /// </summary>
        const short STATUS_UNUSED = 1;
        /// <summary>
        /// Block flag as stored. PROCESS shifts incoming flags left by 3, so this is flag bit 0 of
        /// the message.
        /// </summary>
        const short STATUS_USERBLOCKED = 8;
        /// <summary>
        /// Presets are numbered 1 to 20. This also sets the code 22 range and the code 32 reply.
        /// </summary>
        const short MAXPRESETS = 20;
        /// <summary>
        /// Upper bound for category numbers and for the count of stored categories.
        /// </summary>
        const short MAXCATEGORIES = 31;
        /// <summary>
        /// Highest channel slot cleared at start-up and the range of every category list.
        /// </summary>
        const short MAXCHANNELS = 255;
        /// <summary>
        /// Indexed by channel number itself, not by position, so lookups by number need no search.
        /// </summary>
        CHANNELDATA [] CHANNELS;
        
        
        /// <summary>
        /// Sorted ascending by CATNUMBER in slots 1 through TOTALCATEGORIESSTORED.
        /// </summary>
        CATEGORYDATA [] CATEGORIES;
        
        
        /// <summary>
        /// Per category: TOTAL[c] and the ascending channel numbers MAP[c, 1..TOTAL[c]] of present,
        /// unblocked channels filed under c.
        /// </summary>
        CATEGORYSTRUCTURE CATEGORYMAP;
        
        
        ushort SEMAPHORE = 0;
        /// <summary>
        /// Request busy flag, 1 while PROCESSREQUEST is working. Callers seeing "busy" yield and
        /// retry.
        /// </summary>
        ushort SEMAPHORE2 = 0;
        ushort LASTCATEGORY = 0;
        ushort LASTCHANNEL = 0;
        /// <summary>
        /// Count of valid CATEGORIES slots. Readers scan only up to this value.
        /// </summary>
        ushort TOTALCATEGORIESSTORED = 0;
        ushort TOTALCHANNELSSTORED = 0;
        /// <summary>
        /// Preset number 1..20 waiting for save feedback, or 0 when none is pending.
        /// </summary>
        ushort PRESETTOSAVE = 0;
        /// <summary>
        /// Id of the request that armed the pending save, echoed in the GUIDERESPONSE3$ reply.
        /// </summary>
        ushort REQUESTIDSAVINGPRESET = 0;
        /// <summary>
        /// 1 or 2 for the armed save; the PRESETMODEFB value must match it to complete the save.
        /// </summary>
        ushort PRESETSAVETYPE = 0;
        /// <summary>
        /// Number of valid positions in FULLLIST; ADDCHANNELTOLIST and REMOVECHANNELFROMLIST change
        /// it through a ref.
        /// </summary>
        ushort FULLLISTTOTALCHANNELS = 0;
        ushort USERLISTTOTALCHANNELS = 0;
        /// <summary>
        /// Ascending numbers of every present channel, blocked or not.
        /// </summary>
        ushort[] FULLLIST;
        
        /// <summary>
        /// Ascending numbers of present channels without the block flag.
        /// </summary>
        ushort[] USERLIST;
        
    }

}
