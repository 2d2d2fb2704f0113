/*
 * Builds a tile maze in the scene from a comma-separated text asset. A load method parses the
 * header and grid into m_mapData and sets coins needed, level mode and player facing on the Model
 * and player. CreateMap then spawns a prefab per cell and merges all floor and all block tiles
 * into one static mesh and collider each. Loading must come before CreateMap, because CreateMap
 * reads only the stored grid; DestroyLevel removes the built map root. The shared materials get
 * their textures from the current level page.
 */
using UnityEngine;
using System;

public class Map : MonoBehaviour
{
    public enum SPAWN_POINT_TYPE
    {
        BLOCK_SPAWN_POINT_PLAYER,   // top of the block is the spawn point of the player
        BLOCK_SPAWN_TREASURE,       // the spawn point for treasure (like how many golds and keys) in the maze
        BLOCK_SPAWN_POINT_END,    // exit place in maze map
    }

    /// <summary>
    /// The grid is indexed [row, column]: the first index is the z tile and the second is the x
    /// tile.
    /// </summary>
    private struct MapData  //map info
    {
        public int width;
        public int length;
        public int offset_x;

        public int offset_z;
        public int coinNum;
        public int origin_direction;
        public int levelMode;
        public char[,] data;            //memory map array
        public float[,] height;
        public int[,] gemParticleIndex;
    }
    /// <summary>
    /// A cell at column k and row i sits at world x = k * 4 - 20 and z = i * 4 - 20, so column 5
    /// lands at x = 0.
    /// </summary>
    private const int TILE_SCALE = 4;               //scale of the tile
    private const int MAP_ORIGIN_X = -20;           //origin point of the maze
    private const int MAP_ORIGIN_Z = -20;

    //defines of the map tile
    #region tile tyle define
    private const char BLOCK = '*';                 //basic block
    private const char COIN = 'c';
    private const char CUP = '$';
    private const char BOMB = 'B';
    private const char PLAYER = 'p';                //player init position

    private const char BLOCK_TOP = '8';
    private const char BLOCK_TOP_R = '9';
    private const char BLOCK_TOP_L = '7';
    private const char BLOCK_LEFT = '4';
    private const char BLOCK_RIGHT = '6';
    private const char BLOCK_DOWN = '2';
    private const char BLOCK_DOWN_R = '3';
    private const char BLOCK_DOWN_L = '1';

    private const char FLOOR = '0';                 //floor
    private const char FLOOR_EDGE = '@';            //edge of the map

    private const char FLOOR_ANGLE_UP = 'W';
    private const char FLOOR_ANGLE_LEFT = 'D';
    private const char FLOOR_ANGLE_RIGHT = 'A';
    private const char FLOOR_ANGLE_DOWN = 'S';
    private const char FLOOR_ROAD = 'r';            //road in the corner of map
    private const char ITEM_JUMP = 'j';
    private const char END_POINT = 'E';
    /// <summary>
    /// Each cell is matched by the first character of its token only, so these arrow characters
    /// must begin their cell in the map text.
    /// </summary>
    private const char BLOCK_SLOPE_UP = '↑';
    private const char BLOCK_SLOPE_LEFT = '←';
    private const char BLOCK_SLOPE_RIGHT = '→';
    private const char BLOCK_SLOPE_DOWN = '↓';

    /// <summary>
    /// Used as the spawn height for coins, cups, bombs and slope tiles.
    /// </summary>
    private const float Coin_Y = 0.5f;
    #endregion 

    public GameObject player;
    public Material mat_floor;          //Material of the floor
    public Material mat_block;           //Material of the block
    public Material mat_sea;

    public Texture[] tex_block_world;          //texture of the block
    public Texture[] tex_floor_world;		   //texture of the floor
    public Texture[] tex_sea_world;

    public Model model;
    /// <summary>
    /// Holds the most recently loaded map; each load overwrites its fields in place.
    /// </summary>
    private MapData m_mapData;			//current map data

    public GameObject[] m_blockObject;
    public GameObject m_block;             //block prefab
    public GameObject m_coin;              //coin
    public GameObject m_cup;               //cups
    public GameObject m_bomb;              //enmey screen explode
    public GameObject m_player;            //player

    public GameObject m_floor;            //floor
    public GameObject m_floor_angle;      //floor corner
    public GameObject m_floor_edge;       //floor around    
    public GameObject m_floor_slope;      //slopy  
    public GameObject m_floor_road;       //road

    public GameObject m_end_point;        //end of the map

    private Vector3[] m_spawnPositions;           //Player and Treasuare and end of map coordinate
    public TextAsset m_defaultMap;                //map data  

