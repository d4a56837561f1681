/*
 * Selects the collision engine. createGameEngine builds a BspEngine or WeEngine according to
 * EG_ID, stores it in engine and returns it; any other id leaves engine null. WeEngine sets
 * hasInit in Init and clears it in dispose.
 */
using SSJJ.WizzardEngineLibraryCommon;

namespace SSJJ.WizzardEngineLibraryCommon
{
    class EngineProxy
    {
        public const float GROUND_TRACE_STEP = 0.6f;

        public const int BSP_ENGINE = 1;
        public const int WE_ENGINE = 2;

        public static int EG_ID = WE_ENGINE;

        public static IEngine engine = null;

        public static bool hasInit = false;

        public static IEngine createGameEngine()
        {
            switch (EG_ID)
            {
                case BSP_ENGINE:
                    engine = new BspEngine();
                    break;
                case WE_ENGINE:
                    engine = new WeEngine();
                    break;
                default:
                    engine = null;
                    break;
            }
            return engine;
        }
    }
}
