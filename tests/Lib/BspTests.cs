/*
 * Builds a small Quake 3 style BSP file in memory, loads it with BSPClipMapLoader and checks
 * BSPTrace results against the one solid box it holds. MakeMap fills each lump in its own stream,
 * then writes the header, the directory of offset and length pairs, and the lumps in directory
 * order. Each trace test loads a fresh map; the light test fills a BSPClipMap's grid by hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BSPLib.Data;
using BSPLib.Loader;
using BSPLib.Math;
using BSPLib.Trace;
using Xunit;

namespace Tests.Lib
{
    /// <summary>
    /// A map's BSP data loaded (BSPClipMapLoader) and traced (BSPTrace) by BSPLib. The map is made here: one solid
    /// box x 100..200, y -100..100, z -100..100 in a tree of one node (plane x = 100) with an empty leaf behind it
    /// and the box's leaf in front.
    /// </summary>
    public class BspTests
    {
        /// <summary>
        /// The box texture's contents; each trace passes it as the mask, so the box blocks.
        /// </summary>
        const int Solid = 1;

        static byte[] MakeMap()
        {
            var lumps = new MemoryStream[BSPHeaderLoader.NumDirectory];
            for (int i = 0; i < lumps.Length; i++) lumps[i] = new MemoryStream();
            // Each call wraps that lump's stream in a new writer, so writes append to the lump.
            var w = new Func<int, BinaryWriter>(i => new BinaryWriter(lumps[i]));

            byte[] entities = Encoding.ASCII.GetBytes("{ \"classname\" \"worldspawn\" \"gridsize\" \"64 64 128\" }");
            lumps[BSPDirectoryIndex.Entity].Write(entities, 0, entities.Length);

            // A 64-byte empty name, surface flags 0, then the contents Solid.
            var tex = w(BSPDirectoryIndex.Texture); tex.Write(new byte[64]); tex.Write(0); tex.Write(Solid);

            var planes = w(BSPDirectoryIndex.Plane);
            // Each plane is a normal and a distance; the box sides point outward, so the x = 100
            // side faces -x.
            float[][] p = {
                new float[] { 1, 0, 0, 100 },                                  // node
                new float[] { -1, 0, 0, -100 }, new float[] { 1, 0, 0, 200 },  // box sides
                new float[] { 0, -1, 0, 100 }, new float[] { 0, 1, 0, 100 },
                new float[] { 0, 0, -1, 100 }, new float[] { 0, 0, 1, 100 },
            };
            foreach (float[] f in p) foreach (float v in f) planes.Write(v);

            var node = w(BSPDirectoryIndex.Node);
            // Plane 0, children -2 and -1 (a leaf is written as -(index+1): leaf 1 in front, leaf
            // 0 behind), then the node's bounds.
            foreach (int v in new[] { 0, -2, -1, -512, -512, -512, 512, 512, 512 }) node.Write(v);

            var leaves = w(BSPDirectoryIndex.Leaf);
            // Leaf 0 spans x -512..100 with no brushes; leaf 1 spans x 100..512 with one brush
            // from leaf brush 0.
            foreach (int v in new[] { 0, 0, -512, -512, -512, 100, 512, 512, 0, 0, 0, 0 }) leaves.Write(v);
            foreach (int v in new[] { 0, 0, 100, -512, -512, 512, 512, 512, 0, 0, 0, 1 }) leaves.Write(v);

            w(BSPDirectoryIndex.LeafBrush).Write(0);

            var model = w(BSPDirectoryIndex.Model);
            foreach (float v in new float[] { -512, -512, -512, 512, 512, 512 }) model.Write(v);
            foreach (int v in new[] { 0, 0, 0, 1 }) model.Write(v);

            // First side 0, six sides, texture 0; the sides use planes 1 to 6.
            var brush = w(BSPDirectoryIndex.Brush); brush.Write(0); brush.Write(6); brush.Write(0);
            var sides = w(BSPDirectoryIndex.BrushSide); for (int i = 1; i <= 6; i++) { sides.Write(i); sides.Write(0); }

            var file = new MemoryStream();
            var head = new BinaryWriter(file);
            head.Write(Encoding.ASCII.GetBytes("IBSP"));
            head.Write(46);
            // Magic and version take 8 bytes, then 8 bytes per directory entry; the first lump
            // starts right after.
            int offset = 4 + 4 + BSPHeaderLoader.NumDirectory * 8;
            foreach (MemoryStream l in lumps) { head.Write(offset); head.Write((int)l.Length); offset += (int)l.Length; }
            foreach (MemoryStream l in lumps) l.WriteTo(file);
            return file.ToArray();
        }

        [Fact]
        public void LoadsAMapAndStopsATraceAtItsWall()
        {
            var map = new BSPClipMap();
            BSPClipMapLoader.Load(MakeMap(), map);
            Assert.Equal(1, map.numNodes);
            Assert.Equal(6, map.brushes[0].BrushSides.Count);

            var trace = new BSPTrace();
            trace.CM = map;
            var zero = new Vector3(0, 0, 0);
            var hit = trace.getTraces(new Vector3(0, 0, 0), new Vector3(300, 0, 0), zero, zero, null, Solid);
            // A ray from 0 to 300 along x meets x = 100 a third of the way, so the fraction sits
            // near 0.333.
            Assert.True(hit.fraction < 0.34f && hit.fraction > 0.32f);
            // The hit plane is side 1, whose normal faces the ray.
            Assert.Equal(-1f, hit.plane.Normal.X);

            // y = 300 lies outside the box's y range of -100..100.
            var miss = trace.getTraces(new Vector3(0, 300, 0), new Vector3(300, 300, 0), zero, zero, null, Solid);
            Assert.Equal(1f, miss.fraction);
        }

        [Fact]
        public void ATraceInsideTheWallIsAllSolid()
        {
            var map = new BSPClipMap();
            BSPClipMapLoader.Load(MakeMap(), map);
            var trace = new BSPTrace();
            trace.CM = map;
            var box = new Vector3(16, 16, 16);
            var negBox = new Vector3(-16, -16, -16);

            // The 32-unit box from x 150 to 160 stays inside x 100..200 the whole way.
            var inside = trace.getTraces(new Vector3(150, 0, 0), new Vector3(160, 0, 0), negBox, box, null, Solid);
            Assert.True(inside.allsolid);
            Assert.Equal(0f, inside.fraction);

            // Leaving the wall is not blocked: only the start is solid.
            var leaving = trace.getTraces(new Vector3(150, 0, 0), new Vector3(400, 0, 0), negBox, box, null, Solid);
            // Ending at x 400 is clear of x 200 plus the box's 16.
            Assert.True(leaving.startsolid);
            Assert.False(leaving.allsolid);
            Assert.Equal(1f, leaving.fraction);
        }

        [Fact]
        public void AmbientLightInTheGridsTopLayerReadsThatLayer()
        {
            // A light grid of 2x2x2 cells of 64 units, every cell lit 100,100,100.
            var map = new BSPClipMap();
            // Size, inverse size and bounds of 2 cells per axis; 8 cells of 3 bytes need 24
            // values.
            for (int i = 0; i < 3; i++) { map.lightGridSize[i] = 64; map.lightGridInverseSize[i] = 1f / 64; map.lightGridBounds[i] = 2; }
            for (int i = 0; i < 8 * 3; i++) map.lightGridData.Add(100);
            var world = new SSJJ.Trace.World(map, new byte[] { 1, 2, 3, 4 });

            // z 100 over 64 is about 1.56, so the point lies in the top of the two layers.
            Vector3 light = world.getAmbientLightColor(10, 10, 100);
            // 0.003921 is about 1/255, so a byte of 100 reads about 0.392.
            Assert.Equal(100 * 0.003921f, light.x, 4);
            Assert.Equal(100 * 0.003921f, light.z, 4);
        }
    }
}