    public TextAsset[] m_map_texasset;
    public TextAsset[] m_map_challenge;

    private GameObject m_items;
    private GameObject m_mapObjects;               //game object
    private GameObject m_mapBlocks;
    private GameObject m_mapFloor;


    /// <summary>
    /// Sets the materials' textures for the current level page before any map is built.
    /// </summary>
    void Start()
    {
        SetTexture();
    }

    /// <summary>
    /// Every entry point loads a map asset first and then builds it, since CreateMap only reads
    /// what the load stored.
    /// </summary>
    public void CreateDefaultMap()
    {
        LoadFromAsset(m_defaultMap);
        CreateMap("MapModel", true);
    }

    public void CreateModel(int level)
    {
        // The level number indexes the asset array directly, so level 0 is its first entry.
        LoadFromAsset(m_map_texasset[level]);
        CreateMap("MapModel", true);
    }

    public void CreateChallenge()
    {
        // The integer overload of Random.Range excludes the upper bound, so index runs from 0 to
        // Length - 1.
        int index = UnityEngine.Random.Range(0,m_map_challenge.Length);
        Debug.Log("Challenge Map    :"+index);
        LoadFromAsset(m_map_challenge[index]);
        CreateMap("MapModel", true);
    }
    private void LoadFromAsset(TextAsset asset)
    {
        // The offset is reset on every load, so each map is built from the same world origin.
        m_mapData.offset_x = Map.MAP_ORIGIN_X;
        m_mapData.offset_z = Map.MAP_ORIGIN_Z;

        if (asset != null)
        {
            string _data = asset.text;
            StringSplitOptions _option = StringSplitOptions.RemoveEmptyEntries;
            // Blank lines are dropped, so both CRLF and LF line endings give one entry per text
            // row.
            string[] _rows = _data.Split(new char[] { '\r', '\n' }, _option);
            char[] _splitter = new char[] { ',' };

            // The header row holds width, length, coins needed, starting direction and level mode,
            // in that order; int.Parse throws if any of them is not a number.
            string[] _mapInfoStr = _rows[0].Split(_splitter, _option);
            m_mapData.width = int.Parse(_mapInfoStr[0]);
            m_mapData.length = int.Parse(_mapInfoStr[1]);
            m_mapData.coinNum = int.Parse(_mapInfoStr[2]);
            m_mapData.origin_direction = int.Parse(_mapInfoStr[3]);
            m_mapData.levelMode = int.Parse(_mapInfoStr[4]);
            model.UpdateLevelMode(m_mapData.levelMode);
            InitMapInfo();

            // Cells not filled below, such as those past the end of a short row, keep the default
            // '\0' and spawn nothing.
            char[,] _mapData = new char[m_mapData.length, m_mapData.width];
            for (int i = 0; i < m_mapData.length; ++i)
            {
                if (_rows.Length <= (i + 1))
                {
                    break;
                }
                // Rows are read bottom-up: with length 3, i = 0 reads text row 3, i = 1 reads row
                // 2 and i = 2 reads row 1, so the last line of the file becomes the lowest z.
                string[] _tempRow = _rows[(m_mapData.length - i)].Split(_splitter, _option);

                for (int j = 0; j < m_mapData.width; ++j)
                {
                    if (_tempRow.Length <= j)
                    {
                        break;
                    }
                    // Empty tokens were removed by the split, so ",," does not make an empty cell;
                    // it shifts the later cells one column left.
                    _mapData[i, j] = _tempRow[j][0];
                }
            }

            m_mapData.data = _mapData;
        }
        else
        {
            Debug.LogWarning("Map data asset is null");
        }
    }

    //init player and coin
    void InitMapInfo()
    {
        model.coin_need = m_mapData.coinNum;

        // The direction codes follow the keypad digits used by the BLOCK_ tiles: 8 faces yaw 0, 2
        // faces 180, 4 faces -90 and 6 faces 90. Any other value leaves the player's rotation
        // unchanged.
        switch (m_mapData.origin_direction)
        {
            case 4:
                player.transform.eulerAngles = new Vector3(0, -90, 0);
                break;
            case 6:
                player.transform.eulerAngles = new Vector3(0, 90, 0);
                break;
            case 8:
                player.transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 2:
                player.transform.eulerAngles = new Vector3(0, 180, 0);
                break;
        }
    }

