/*
 * Reads the lumps of a BSP map from a seekable stream and turns its entity text, light grid and
 * brushes into model objects. Each lump loader takes a directory entry, seeks to its Offset and
 * divides its Length by a fixed record size, so the loaders can be called in any order on the same
 * stream. Entity text goes from LoadEntitiesString through FindEngities and ReadEntityProperties
 * into BSPEntity property maps. The break, spawn-point and grid-size helpers then filter those
 * entities by class name. LoadGrideSize must run before LoadLightGrid, because LoadLightGrid
 * divides by the grid size stored on the shared BSPClipMap and also reads the bounds of the first
 * clip model.
 */
using BSPLib.Data;
using BSPLib.Model;
using BSPLib.Trace;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Vector3 = BSPLib.Math.Vector3;

namespace BSPLib.Loader
{
    /// <summary>
    /// Holds no state: every member is static and works only on its arguments.
    /// </summary>
    public class BSPLoaderUtility
    {
        /// <summary>
        /// 读取实体数据
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static string LoadEntitiesString(Stream stream,BSPDirectoryData directory)
        {
            // Seeking first means no earlier stream position matters; exactly Length bytes are
            // then read as one string holding all entity blocks.
            stream.Position = directory.Offset;
            return BSPStreamUtility.ReadString(stream, directory.Length);
        }
        /// <summary>
        /// 解析实体字符串获取每一个实体对象
        /// </summary>
        /// <param name="entityString"></param>
        /// <returns></returns>
        public static IList<BSPEntity> ParseEntities(string entityString)
        {
            IList<BSPEntity> datas = new List<BSPEntity>();
            // Each brace-delimited block becomes one entity, in file order, and text outside
            // blocks is ignored.
            string[] splitStrings = FindEngities(entityString);
            foreach (string str in splitStrings)
            {
                BSPEntity entity = new BSPEntity();
                string[] ps = ReadEntityProperties(str);
                // Properties come back as a flat key, value, key, value list, so pair i is ps[2i]
                // and ps[2i+1]. With an odd count the integer division drops the last unpaired
                // string: for example, 5 strings give 2 pairs.
                for (int i = 0; i < ps.Length / 2; i++)
                    entity.Properties[ps[i * 2]] = ps[i * 2 + 1];
                datas.Add(entity);
            }
            return datas;
        }
        /// <summary>
        /// 分离出'{'和'}'所对应的实体字符串
        /// </summary>
        /// <param name="entities"></param>
        /// <returns></returns>
        public static string[] FindEngities(string entities)
        {
            ArrayList li = new ArrayList();
            //游标
            int cur_left = -1;
            int cur_right = -1;
            // Remembers the first unused '{' and the first unused '}'. Once both are set, the
            // inclusive span between them is cut out and both cursors reset. For "{a}x{b}" this
            // yields "{a}" and "{b}", and the x between blocks is skipped.
            for(int i = 0; i < entities.Length; i++)
            {
                if (entities.Substring(i, 1) == "{" && cur_left == -1)
                    cur_left = i;
                if (entities.Substring(i, 1) == "}" && cur_right == -1)
                    cur_right = i;
                //找到了'{'和'}'
                if(cur_left != -1 && cur_right != -1)
                {
                    li.Add(entities.Substring(cur_left, cur_right - cur_left + 1));
                    cur_left = -1;
                    cur_right = -1;
                }
            }
            // The ArrayList is copied into a typed string array, so input with no complete block
            // gives an empty array rather than null.
            return (string[])li.ToArray(typeof(string));
        }
        /// <summary>
        /// 读取实体属性
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>

