/*
 * Builds board tiles by cloning prefabs at fixed world positions: the friendly map board, the shop
 * row, the spare rows and a set of single special tiles. Each public create method first sets
 * gridEvent, which is called once per tile of the rectangular builds, and each such build fills
 * m_grids indexed [column, row]. The map build also fills per-row lists and a list of friendly
 * tiles. Every rectangular build replaces m_grids with a new array, so ClearMesh destroys only the
 * tiles of the latest build, while arrays already returned to callers keep their references.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class gridMeshCreate : MonoBehaviour
{
    [Serializable]
    public class MeshRange
    {
        /// <summary>
        /// Board size in tiles: widght columns by height rows.
        /// </summary>
        public int widght;
        public int height;
        public MeshRange(int widght, int height)
        {
            this.widght = widght;
            this.height = height;
        }
    }


    #region
    public MeshRange meshRange;
    public Vector3 startPos;
    public Transform parentTran;
    public GameObject gridPre;
    public GameObject shopGrid;
    public GameObject[] specialGrids;
    public Color OrinalColor;
    #endregion

    /// <summary>
    /// World position of the first tile (column 0, row 0) of each build; later tiles step up and
    /// right from it.
    /// </summary>
    private Vector3 friendlyStartPos = new Vector3(-15.75f, -7f, -0.1f);
    private Vector3 enemyStartPos = new Vector3(1.75f, -7f, -0.1f);
    private Vector3 shopStartPos = new Vector3(-8.75f, 13f, -0.1f);
    private Vector3 specStartPos = new Vector3(-15.75f, -12.5f, -0.1f);
    private baseGrid[,] m_grids;
    public baseGrid[,] MeshGridData
    {
        get
        {
            return m_grids;
        }
    }

    private List<List<baseGrid>> mapGrids = new List<List<baseGrid>>();
    public List<baseGrid> friendlyMapGrids = new List<baseGrid>();
    private List<baseGrid> enemyMapGrids = new List<baseGrid>();
    public Action<baseGrid> gridEvent;

    // Start is called before the first frame update
    void Start()
    {
        // The prefab's shared material colour, which every tile has before any per-tile change.
        OrinalColor = gridPre.GetComponent<Renderer>().sharedMaterial.GetColor("_Color");
    }

    public void CreateMeshOnMap(GameObject grid, Vector3 desiredStartPos, bool isValid, MeshRange mesh, int[,] map)
    {
        startPos = desiredStartPos;
        // A zero size returns before any list is rebuilt, leaving the previous tiles and lists in
        // place, though startPos has already changed.
        if (mesh.widght == 0 || mesh.height == 0)
            return;
        m_grids = new baseGrid[mesh.widght, mesh.height];
        mapGrids = new List<List<baseGrid>>();
        friendlyMapGrids = new List<baseGrid>();

        // Rows form the outer loop, so each mapGrids[row] list is in column order. map is indexed
        // [row, column] and must be at least height by width.
        for (int row = 0; row < mesh.height; row++)
        {
            mapGrids.Add(new List<baseGrid>());
            for (int column = 0; column < mesh.widght; column++)
            {
                // x and y are written to the prefab before cloning, so each clone carries its own
                // coordinates.
                grid.GetComponent<baseGrid>().y = row;
                grid.GetComponent<baseGrid>().x = column;
                CreateGridInList(row, column, isValid, map[row, column] != 0, grid);
            }
        }
    }

    public void CreateMesh(GameObject grid, Vector3 desiredStartPos, int height, int widght, bool isValid)
    {
        startPos = desiredStartPos;
        if (widght == 0 || height == 0)
            return;
        // Here columns form the outer loop, and the tiles get no x or y.
        m_grids = new baseGrid[widght, height];

        for (int i = 0; i < widght; i++)
        {
            for (int j = 0; j < height; j++)
            {
                CreateGrid(i, j, isValid, grid);
            }
        }
    }

    public void CreateGrid(int column, int row, bool isValid, GameObject g)
    {
        // The flag is set on the prefab g before cloning, so the new tile starts with it.
        g.GetComponent<baseGrid>().isValidGrid = isValid;

        GameObject spawnGrid = Instantiate(g, parentTran);
        baseGrid bg = spawnGrid.GetComponent<baseGrid>();

        // Position grows by one tile size per step: with a width of 3.5, column 2 sits 7 units
        // right of startPos.x.
        float x = startPos.x + (bg.gridWidght * column);
        float y = startPos.y + (bg.girdHeight * row);
        spawnGrid.transform.position = new Vector3(x, y, startPos.z);

        m_grids[column, row] = bg;
        gridEvent?.Invoke(bg);
    }

    public void CreateGridInList(int row, int column, bool isValid, bool isFriendly, GameObject g)
    {
        // The flags go onto gridPre before cloning; createFriendly passes gridPre as g, so the
        // clone copies them.
        gridPre.GetComponent<baseGrid>().isValidGrid = isValid;
        gridPre.GetComponent<baseGrid>().isFriendlyGrid = isFriendly;

        GameObject spawnGrid = Instantiate(g, parentTran);
        baseGrid bg = spawnGrid.GetComponent<baseGrid>();

        float x = startPos.x + (bg.gridWidght * column);
        float y = startPos.y + (bg.girdHeight * row);
        spawnGrid.transform.position = new Vector3(x, y, startPos.z);

        mapGrids[row].Add(bg);
        m_grids[column, row] = bg;
        // A tile is friendly when its map cell is non-zero.
        if (isFriendly) friendlyMapGrids.Add(bg);
        
        gridEvent?.Invoke(bg);
    }

    /// <summary>
    /// Special tiles get neither a gridEvent call nor an entry in m_grids.
    /// </summary>
    public baseGrid CreateSpecialGrid(Vector3 place, bool isValid, GameObject g)
    {
        g.GetComponent<baseGrid>().isValidGrid = isValid;

        GameObject spawnGrid = Instantiate(g, parentTran);
        baseGrid bg = spawnGrid.GetComponent<baseGrid>();

        spawnGrid.transform.position = place;
        return bg;
    }

    public void ClearMesh()
    {
        // Entries already cleared by Array.Clear are null and are skipped.
        if (m_grids == null || m_grids.Length == 0) return;
        foreach (var grid in m_grids)
        {
            if (grid != null)
            {
                // Destroy takes effect at the end of the frame, while the array is cleared at
                // once, so later reads see null.
                Destroy(grid.gameObject);
            }
        }
        Array.Clear(m_grids, 0, m_grids.Length);
    }

    public List<List<baseGrid>> createFriendly(int[,] map) {
        // The friendly board is 10 columns by 5 rows. For each i from 0 to 4 that is below
        // miningAbility, mine type i goes on a random friendly tile. With miningAbility 3, types
        // 0, 1 and 2 are placed, and a tile picked twice keeps the later type.
        gridEvent = FriendlyGridEvent;
        CreateMeshOnMap(gridPre, friendlyStartPos, true, new MeshRange(10, 5), map);
        for (int i = 0; i < 5; i++) {
            if (playerManager.miningAbility > i) {
                friendlyMapGrids[UnityEngine.Random.Range(0, friendlyMapGrids.Count)].GetComponent<baseGrid>().mineType = i;
            }
        }
        return mapGrids;
    }

    public baseGrid[,] createShop() {
        gridEvent = EnemyGridEvent;
        // One row of six tiles from the shop prefab, built as invalid so they skip population.
        CreateMesh(shopGrid, shopStartPos, 1, 6, false);
        return m_grids;
    }

    public baseGrid[,] createSpec(int rows=1) {
        gridEvent = EnemyGridEvent;
        // Ten columns, rows high, starting 3.5 below specStartPos, at y -16.
        CreateMesh(gridPre, specStartPos - new Vector3(0f, 3.5f, 0f), rows, 10, false);
        return m_grids;
    }

    public List<baseGrid> createSpecial() {
        List<baseGrid> list = new List<baseGrid>();
        // Ten tiles are returned in the order of these calls, taken from specialGrids 0 to 5.
        // Slots 3 and 4 are each cloned three times, so specialGrids needs at least six entries.
        list.Add(CreateSpecialGrid(new Vector3(15.75f, 13f, -0.1f), false, specialGrids[0]));    // 出售栏

        list.Add(CreateSpecialGrid(new Vector3(-19.25f, 13f, -0.1f), false, specialGrids[1]));   // 融合栏
        list.Add(CreateSpecialGrid(new Vector3(-15.75f, 13f, -0.1f), false, specialGrids[2]));   // 融合目标栏

        list.Add(CreateSpecialGrid(new Vector3(-28f, 4.5f, -0.1f), false, specialGrids[3]));     // 起始天数    
        list.Add(CreateSpecialGrid(new Vector3(-24.5f, 4.5f, -0.1f), false, specialGrids[3]));   // 回合数
        list.Add(CreateSpecialGrid(new Vector3(-21f, 4.5f, -0.1f), false, specialGrids[3]));     // 经济分

        list.Add(CreateSpecialGrid(new Vector3(-28f, -4.5f, -0.1f), false, specialGrids[4]));    // 结束经济开始
        list.Add(CreateSpecialGrid(new Vector3(-24.5f, -4.5f, -0.1f), false, specialGrids[4]));  // 结束经济剩余
        list.Add(CreateSpecialGrid(new Vector3(-21f, -4.5f, -0.1f), false, specialGrids[4]));    // 结束经济利息

        list.Add(CreateSpecialGrid(new Vector3(-24.5f, 0, -0.1f), false, specialGrids[5]));      // 战斗呈现grid
        return list;
    }

    private void FriendlyGridEvent(baseGrid grid)
    {
        bool enemyGrid = false;
        grid.color = enemyGrid ? Color.red : Color.white;
        grid.isHinder = enemyGrid;
        // OnClick turns the colour field blue only on non-hinder tiles; these callbacks set the
        // color field, not the material.
        grid.OnClick = delegate () { if (!grid.isHinder) grid.color = Color.blue; };
        grid.OnHover = delegate {
            // OrinalColor is a single shared field, so each hover overwrites it with the hovered
            // tile's current colour.
            OrinalColor = grid.GetComponent<Renderer>().material.color;
            grid.color = Color.yellow;
        };
        grid.OnExit = delegate {
        };
    }

    private void EnemyGridEvent(baseGrid grid)
    {
        bool enemyGrid = true;
        grid.color = enemyGrid ? Color.red : Color.white;
        // Same wiring as FriendlyGridEvent but with isHinder true, so OnClick never changes the
        // colour.
        grid.isHinder = enemyGrid;
        grid.OnClick = delegate () { if (!grid.isHinder) grid.color = Color.blue; };
        grid.OnHover = delegate {
            OrinalColor = grid.GetComponent<Renderer>().material.color;
            grid.color = Color.yellow;
        };
        grid.OnExit = delegate {
        };
    }


}
