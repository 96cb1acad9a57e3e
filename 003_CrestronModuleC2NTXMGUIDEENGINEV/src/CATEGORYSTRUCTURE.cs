/*
 * Holds two fixed-size arrays of unsigned 16-bit values that are allocated when the structure is
 * built.
 */
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace CrestronModule_C2N_TXM_GUIDE_ENGINE_V4_0
{
    #region STRUCTURES
    [SplusStructAttribute(-1, true, false)]
    public class CATEGORYSTRUCTURE : SplusStructureBase
    {
        [SplusStructAttribute(0, false, false)]
        public ushort[] TOTAL;

        [SplusStructAttribute(1, false, false)]
        public ushort[,] MAP;

        public CATEGORYSTRUCTURE(SplusObject __caller__, bool bIsStructureVolatile)
            : base(__caller__, bIsStructureVolatile)
        {
            // TOTAL has 32 entries, matching the 32 rows of MAP, so one count can sit beside each
            // row.
            TOTAL = new ushort[32];
            // Each of the 32 rows has 256 slots, giving 8192 values in all.
            MAP = new ushort[32, 256];
        }
    }

    #endregion
}