        public static string[] ReadEntityProperties(string entity)
        {
            ArrayList li = new ArrayList();
            //游标
            int cur_left = -1;
            int cur_right = -1;
            // Collects the text between each pair of double quotes, in order: one quote opens a
            // span and the next quote closes it. For "classname" "worldspawn" the result is
            // ["classname", "worldspawn"]. Braces and other characters outside quotes are skipped.
            for(int i = 0; i < entity.Length; i++)
            {
                //属性名称的起点
                if (entity.Substring(i, 1) == "\"" && cur_left == -1)
                {
                    cur_left = i;
                }//属性值的结束点
                else if (entity.Substring(i, 1) == "\"" && cur_right == -1)
                {
                    cur_right = i;
                    if (cur_left != -1 && cur_right != -1)
                    {
                        // Starts one past the opening quote with length cur_right - cur_left - 1,
                        // so the quotes are excluded and an empty pair "" yields an empty string.
                        li.Add(entity.Substring(cur_left + 1, cur_right - cur_left - 1));
                        cur_left = -1;
                        cur_right = -1;
                    }
                }
            }
            return (string[])li.ToArray(typeof(string));
        }
        /// <summary>
        /// 读取贴图信息
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static IList<BSPTexture> LoadTextures(Stream stream,BSPDirectoryData directory)
        {
            IList<BSPTexture> datas = new List<BSPTexture>();
            stream.Position = directory.Offset;
            // Texture records are 72 bytes each. Integer division drops any trailing partial
            // record, and a zero Length gives an empty list.
            int count = directory.Length / 72;
            for (int i = 0; i < count; i++)
                datas.Add(BSPStreamUtility.ReadTexture(stream));
            return datas;
        }