    private void CreateMap(string mapName,bool modelOnly = false)
    {
        // A fresh root is made on every build, so DestroyLevel should run first or the old root
        // stays in the scene.
        m_mapObjects = new GameObject(mapName);
        m_mapBlocks = new GameObject("Blocks");
        m_mapFloor = new GameObject("Floor");
        m_mapBlocks.transform.parent = m_mapObjects.transform;
        m_mapFloor.transform.parent = m_mapObjects.transform;

        if(m_items != null) Destroy(m_items);        //game items (good things)
        m_items = new GameObject("Item Folder");

        // The outer loop walks columns (x) and the inner loop walks rows (z). Each character picks
        // a prefab, and characters with no case spawn nothing.
        for (int k = 0; k < m_mapData.width; ++k)
        {
            for (int i = 0; i < m_mapData.length; ++i)
            {
                switch (m_mapData.data[i, k])
                {
                    case Map.FLOOR:
                        CreateFloor(m_floor, k, i);
                        break;
                    case Map.FLOOR_EDGE:
                        CreateFloor(m_floor_edge, k, i,true);
                        break;
                    case Map.FLOOR_ANGLE_UP:
                        CreateFloor(m_floor_angle, k, i, true, 0, 180);
                        break;
                    case Map.FLOOR_ANGLE_LEFT:
                        CreateFloor(m_floor_angle, k, i, true, 0,-90);
                        break;
                    case Map.FLOOR_ANGLE_RIGHT:
                        CreateFloor(m_floor_angle, k, i, true, 0,90);
                        break;
                    case Map.FLOOR_ANGLE_DOWN:
                        CreateFloor(m_floor_angle, k, i, true);
                        break;
                    // Road cells spawn nothing at all, not even a floor tile.
                    case Map.FLOOR_ROAD:
                        break;
                    // All eight edge and corner block characters build the same block prefab; they
                    // only differ in the map text.
                    case Map.BLOCK:
                        CreateBlock(m_block, k, i);
                        break;
                    case Map.BLOCK_SLOPE_UP:
                        CreateObject(m_floor_slope,k,i,Map.Coin_Y);
                        break;
                    case Map.BLOCK_SLOPE_LEFT:
                        CreateObject(m_floor_slope, k, i,Map.Coin_Y,-90);
                        break;
                    case Map.BLOCK_SLOPE_RIGHT:
                        CreateObject(m_floor_slope, k, i,Map.Coin_Y,+90);
                        break;
                    case Map.BLOCK_SLOPE_DOWN:
                        CreateObject(m_floor_slope, k, i,Map.Coin_Y,180);
                        break;
                    case Map.BLOCK_TOP:
                        CreateBlock(m_block,k,i);
                        break;
                    case Map.BLOCK_TOP_R:
                        CreateBlock(m_block,k, i);            
                        break;
                    case Map.BLOCK_TOP_L:
                        CreateBlock(m_block, k, i);
                        break;
                    case Map.BLOCK_DOWN:
                        CreateBlock(m_block, k, i);
                        break;
                    case Map.BLOCK_DOWN_R:
                        CreateBlock(m_block, k, i);
                        break;
                    case Map.BLOCK_DOWN_L:
                        CreateBlock(m_block, k, i);
                        break;
                    case Map.BLOCK_LEFT:
                        CreateBlock(m_block, k, i);
                        break;
                    case Map.BLOCK_RIGHT:
                        CreateBlock(m_block, k, i);
                        break;
                    case Map.PLAYER:
                        // The player is moved to 2 units above the tile, and a normal floor tile
                        // is laid under it.
                        m_player.transform.position = new Vector3(k * Map.TILE_SCALE + m_mapData.offset_x, 2, i * Map.TILE_SCALE + m_mapData.offset_z);
                        CreateFloor(m_floor, k, i);
                        break;
                    case Map.COIN:
                        // Pickups are parented to the map root, so they stay separate objects and
                        // are not merged. A floor tile still goes beneath each one.
                        CreateObject(m_coin, k,i,Map.Coin_Y);
                        CreateFloor(m_floor, k, i);
                        break;
                    case Map.CUP:
                        CreateObject(m_cup, k,i,Map.Coin_Y);
                        CreateFloor(m_floor, k, i);
                        break;
                    case Map.BOMB:
                        CreateObject(m_bomb, k, i, Map.Coin_Y);
                        CreateFloor(m_floor, k, i);
                        break;
                    case Map.END_POINT:
                        // The end point is not merged and sits 0.5 units lower, under the map
                        // root, so it keeps its own mesh and components.
                        CreateFloor(m_end_point, k, i,false,-0.5f);
                        break;
                }
            }
        }

        // Each group is merged only after every cell has been spawned, because CombineMeshes
        // collects the children present at that moment.
        CombineMeshes(m_mapFloor, mat_floor, "Floor");
        SetTexture();
        CombineMeshes(m_mapBlocks, mat_block, "Block");
    }

