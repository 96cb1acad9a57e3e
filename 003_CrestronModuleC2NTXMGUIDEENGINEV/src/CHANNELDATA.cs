/*
 * Holds one channel record for an S+ program: a channel number, main category and status as
 * unsigned 16-bit values, plus title, artist and song text. The three strings are allocated in the
 * constructor and tied to the structure's Owner.
 */
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace CrestronModule_C2N_TXM_GUIDE_ENGINE_V4_0
{    
    #region STRUCTURES

    [SplusStructAttribute(-1, true, false)]
    public class CHANNELDATA : SplusStructureBase
    {

        [SplusStructAttribute(0, false, false)]
        public ushort NUMBER = 0;

        /// <summary>
        /// Stored as a plain number, with no link to a category record kept here.
        /// </summary>
        [SplusStructAttribute(1, false, false)]
        public ushort MAINCATEGORY = 0;

        [SplusStructAttribute(2, false, false)]
        public CrestronString TITLE__DOLLAR__;    
    
        [SplusStructAttribute(3, false, false)]
        public CrestronString ARTIST__DOLLAR__;    
    
        [SplusStructAttribute(4, false, false)]
        public CrestronString SONG__DOLLAR__;
    
        [SplusStructAttribute(5, false, false)]
        public ushort STATUS = 0;
        
        /// <summary>
        /// Each text field gets its own ASCII string with a 32-character capacity, so a long title,
        /// artist or song name cannot be held in full.
        /// </summary>
        public CHANNELDATA( SplusObject __caller__, bool bIsStructureVolatile ) : base ( __caller__, bIsStructureVolatile ) 
        {  
            TITLE__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 32, Owner );   
            ARTIST__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 32, Owner );   
            SONG__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 32, Owner ); 
        }
        
    }

    #endregion


}