        /// <summary>
        /// 读取平面信息
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <param name="transOpenGL"></param>
        /// <returns></returns>
        public static IList<BSPPlane> LoadPlanes(Stream stream, BSPDirectoryData directory, bool transOpenGL=false)
        {
            IList<BSPPlane> datas = new List<BSPPlane>();
            stream.Position = directory.Offset;
            // Plane records are 16 bytes each; transOpenGL is passed on to each read.
            int count = directory.Length / 16;
            for (int i = 0; i < count; i++)
            {
                BSPPlane p = BSPStreamUtility.ReadPlane(stream, transOpenGL);
                // Each plane carries its own position in the returned list.
                p.PlaneIndex = i;
                datas.Add(p);
            }
            return datas;
        }
        /// <summary>
        /// 读取节点信息
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <param name="transOpenGL"></param>
        /// <returns></returns>
        public static IList<BSPNode> LoadNodes(Stream stream, BSPDirectoryData directory, bool transOpenGL=false)
        {
            IList<BSPNode> datas = new List<BSPNode>();
            stream.Position = directory.Offset;
            // Node records are 36 bytes each, and the loop index is stored on each node as its
            // position.
            int count = directory.Length / 36;
            for (int i = 0; i < count; i++)
            {
                BSPNode n = BSPStreamUtility.ReadNode(stream, transOpenGL);
                n.NodeIndex = i;
                datas.Add(n);
            }
            return datas;
        }
        /// <summary>
        /// 读取叶子节点
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <param name="transOpenGL"></param>
        /// <returns></returns>
        public static IList<BSPLeaf> LoadLeaves(Stream stream, BSPDirectoryData directory, bool transOpenGL=false)
        {
            IList<BSPLeaf> datas = new List<BSPLeaf>();
            stream.Position = directory.Offset;
            // Leaf records are 48 bytes each, and the loop index is stored on each leaf as its
            // position.
            int count = directory.Length / 48;
            for (int i = 0; i < count; i++)
            {
                BSPLeaf l = BSPStreamUtility.ReadLeaf(stream, transOpenGL);
                l.LeafIndex = i;
                datas.Add(l);
            }
            return datas;
        }
        /// <summary>
        /// 读取叶子面信息
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static int[] LoadLeafFaces(Stream stream, BSPDirectoryData directory)
        {
            stream.Position = directory.Offset;
            // The lump is a plain array of 4-byte integers, so 400 bytes give 100 entries.
            int count = directory.Length / 4;
            return BSPStreamUtility.ReadIntArray(stream, count);
        }
        /// <summary>
        /// 读取叶子刷新信息
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static int[] LoadLeafBrushes(Stream stream, BSPDirectoryData directory)
        {
            stream.Position = directory.Offset;
            // The lump is a plain array of 4-byte integers, read the same way as the leaf faces.
            int count = directory.Length / 4;
            return BSPStreamUtility.ReadIntArray(stream, count);
        }
        /// <summary>
        /// 加载刚性模型
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static IList<BSPRigidModel> LoadRigidModels(Stream stream, BSPDirectoryData directory)
        {
            IList<BSPRigidModel> ms = new List<BSPRigidModel>();
            stream.Position = directory.Offset;
            // Model records are 40 bytes each; unlike planes or faces, no index is written onto
            // the model.
            int count = directory.Length / 40;
            for(int i=0;i<count; i++)
                ms.Add(BSPStreamUtility.ReadRigidModel(stream));
            return ms;
        }
        /// <summary>
        /// 加载刷新信息
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static IList<BSPBrush> LoadBrushes(Stream stream, BSPDirectoryData directory)
        {
            IList<BSPBrush> datas = new List<BSPBrush>();
            stream.Position = directory.Offset;
            // Brush records are 12 bytes each.
            int count = directory.Length / 12;
            for (int i = 0; i < count; i++)
                datas.Add(BSPStreamUtility.ReadBrush(stream));
            return datas;
        }
        /// <summary>
        /// 加载刷新面信息
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static IList<BSPBrushSide> LoadBrushSides(Stream stream, BSPDirectoryData directory)
        {
            IList<BSPBrushSide> datas = new List<BSPBrushSide>();
            stream.Position = directory.Offset;
            // Brush side records are 8 bytes each.
            int count = directory.Length / 8;
            for (int i = 0; i < count; i++)
                datas.Add(BSPStreamUtility.ReadBrushSide(stream));
            return datas;
        }
        /// <summary>
        /// 加载顶点
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <param name="transOpenGL"></param>
        /// <returns></returns>
        public static IList<BSPVertex> LoadVertices(Stream stream, BSPDirectoryData directory, bool transOpenGL=false)
        {
            IList<BSPVertex> datas = new List<BSPVertex>();
            stream.Position = directory.Offset;
            // Vertex records are 44 bytes each; transOpenGL is passed on to each read.
            int count = directory.Length / 44;
            for (int i = 0; i < count; i++)
                datas.Add(BSPStreamUtility.ReadVertex(stream, transOpenGL));
            return datas;
        }
        /// <summary>
        /// 加载顶点偏移下标
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static int[] LoadMeshVertices(Stream stream, BSPDirectoryData directory)
        {
            stream.Position = directory.Offset;
            // Another plain array of 4-byte integers, with count = Length / 4.
            int count = directory.Length / 4;
            return BSPStreamUtility.ReadIntArray(stream, count);
        }
        /// <summary>
        /// 加载光影效果
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static IList<BSPEffect> LoadEffects(Stream stream, BSPDirectoryData directory)
        {
            IList<BSPEffect> datas = new List<BSPEffect>();
            stream.Position = directory.Offset;
            // Effect records are 72 bytes each, the same size as texture records.
            int count = directory.Length / 72;
            for (int i = 0; i < count; i++)
                datas.Add(BSPStreamUtility.ReadEffect(stream));
            return datas;
        }
        /// <summary>
        /// 加载面
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <param name="transOpenGL"></param>
        /// <returns></returns>
        public static IList<BSPFace> LoadFaces(Stream stream, BSPDirectoryData directory, bool transOpenGL=false)
        {
            IList<BSPFace> datas = new List<BSPFace>();
            stream.Position = directory.Offset;
            // Face records are 104 bytes each, and the loop index is stored on each face.
            int count = directory.Length / 104;
            for (int i = 0; i < count; i++)
            {
                // The transOpenGL argument is passed on here, as for planes and vertices.
                BSPFace f = BSPStreamUtility.ReadFace(stream, transOpenGL);
                f.FaceIndex = i;
                datas.Add(f);
            }
            return datas;
        }
        /// <summary>
        /// 加载光影贴图
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static IList<BSPLightMap> LoadLightMaps(Stream stream, BSPDirectoryData directory)
        {
            IList<BSPLightMap> datas = new List<BSPLightMap>();
            stream.Position = directory.Offset;
            // Each light map is a 128 x 128 image with 3 bytes per texel, or 49152 bytes. A lump
            // of 98304 bytes therefore gives two maps, indexed 0 and 1.
            int count = directory.Length / (128 * 128 * 3);
            for (int i = 0; i < count; i++)
            {
                BSPLightMap m = BSPStreamUtility.ReadLightMap(stream);
                m.LightMapIndex = i;
                datas.Add(m);
            }
            return datas;
        }
        /// <summary>
        /// 加载动态光
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static IList<BSPLightVol> LoadLightVols(Stream stream, BSPDirectoryData directory)
        {
            IList<BSPLightVol> vols = new List<BSPLightVol>();
            stream.Position = directory.Offset;
            // Light volume records are 8 bytes each.
            int count = directory.Length / 8;
            for (int i = 0; i < count; i++)
                vols.Add(BSPStreamUtility.ReadLightVol(stream));
            return vols;
        }
        /// <summary>
        /// 加载Vis数据
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static BSPVisData LoadVisDatas(Stream stream, BSPDirectoryData directory)
        {
            stream.Position = directory.Offset;
            // Unlike the other loaders, ReadVisData decides how much to read; directory.Length is
            // not used.
            return BSPStreamUtility.ReadVisData(stream);
        }

