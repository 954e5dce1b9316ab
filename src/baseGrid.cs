/*
 * One board tile that holds a single placeable object, can show a mine, and carries stat
 * multipliers for whatever sits on it. acceptObject puts an object on the tile. If the tile is
 * already occupied, the old occupant is first evicted through the virtual loseObject, which
 * subclasses override to refuse the move or add their own rules. On valid tiles both methods also
 * add or remove grid effects and shift the player's population. Hover colouring returns to
 * baseColor, which is captured at the end of Start. Shared game state such as inBattle and
 * statusPrefix comes through the static import of gameManager.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using static gameManager;

public class baseGrid : MonoBehaviour
{
    public float gridWidght;
    public float girdHeight;
    public bool isHinder;

    public Color color;
    public Color baseColor;
    public System.Action OnClick;
    public System.Action OnHover;
    public System.Action OnExit;

    public bool selected;
    public bool isHovered;
    public Vector3 anchor;  // where object sit
    public placeableObject placedObject;

    public Sprite mineImage;
    public GameObject mineOnGrid;
    public GameObject maintainedMineOnGrid;

    public bool isShopGrid;

    public playerManager playermanager;

    public int x;
    public int y;

    public void Awake()
    {
        // The same name lookup is repeated in acceptObject when this field is still null.
        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
    }

    // Start is called before the first frame update
    protected void Start()
    {
        anchor = gameObject.transform.position;

        // mineType is read here rather than in Awake, so a value set right after Instantiate, as
        // createFriendly does, still takes effect. Values 0 to 4 load a sprite numbered mineType
        // plus one, e.g. mineType 2 loads mine3, and tint every sprite of the spawned mine child
        // with that quality colour.
        if (mineType > -1 && mineType < 5)
        {
            mineImage = Resources.Load("textableImages/mine" + (mineType + 1).ToString(), typeof(Sprite)) as Sprite;
            maintainedMineOnGrid = Instantiate(mineOnGrid, transform);
            foreach (SpriteRenderer sr in maintainedMineOnGrid.GetComponentsInChildren<SpriteRenderer>())
            {
                sr.sprite = mineImage;
                sr.color = runic.qualityColors[mineType];
            }
        }
        if (isValidGrid && isFriendlyGrid)
        {
            setGridColor(new Color(0f, 0.254902f, 0f));
        }
        // baseColor is read after the friendly tint, so hover exit and setColorBack return a valid
        // friendly tile to its dark green, not to the prefab colour.
        baseColor = gameObject.GetComponent<MeshRenderer>().material.color;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void setGridColor(Color color)
    {
        gameObject.GetComponent<MeshRenderer>().material.color = color;
    }

    /// <summary>
    /// Each call starts its own coroutine that writes baseColor back after time seconds.
    /// </summary>
    public void tempSetGridColor(Color color, float time)
    {
        gameObject.GetComponent<MeshRenderer>().material.color = color;
        StartCoroutine(setColorBack(time));
    }

    IEnumerator setColorBack(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.GetComponent<MeshRenderer>().material.color = baseColor;
    }

    #region 

    public void selectOrUnselect()
    {
        selected = !selected;
    }

    private void OnMouseDown()
    {
    }

    private void OnMouseOver()
    {
        // Hover is ignored while the pointer is over a UI element, so panels drawn over the board
        // don't light the tiles beneath them; a selected tile keeps its colour.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        isHovered = true;
        if (!selected)
        {
            setGridColor(Color.yellow);
        }
    }

    private void OnMouseExit()
    {
        isHovered = false;
        if (!selected)
        {
            setGridColor(baseColor);
        }
    }

    #endregion

    #region
    public Vector3 distanceVector(Vector3 point)
    {
        // Offset from point to this tile's centre with z dropped, so translating an object by it
        // moves the object onto the tile in x and y while keeping its depth.
        Vector3 vec = transform.position - point;
        vec.z = 0;
        return vec;
    }

    public float distanceFrom(Vector3 point) {
        // Unlike distanceVector, this distance includes the z difference.
        return (transform.position - point).magnitude;
    }

    public virtual void acceptObject(placeableObject po)
    {
        if (placedObject == null)                                                   // if this grid is empty
        {
            po.transform.Translate(distanceVector(po.transform.position));          // move to this grid
        }
        else
        {
            // Because loseObject is virtual, subclass rules also run on eviction; for example, a
            // shop tile treats the removal as a purchase.
            placedObject.ForceDragged();                                            // if this grid is not empty, ask the placed object to remove itself
            loseObject(placedObject);                                               // remove itself from this grid
            po.transform.Translate(distanceVector(po.transform.position));          // and move to this grid
        }
        // The link is kept both ways: the tile points to the object and the object points back to
        // the tile.
        placedObject = po;                                                          // then take the placed object in
        po.placedgrid = this;

        if (playermanager == null) playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();

        // Shop tiles skip the kinds update, so unsold stock doesn't count toward the player's
        // kinds.
        if (!isShopGrid) playermanager.updateKindsList();

        // Only valid tiles apply grid effects and count toward population. The tutorial check sees
        // the population after this +1, e.g. placing the second unit gives 2.
        if (isValidGrid)
        {
            po.applyGridAffects(1);
            po.resetBaseStats();
            playermanager.shiftCurrentPopulation(1);
            if (!playermanager.doneTutorial) {
                if (playermanager.tutorialState == 8 + statusPrefix && playermanager.currentPopulation == 2) {
                    playermanager.narrativeStep();
                }
                if (playermanager.tutorialState == 60 + statusPrefix && ((abstractKind)playermanager.kindsList["Ocean"]).kindLevel >= 1) {
                    playermanager.narrativeStep();
                }
            }
        }
        // During a battle, every owned runic resets its stats after any placement.
        if (inBattle)
        {
            foreach (runic r in playermanager.ownedRunics)
            {
                r.resetAllStats();
            }
        } 
    }

    public virtual bool loseObject(placeableObject po)                                                  // shop grid will inherit and rewrite
    {
        // Only the current occupant is removed, and the base version returns true either way;
        // subclasses return false to refuse the removal.
        if (po.Equals(placedObject))
        {
            if (isValidGrid)
            {
                // Undoes what acceptObject did on a valid tile, using -1 where it used +1.
                po.applyGridAffects(-1);
                playermanager.shiftCurrentPopulation(-1);
            }
            placedObject = null;
        }
        return true;
    }

    public bool isOnGrid(Vector3 pos) {
        // Inclusive box test centred on the tile that ignores z. With a width of 3.5 and the tile
        // at x 0, x 1.75 is on the tile and x 1.76 is not.
        if (Mathf.Abs(pos.x - transform.position.x) > (gridWidght / 2))
        {
            return false;
        }
        if (Mathf.Abs(pos.y - transform.position.y) > (girdHeight / 2))
        {
            return false;
        }
        return true;
    }

    #endregion

    #region stats multiplier and adder
    /// <summary>
    /// -1 means no mine; Start shows a mine only for values 0 to 4.
    /// </summary>
    public int mineType = -1;
    private Color[] qualityColors = new Color[]
    {
        Color.green,
        Color.red,                  //红
        Color.blue,                 //蓝
        Color.yellow,              //金
        new Color(255, 127, 0)     //橙
    };

    /// <summary>
    /// Multipliers in the order attack, armor, health, range, attack speed; the sixth entry has no
    /// calc method here.
    /// </summary>
    public float[] statsBonus = new float[6] { 1, 1, 1, 1, 1, 1 };

    public void editStatsBonus(float[] delta, int magnitude)
    {
        // Loops over the shorter of the two arrays. Magnitude 1 applies a delta and -1 undoes it,
        // e.g. statsBonus[0] of 1 with delta 0.2 becomes 1.2, and calcAttackMult(10) then returns
        // 12.
        for (int i = 0; i < Mathf.Min(delta.Length, statsBonus.Length); i++)
        {
            statsBonus[i] += delta[i] * magnitude;
        }
    }

    public float calcAttackMult(float attack)
    {
        return attack * statsBonus[0];
    }

    public float calcArmorMult(float armor)
    {
        return armor * statsBonus[1];
    }

    public float calcHealthMult(float health)
    {
        return health * statsBonus[2];
    }

    public float calcRangeMult(float range)
    {
        return range * statsBonus[3];
    }

    public float calcAttackSpeedMult(float atsp)
    {
        return atsp * statsBonus[4];
    }
    #endregion

    /// <summary>
    /// The grid builder sets these on the prefab before cloning. An invalid tile skips grid effects
    /// and population when objects are placed on it.
    /// </summary>
    public bool isValidGrid = true;
    public bool isFriendlyGrid = true;

    public bool canPlace = true;

}