    /// <summary>
    /// Parented to the map root and never merged. rotationY turns the object about the vertical
    /// axis in degrees.
    /// </summary>
    private void CreateObject(GameObject obj, float x, float z, float y = 0, int rotationY = 0)
    {
        GameObject _object = Instantiate(obj, new Vector3(x * Map.TILE_SCALE + m_mapData.offset_x, y, z * Map.TILE_SCALE + m_mapData.offset_z), Quaternion.Euler(0, rotationY, 0));
        _object.transform.parent = m_mapObjects.transform;
    }

    /// <summary>
    /// With isCombine true the block goes under the Blocks group and becomes part of the merged
    /// block mesh; otherwise it stays a separate object.
    /// </summary>
    private void CreateBlock(GameObject obj, float x, float z, bool isCombine = true, float y = 0)
    {
        GameObject _block = Instantiate(obj, new Vector3(x * Map.TILE_SCALE + m_mapData.offset_x, y, z * Map.TILE_SCALE + m_mapData.offset_z), Quaternion.identity);
        if (isCombine)
        {
            _block.transform.parent = m_mapBlocks.transform;
        }
        else
        {
            _block.transform.parent = m_mapObjects.transform;
        }
    }

    /// <summary>
    /// Same placement rule as CreateBlock, with an optional height and yaw for edge, corner and end
    /// tiles.
    /// </summary>
    private void CreateFloor(GameObject tile, float x, float z, bool isCombine = true, float y = 0,int rotationY = 0)
    {
        GameObject _floor = Instantiate(tile, new Vector3(x * Map.TILE_SCALE + m_mapData.offset_x, y, z * Map.TILE_SCALE + m_mapData.offset_z),Quaternion.Euler(0,rotationY,0));
        if (isCombine)
        {
            _floor.transform.parent = m_mapFloor.transform;
        }
        else
        {
            _floor.transform.parent = m_mapObjects.transform;
        }
    }

    /// <summary>
    /// Replaces all child meshes of obj with one mesh that has a single material and a matching
    /// MeshCollider, so the map is drawn and collides as one object per group.
    /// </summary>
    private void CombineMeshes(GameObject obj, Material mat, string tag = "")
    {
        MeshFilter[] _meshFilters = obj.GetComponentsInChildren<MeshFilter>();
        CombineInstance[] _combineInstances = new CombineInstance[_meshFilters.Length];

        for (int i = 0; i < _meshFilters.Length; ++i)
        {
            _combineInstances[i].mesh = _meshFilters[i].sharedMesh;
            // Vertices are baked in world space. This matches because the group objects are
            // created at the world origin without rotation or scale.
            _combineInstances[i].transform = _meshFilters[i].transform.localToWorldMatrix;
            // Unity defers Destroy to the end of the frame, so the child meshes were already read
            // above before they go away.
            Destroy(_meshFilters[i].gameObject);
        }

        obj.AddComponent<MeshFilter>();
        obj.AddComponent<MeshCollider>();
        obj.AddComponent<MeshRenderer>();
        obj.GetComponent<Renderer>().material = mat;
        obj.GetComponent<MeshFilter>().mesh = new Mesh();
        obj.GetComponent<MeshFilter>().mesh.CombineMeshes(_combineInstances);
        // The collider shares the combined mesh, so physics follows exactly the merged tiles.
        obj.GetComponent<MeshCollider>().sharedMesh = obj.GetComponent<MeshFilter>().mesh;
        obj.GetComponent<MeshFilter>().mesh.RecalculateBounds();
        obj.SetActive(true);
        obj.isStatic = true;
        obj.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        // Only "Block" and "Floor" set a tag; any other value leaves the tag unchanged. Unity
        // requires these tags to exist in the project's tag list.
        switch (tag)
        {
            case "Block":
                obj.tag = "Block";
                break;
            case "Floor":
                obj.tag = "Floor";
                break;
        }
    }

    public void DestroyLevel()
    {
        // Destroying the root also removes the Blocks and Floor groups and the pickups parented to
        // it.
        if(m_mapObjects != null)
        {
            Destroy(m_mapObjects);
        }
    }

    public void SetTexture()
    {
        // The level page is 1-based: page 1 selects index 0 of each texture array. Block, floor
        // and sea textures change together.
        mat_block.mainTexture = tex_block_world[model.GetLevelPage()-1];
        mat_floor.mainTexture = tex_floor_world[model.GetLevelPage()-1];
        mat_sea.mainTexture = tex_sea_world[model.GetLevelPage() - 1];
    }
}