        /// <summary>
        /// Keeps only entities whose ClassName is exactly "Info_Point_Break" (a case-sensitive
        /// match) and builds them from their origin and radius properties. The radius is multiplied
        /// by 2.54, so a stored 10 becomes 25.4. With no match the result is an empty list.
        /// </summary>
        public static IList<BSPBreakEntity> LoadBreakEntity(IList<BSPEntity> entities)
        {
            IList<BSPBreakEntity> entitys = new List<BSPBreakEntity>();
            foreach (BSPEntity e in entities)
            {
                if (e.ClassName == "Info_Point_Break")
                {
                    BSPBreakEntity entity = new BSPBreakEntity();
                    entity.point = Vector3.Parse(e.Properties["origin"] as string);
                    entity.radius = Single.Parse(e.Properties["radius"] as string)*2.54f;
                    entitys.Add(entity);
                }
            }
            return entitys;
        }

        /// <summary>
        /// Spawn points come from three class names: the _CT name sets isCT, the _I name sets
        /// isSingleSide, and the _T name leaves both false. Each comparison is exact and
        /// case-sensitive.
        /// </summary>
        public static IList<BSPBornPointEntity> LoadBornPointEntity(IList<BSPEntity> entities)
        {
            IList<BSPBornPointEntity> entitys = new List<BSPBornPointEntity>();
            foreach (BSPEntity e in entities)
            {
                if (e.ClassName == "info_player_start_CT" ||
                    e.ClassName == "info_player_start_T"||
                    e.ClassName =="info_player_start_I")
                {
                    BSPBornPointEntity entity = new BSPBornPointEntity();
                    entity.point = Vector3.Parse(e.Properties["origin"] as string);
                    entity.isCT = e.ClassName  == "info_player_start_CT";
                    entity.isSingleSide = e.ClassName == "info_player_start_I";
                    entitys.Add(entity);
                }
            }
            return entitys;
        }

        /// <summary>
        /// Does the same filtering as LoadBreakEntity, but over JSON records whose coordinates are
        /// already numeric, and applies the same 2.54 radius factor. A null buff returns null
        /// rather than an empty list, so callers must check for it.
        /// </summary>
        public static IList<BSPBreakEntity> LoadBreakEntityFromJson(SCELib.Parse.BuffJsonDatas json)
        {
            if (json.buff == null)
                return null;
            IList<BSPBreakEntity> entitys = new List<BSPBreakEntity>();
            for (int count = json.buff.Length, i = 0; i < count; i++)
            {
                SCELib.Parse.BuffJsonData e = json.buff[i];
                switch (e.type)
                {
                    case "Info_Point_Break":
                        BSPBreakEntity entity = new BSPBreakEntity();
                        entity.point = new Vector3(e.x, e.y, e.z);
                        entity.radius = e.radius * 2.54f;
                        entitys.Add(entity);
                        break;
                }
            }
            return entitys;
        }

        /// <summary>
        /// JSON counterpart of LoadBornPointEntity; a null buff again returns null instead of an
        /// empty list.
        /// </summary>
        public static IList<BSPBornPointEntity> LoadBornPointEntityFromJson(SCELib.Parse.BuffJsonDatas json)
        {
            if (json.buff == null)
                return null;
            IList<BSPBornPointEntity> entitys = new List<BSPBornPointEntity>();
            for (int count = json.buff.Length, i = 0; i < count; i++)
            {
                SCELib.Parse.BuffJsonData e = json.buff[i];
                switch (e.type)
                {
                    case "info_player_start_CT":
                    case "info_player_start_T":
                    case "info_player_start_I":
                        BSPBornPointEntity entity = new BSPBornPointEntity();
                        entity.point = new Vector3(e.x, e.y, e.z);
                        if (e.type == "info_player_start_CT")
                            entity.isCT = true;
                        else
                            entity.isCT = false;
                        // isSingleSide is only ever set to true here. For the other types it keeps
                        // whatever value a new BSPBornPointEntity starts with.
                        if (e.type == "info_player_start_I")
                            entity.isSingleSide = true;
                        entitys.Add(entity);
                        break;
                }
            }
            return entitys;
        }

