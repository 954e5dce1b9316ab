/*
 * Makes a board piece that the player can drag between grids and select. A mouse press lifts the
 * piece off its grid, if that grid lets it go, and starts a drag. While the drag lasts, Update
 * moves the piece by the mouse's offset from the press point. On release, endDragging searches the
 * friendly, spec and special grids for the nearest eligible one and hands the piece to it with
 * acceptObject. Right-click toggles selection after clearing the selection on owned runics and
 * shop pieces. Start looks up the managers and camera, so the other methods assume it has already
 * run.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class placeableObject : MonoBehaviour
{
    public GameObject iconImage;
    public bool selected;
    public bool hovered;
    public Color basecolor;
    /// <summary>
    /// isdragging is true from startDragging until endDragging. dragged records whether the mouse
    /// moved during the drag; only then can an occupied grid under the cursor become the drop
    /// target.
    /// </summary>
    public bool isdragging = false;
    public bool dragged = false;
    /// <summary>
    /// Set by ForceDragged. It lets a left release end the drag and keeps dragged true even when
    /// the mouse has not moved.
    /// </summary>
    public bool forceDragging = false;
    public bool forceShift = false;
    /// <summary>
    /// Holds the isValidGrid value of the grid the piece was lifted from. When true, a free
    /// friendly grid accepts the piece even if the population has no room.
    /// </summary>
    public bool leftGridValidity = false;
    protected Vector3 mousePos;
    protected Vector3 oriScreenPos;


    public Camera theCamera;
    public GameObject gm;
    public gameManager gamemanager;
    public playerManager playermanager;
    public uiManager uimanager;

    public baseGrid placedgrid;

    //upgrade
    public int tier = 1;
    public int star = 1;
    public float starUpMult = 2f;
    public float draggingAltitude = -.3f;

    public GameObject objectImage;
    public string objectName = "";
    public bool inShopOrLibrary;

    public bool draggedOutSuccessful = true;

    private Vector3 offset;

    protected void Start()
    {
        // Read before any hover tint is applied, so OnMouseExit can restore it.
        basecolor = iconImage.GetComponent<SpriteRenderer>().color;
        gm = GameObject.Find("gameManager");
        uimanager = gm.GetComponent<uiManager>();
        theCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        gamemanager = gm.GetComponent<gameManager>();
        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
    }

    // Update is called once per frame
    protected void Update()
    {
        // A left release ends the drag only while the cursor is over the piece and the piece is
        // not in the shop or library.
        if (Input.GetMouseButtonUp(0)&&!inShopOrLibrary&&hovered)
        {
            if (isdragging || forceDragging)
            {
                endDragging();
            }
        }
        // A right release ends the drag even without hover. If the piece is also hovered, the
        // check below toggles selection in the same frame.
        if (Input.GetMouseButtonUp(1) && isdragging)
        {
            endDragging();
        }
        if (isdragging)
        {
            Vector3 mouseOffset = Input.mousePosition - mousePos;
            dragged = true;
            // If press and release happen with no movement, the offset is 0, dragged stays false,
            // and endDragging ignores occupied grids.
            if(Mathf.Abs(mouseOffset.x)<0.001&& Mathf.Abs(mouseOffset.y)<0.00001 && !forceDragging){
                dragged = false;
            }
            // The press point on screen plus the mouse delta gives the new position; for example,
            // pressed at (400,300) with the mouse now at (450,300) moves the piece 50 pixels
            // right. The z of oriScreenPos keeps the piece at dragging depth.
            Vector3 curPos = oriScreenPos + mouseOffset;
            Vector3 curWorldPos = theCamera.ScreenToWorldPoint(curPos);
            gameObject.transform.position = curWorldPos;
        }


        if (hovered)
        {
            if (Input.GetMouseButtonUp(1))
            {
                selectOrUnselect();
            }
            
        }
    }

    public virtual void setImage()
    {

    }

    public virtual void selectOrUnselect()
    {
        // Captured before the loops, because this piece may be in ownedRunics or on a shop grid
        // and get unselected there, which would flip the toggle.
        bool wasSelected = selected;
        foreach(runic r in playermanager.ownedRunics){
            if(r.selected){
                r.unselect();
            }
        }
        foreach (baseGrid g in gamemanager.shopGrids)
        {
            if(g.placedObject != null)g.placedObject.unselect();
        }
        if(!wasSelected)select();
        else unselect();
    }

    public virtual void unselect()
    {
        selected = false;
        return;
    }

    public virtual void select()
    {
        // Advances the narrative when the tutorial state matches one of these steps offset by
        // statusPrefix. Some steps also require a specific runicID. Step 41 advances even after
        // doneTutorial.
        if(((playermanager.tutorialState == 10+gameManager.statusPrefix
            || (playermanager.tutorialState == 17+gameManager.statusPrefix&&(this as runic).runicID=="FrostElemental")
            || (playermanager.tutorialState == 33+gameManager.statusPrefix&&(this as runic).runicID == "Skeleton Archer")
            || (playermanager.tutorialState == 38+gameManager.statusPrefix&&(this as runic).runicID == "Engineer")
            || (playermanager.tutorialState == 26+gameManager.statusPrefix)))&& !playermanager.doneTutorial){
            playermanager.narrativeStep();
        }else if(playermanager.tutorialState == 41+gameManager.statusPrefix&&(this as runic).runicID == "Skeleton Archer"){
            playermanager.narrativeStep();
        }
        selected = true;
        return;
    }

    protected virtual void OnMouseDown()
    {
        // Presses are ignored while some piece is being force-dragged.
        if(gamemanager.isForceDragging) return;
        mousePos = Input.mousePosition;
        oriScreenPos = theCamera.WorldToScreenPoint(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, draggingAltitude)); 
        bool successFormRemove = true;
        if(placedgrid!=null){
            // loseObject can refuse; the method then returns with no drag, and placedgrid is left
            // unchanged.
            successFormRemove = placedgrid.loseObject(this);
        }
        
        if(!successFormRemove){
            return;
        }
        
        if (placedgrid!=null){
            leftGridValidity = placedgrid.isValidGrid;
        }
        placedgrid = null;

        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            forceShift = true;
        }
        startDragging();
    }

    public virtual void startDragging()
    { 
        if(inShopOrLibrary){
            return;
        }
        isdragging = true;
        transform.position = new Vector3(transform.position.x, transform.position.y, draggingAltitude);
        gamemanager.isDraggingObject = true;
    }

    public virtual void endDragging()
    {
        
        // The cursor's world position, used to test whether it is over an occupied or special
        // grid.
        Vector3 mouseVector = utils.mouse2World(theCamera,Input.mousePosition);
        if(inShopOrLibrary){
            return;
        }
        
        // Grids farther than this are never chosen. Each list replaces the target only when
        // strictly closer, so on a tie the earlier list or grid wins.
        float minDis = 100000;
        baseGrid target = null;

        List<baseGrid> friendlyGrids = gamemanager.friendlyGrids;
        if (friendlyGrids != null)
        {
            foreach (baseGrid g in friendlyGrids)
            {
                float thisDis = g.distanceFrom(gameObject.transform.position);
                if (thisDis < minDis)
                {
                    // An occupied slot is eligible only when the mouse actually moved and the
                    // cursor is over that slot. A free one only for a piece that left a board
                    // tile, or while the population has room.
                    if ((g.placedObject==null) ? (leftGridValidity || playermanager.hasSparePopulation()) : (dragged && g.isOnGrid(mouseVector)))
                    {
                        minDis = thisDis;
                        target = g;
                    }
                }
            }
        }

        baseGrid[,] specGrids = gamemanager.specGrids;
        if(specGrids!=null){
            for(int i=0;i<specGrids.GetLength(0);i++){
                for(int j=0;j<specGrids.GetLength(1);j++){
                    float thisDis = specGrids[i,j].distanceFrom(gameObject.transform.position);
                    if(thisDis<minDis){
                        // Free spec grids are eligible with no population check.
                        if((specGrids[i,j].placedObject==null)||(dragged && specGrids[i,j].isOnGrid(mouseVector))){
                            minDis = thisDis;
                            target = specGrids[i,j];
                        }
                    }
                }
            }
        }

        List<baseGrid> specGridsList = gamemanager.specialGrids;
        if(specGridsList!= null){
            for(int i = 0;i<specGridsList.Count;i ++){
                // Special grids must allow placement and lie under the cursor, even when empty.
                if(specGridsList[i]==null || !specGridsList[i].canPlace) continue;
                float thisDis = specGridsList[i].distanceFrom(gameObject.transform.position);
                if(thisDis<minDis && specGridsList[i].isOnGrid(mouseVector)){
                    
                    minDis = thisDis;
                    target = specGridsList[i];
                }
            }
        }

        // The drag flags are reset either way, the manager's before the target takes the piece (it
        // may force-drag the piece it displaces). With no target the piece stays where it was
        // dropped.
        gamemanager.isForceDragging = false;
        gamemanager.isDraggingObject = false;
        if (target != null)
        {
            target.acceptObject(this);
        }
        isdragging = false;
        dragged = false;
        forceDragging = false;
        forceShift = false;
        leftGridValidity = false;
        // Only z is reset, keeping x and y, whether or not a grid accepted the piece.
        transform.position = new Vector3(transform.position.x, transform.position.y, -.2f);

    }

    public void OnMouseUp()
    {
    }

    public void OnMouseOver()
    {
        hovered = true;
        // A selected piece keeps its colour while hovered.
        if (!selected) iconImage.GetComponent<SpriteRenderer>().color = Color.grey;
    }

    public void OnMouseExit()
    {
        hovered = false;
        if (!selected) iconImage.GetComponent<SpriteRenderer>().color = basecolor;
    }

    public Vector3 getPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// Snaps the piece to the cursor at dragging depth and resets the drag anchor, so Update's
    /// offset starts from here. dragged is set after startDragging so that the release can swap the
    /// piece into an occupied grid.
    /// </summary>
    public void ForceDragged()
    {
        print("force dragged");
        Vector3 mouseVector = utils.mouse2World(theCamera,Input.mousePosition);
        mouseVector.z = draggingAltitude;
        gameObject.transform.position = mouseVector;
        mousePos = Input.mousePosition;
        oriScreenPos = theCamera.WorldToScreenPoint(gameObject.transform.position);
        forceDragging = true;
        gamemanager.isForceDragging = true;
        
        startDragging();
        dragged = true;
        
    }


    public int calculatePrice()
    {

        // For example, tier 1 gives (1+1)² = 4.
        return (int)(Mathf.Pow(tier + 1, 2));
    }

    public float calculateSellPrice(){
        // Scales by 3 per star above 1; for example, tier 1 and star 2 give 4·3 = 12.
        return Mathf.Pow(tier + 1, 2)*Mathf.Pow(3,star-1);
    }

    public virtual void acquiredByPlayer()
    {

    }

    public virtual void applyGridAffects(int magnitude){
        
    }

    public virtual void resetBaseStats(){

    }

    public virtual void remove()
    {
        // Destroys the whole GameObject, not just this component.
        Destroy(gameObject);
    }
}
