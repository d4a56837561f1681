/*
 * Integer op codes for add, remove and update, and trace flags as distinct bits that can be
 * combined.
 */
using SSJJ.WizzardEngineLibraryCommon;

namespace SSJJ.WizzardEngineLibraryCommon
{
    class EngineConstant
    {
        public const int EOP_ADD = 0;
        public const int EOP_REMOVE = 1;
        public const int EOP_UPDATE = 2;

        /// <summary>
        /// trace flag
        /// </summary>
        public const int TRACE_OVERLAP_RECOVERY = 1;
        public const int TRACE_GROUND = 1 << 1;
    }
}
