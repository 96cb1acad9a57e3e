/*
 * Holds one category record for an S+ program: a numeric category number plus an ASCII name
 * string, with the name allocated at construction and tied to the structure's Owner.
 */
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace CrestronModule_C2N_TXM_GUIDE_ENGINE_V4_0
{
    #region STRUCTURES

    [SplusStructAttribute(-1, true, false)]
    public class CATEGORYDATA : SplusStructureBase
    {

        [SplusStructAttribute(0, false, false)]
        public ushort CATNUMBER = 0;

        [SplusStructAttribute(1, false, false)]
        public CrestronString CATNAME__DOLLAR__;    
    
        
        public CATEGORYDATA( SplusObject __caller__, bool bIsStructureVolatile ) : base ( __caller__, bIsStructureVolatile ) 
        {  
            // The name is created with a 32-character capacity, so longer names cannot be held in
            // full.
            CATNAME__DOLLAR__  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 32, Owner ); 
        }
        
    }

    #endregion
}