        /// <summary>
        /// Copies the light grid size and ambient level from worldspawn entities onto the shared
        /// map; if there are several worldspawn entities, the last one's values remain. The
        /// gridsize property is parsed unconditionally. Ambient falls back to 30 when its lookup
        /// returns null.
        /// </summary>
        public static void LoadGrideSize(IList<BSPEntity> entities,BSPClipMap map)
        {
            foreach (BSPEntity e in entities)
            {
                if (e.ClassName == "worldspawn")
                {
                    Vector3 v3 = Vector3.Parse(e.Properties["gridsize"] as string);
                    map.lightGridSize[0] = v3.x;
                    map.lightGridSize[1] = v3.y;
                    map.lightGridSize[2] = v3.z;
                    int ambient = 30;
                    if (e.Properties["ambient"] != null)
                        ambient = Int32.Parse(e.Properties["ambient"] as string);
                    map.lightAmbient = ambient;
                }
            }
        }

        /// <summary>
        /// Builds the light grid from a lump holding 8 bytes per grid point, laid over the first
        /// clip model's bounds. LoadGrideSize must have filled lightGridSize beforehand.
        /// map.lightGridData must already be allocated, because the bytes are appended to it.
        /// </summary>
        public static void LoadLightGrid(Stream stream, BSPDirectoryData directory,BSPClipMap map)
        {
            int i = 0;
            int j = 0;
            int numGridPoints;
            float[] maxs = new float[3];
            float[] mins = new float[3];
            float[] maxsWithOffsets = new float[3];

            stream.Position = directory.Offset;
            //calculate lightGridInverseSize with lightGridSize[]
            for (i = 0; i < 3; i++)
            {
                // Stores the reciprocals of the grid sizes on the map; a zero size yields infinity
                // here.
                map.lightGridInverseSize[i] = 1.0f / map.lightGridSize[i];
            }
            //calculate world bounds
            for (i = 0; i < 3; i++)
            {
                //scan model bounds
                mins[i] = map.cModels[0].Mins[i];
                maxs[i] = map.cModels[0].Maxs[i];
            }

            // The lower bound is snapped up to a grid multiple and the upper bound down, and the
            // bounds count grid points including both ends. With size 64, min -100 and max 300:
            // the origin is 64 * ceil(-1.5625) = -64, the snapped max is 64 * floor(4.6875) = 256,
            // and the bounds are (256 + 64) / 64 + 1 = 6.
            for (i = 0; i < 3; i++)
            {
                //calculate lightOrigin and lightGridBounds with mins[]
                map.lightGridOrigin[i] = map.lightGridSize[i] * Mathf.Ceil(mins[i] / map.lightGridSize[i]);
                maxsWithOffsets[i] = map.lightGridSize[i] * Mathf.Floor(maxs[i] / map.lightGridSize[i]);
                map.lightGridBounds[i] = (int)((maxsWithOffsets[i] - map.lightGridOrigin[i]) / map.lightGridSize[i]) + 1;
            }
            //set up light grid
            numGridPoints = map.lightGridBounds[0] * map.lightGridBounds[1] * map.lightGridBounds[2];
            // Each grid point takes 8 bytes, so a 6 x 6 x 4 grid needs 1152 bytes. Any other
            // Length discards the grid: lightGridData is set to null and nothing is read.
            if (directory.Length != numGridPoints * 8)
            {
                map.lightGridData = null;
                return;
            }
            for (i = 0; i < directory.Length; i++)
            {
                // Each byte is widened to an int and appended in file order, one point after
                // another.
                int d = BSPStreamUtility.ReadByte(stream);
                map.lightGridData.Add(d);
            }
            //for deluxe mapping
            int[] v1 = new int[4];
            //verify data
            for (i = 0; i < numGridPoints; i++)    //each grid vertex
            {
                // For each point, the four values at offset 0 are passed through
                // colorShiftLightingBytes and written back in place. The four values starting at
                // offset 3 are then treated the same way.
                for (j = 0; j < 4; j++)   //ambient color
                    v1[j] = map.lightGridData[i * 8 + j];
                v1 = colorShiftLightingBytes(v1);
                for (j = 0; j < 4; j++)   //ambient color
                    map.lightGridData[i * 8 + j] = v1[j];

                for (j = 0; j < 4; j++)   //direct color
                    v1[j] = map.lightGridData[i * 8 + j + 3];
                v1 = colorShiftLightingBytes(v1);
                for (j = 0; j < 4; j++)   //direct color
                    map.lightGridData[i * 8 + j + 3] = v1[j];
            }
        }

