/*
 * Fills a BSPClipMap from a BSP file held in memory, reading one lump after another from a single
 * MemoryStream at positions taken from the header's directory list. The header must be read first,
 * because every later step indexes map.Data.Directories and the Unity-only step depends on the
 * static flag that the header loader sets. Progress is reported to an optional BackgroundWorker.
 */
using BSPLib.Data;
using System.IO;
using BSPLib.Trace;
using System.ComponentModel;
using System.Runtime;
using BSPLib.Math;

namespace BSPLib.Loader
{
    public class BSPClipMapLoader
    {
        public static void Load(byte[] bspFile, BSPClipMap map, BackgroundWorker worker = null)
        {
            MemoryStream stream = new MemoryStream(bspFile);

            ///////载入本文件锚点文件头
            reportProgress(worker, 0, "载入文件头");
            map.Data = BSPHeaderLoader.Load(stream);
            ///载入实体文件锚点信息
            reportProgress(worker, 5, "载入实体");
            string entities = BSPLoaderUtility.LoadEntitiesString(stream, map.Data.Directories[BSPDirectoryIndex.Entity]);
            var entitiesArray = BSPLoaderUtility.ParseEntities(entities);
            map.breakData = BSPLoaderUtility.LoadBreakEntity(entitiesArray);
            map.bornPointData = BSPLoaderUtility.LoadBornPointEntity(entitiesArray);
            BSPLoaderUtility.LoadGrideSize(entitiesArray, map);
            map.shaders = BSPLoaderUtility.LoadTextures(stream, map.Data.Directories[BSPDirectoryIndex.Texture]);
            map.planes = BSPLoaderUtility.LoadPlanes(stream, map.Data.Directories[BSPDirectoryIndex.Plane], false);

            reportProgress(worker, 20, "载入节点");

            map.nodes = BSPLoaderUtility.LoadNodes(stream, map.Data.Directories[BSPDirectoryIndex.Node], false);
            // Node 0 is taken as the root, so its bounding box becomes the world bounds, and the
            // node lump must hold at least one node for this indexing to succeed.
            map.worldMin = new Vector3(map.nodes[0].Mins[0], map.nodes[0].Mins[1], map.nodes[0].Mins[2]);
            map.worldMax = new Vector3(map.nodes[0].Maxs[0], map.nodes[0].Maxs[1], map.nodes[0].Maxs[2]);
            // Example: mins (-512, 0, -64) and maxs (512, 256, 64) give a size of (1024, 256,
            // 128).
            map.worldSize = new Vector3(map.worldMax.X - map.worldMin.X, map.worldMax.Y - map.worldMin.Y, map.worldMax.Z - map.worldMin.Z);

            map.leaves = BSPLoaderUtility.LoadLeaves(stream, map.Data.Directories[BSPDirectoryIndex.Leaf], false);


            map.leafBrushes = BSPLoaderUtility.LoadLeafBrushes(stream, map.Data.Directories[BSPDirectoryIndex.LeafBrush]);
            map.cModels = BSPLoaderUtility.LoadRigidModels(stream, map.Data.Directories[BSPDirectoryIndex.Model]);
            map.brushes = BSPLoaderUtility.LoadBrushes(stream, map.Data.Directories[BSPDirectoryIndex.Brush]);
            map.brushSides = BSPLoaderUtility.LoadBrushSides(stream, map.Data.Directories[BSPDirectoryIndex.BrushSide]);
           
            
            // Runs after leaves, leaf brushes, models, brushes and brush sides are all loaded, and
            // before ladders are taken from map.brushes.
            map.ArrangeData();
            map.ladders = BSPLoaderUtility.LoadLadders(map.brushes);
           
            BSPLoaderUtility.LoadLightGrid(stream, map.Data.Directories[BSPDirectoryIndex.LightVol], map);

            //Unity版本bsp额外载入UnityLightVol数据
            if (BSPHeaderLoader.isUnityVerson)
            {
                // Reached only when the header version is 1 or 2, so other versions never read
                // index 18.
                BSPLoaderUtility.LoadUnityLightGrid(stream, map.Data.Directories[BSPDirectoryIndex.UnityLightVol], map);
            }


            stream.Close();
        }

        private static void reportProgress(BackgroundWorker worker, int percent, string content)
        {
            if(worker != null)
                worker.ReportProgress(percent,  content);
        }

    }
}
