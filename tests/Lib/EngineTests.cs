using System;
using System.Reflection;
using BSPLib.Math;
using SSJJ.WizzardEngineLibraryCommon;
using Xunit;

namespace Tests.Lib
{
    /// <summary>
    /// The collision engine opened and a scene created the way SSJJ.Trace.World does it: EngineProxy.createGameEngine
    /// (the native engine by default), Init with the map bytes; then a world trace through the SWIG layer.
    /// </summary>
    public class EngineTests
    {
        static readonly Type Proxy = typeof(IEngine).Assembly.GetType("SSJJ.WizzardEngineLibraryCommon.EngineProxy");

        [Fact]
        public void OpensTheEngineCreatesASceneAndTracesThroughIt()
        {
            IEngine engine = (IEngine)Proxy.GetMethod("createGameEngine").Invoke(null, null);
            engine.Init(new object[] { new byte[] { 1, 2, 3, 4 }, null }, "BSP");
            Assert.True((bool)Proxy.GetField("hasInit").GetValue(null));
            Assert.NotNull(engine.GetType().GetProperty("Scene").GetValue(engine));

            // An empty scene: the box runs to its end.
            var trace = engine.getBoxTraceWithFlag(new Vector3(0, 0, 0), new Vector3(300, 20, 10),
                new Vector3(-16, -16, 0), new Vector3(16, 16, 72), null, 1, -1, 0);
            Assert.Equal(1f, trace.fraction);
            Assert.Equal(300f, trace.endpos.X);
            Assert.Equal(20f, trace.endpos.Y);
            Assert.Equal(10f, trace.endpos.Z);

            engine.dispose();
            Assert.False((bool)Proxy.GetField("hasInit").GetValue(null));
        }
    }
}