        /// <summary>
        /// Reads a light grid stored with its own header: one int grid size used on all three axes,
        /// three ints of maxs, three ints of mins, an int point count, then three 16-bit values per
        /// point. It needs no earlier LoadGrideSize call and does not read the clip models.
        /// </summary>
        public static void LoadUnityLightGrid(Stream stream, BSPDirectoryData directory, BSPClipMap map)
        {
            int i = 0;
            int j = 0;
            int numGridPoints;
            int[] maxs = new int[3];
            int[] mins = new int[3];

            stream.Position = directory.Offset;

            int gridSize = BSPStreamUtility.ReadInt(stream);
            for (i = 0; i < 3; i++)
            {
                maxs[i] = BSPStreamUtility.ReadInt(stream);
            }

            for (i = 0; i < 3; i++)
            {
                mins[i] = BSPStreamUtility.ReadInt(stream);
            }

            map.lightGridSize[0] = gridSize;
            map.lightGridSize[1] = gridSize;
            map.lightGridSize[2] = gridSize;

            for (i = 0; i < 3; i++)
            {
                map.lightGridInverseSize[i] = 1.0f / map.lightGridSize[i];
            }

            for (i = 0; i < 3; i++)
            {
                map.lightGridOrigin[i] = mins[i];
                // The origin is mins without snapping, and each bound is the truncated value of
                // (max - min) / size + 1. For example, size 32, min 0 and max 100 give 4 points on
                // that axis.
                map.lightGridBounds[i] = (int)((maxs[i] - mins[i]) / map.lightGridSize[i] + 1.0f);
            }
            //set up light grid
            numGridPoints = map.lightGridBounds[0] * map.lightGridBounds[1] * map.lightGridBounds[2];

            int count = BSPStreamUtility.ReadInt(stream);
            // The stored count must equal the product of the bounds. On a mismatch, lightGridData
            // is set to null and the values are not read.
            if (count != numGridPoints)
            {
                map.lightGridData = null;
                return;
            }
            // An existing list is appended to rather than cleared; only a null list is replaced.
            if (map.lightGridData == null)
                map.lightGridData = new List<int>();
            // Three 16-bit values are read per point, so a 4 x 4 x 2 grid reads 96 values.
            for (i = 0; i < numGridPoints * 3; i++)
            {
                int d = BSPStreamUtility.ReadInt16(stream);
                map.lightGridData.Add(d);
            }
        }

        /// <summary>
        /// Multiplies each of the first three values by 4. If any result exceeds 255, all three are
        /// scaled by 255 / max so the largest becomes 255 and their ratios are roughly kept; the
        /// fourth value is copied unchanged. For (100, 50, 20) the shift gives (400, 200, 80), and
        /// scaling then gives (255, 127, 51).
        /// </summary>
        private static int[] colorShiftLightingBytes(int[] inData)
        {
            int[] outData = new int[4];
            int b = 0, g = 0, r = 0;
            b = (inData[0] << 2);
            g = (inData[1] << 2);
            r = (inData[2] << 2);

            // For non-negative values, the bitwise OR exceeds 255 exactly when some value has a
            // bit at 256 or above, which means that value is over 255.
            if ((b | g | r) > 255)
            {
                int max;
                max = b > g ? b : g;
                max = max > r ? max : r;
                b = b * 255 / max;
                g = g * 255 / max;
                r = r * 255 / max;
            }
            outData[0] = b;
            outData[1] = g;
            outData[2] = r;
            outData[3] = inData[3];
            return outData;
        }

        /// <summary>
        /// Groups consecutive brushes into ladders. One BSPLadders is fed brushes through update
        /// until its normal list becomes non-empty; it is then stored and a fresh one is started. A
        /// ladder still without normals after the last brush is not returned, and an empty brush
        /// list gives an empty result.
        /// </summary>
        public static IList<BSPLadders> LoadLadders(IList<BSPBrush> brushes)
        {
            IList<BSPLadders> ladders = new List<BSPLadders>();
            BSPLadders ladder = null;
            for (int count = brushes.Count, i = 0; i < count; i++)
            {
                BSPBrush brush = brushes[i];
                if (ladder == null)
                    ladder = new BSPLadders();
                ladder.update(brush);
                if(ladder.normal.Count>0)
                {
                    ladders.Add(ladder);
                    ladder = null;
                }
            }

            return ladders;
        }
    }
}
