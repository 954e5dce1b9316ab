/*
 * Builds cards under cardHolder from card data or from bonuses. It gives each card the atlas,
 * player and hover scale, and counts how many it has made. clearCards removes them and resets the
 * count to zero. Only runic card data gets a DragCardCommand, which drags the runic prefab and
 * uses cardHolder as the cancel area.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class cardPanelManager : MonoBehaviour
{

    public GameObject cardHolder;
    public GameObject card;
    public GameObject bonusCard;
    public runicsAtlas theAtlas;
    public GameObject runic;
    public playerManager player;
    int itemscount = 0;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    /// <summary>
    /// 用《cd》创建一个物体，并且放在《cardHolder》下
    /// </summary>
    public GameObject generateCard(carddata cd, float hoverScale = 2f)
    {
        GameObject t = Instantiate(card, cardHolder.transform);
        
        // The atlas is set before setItem because resetItemInfo reads it for runic cards.
        t.GetComponent<cardManager>().atlas = theAtlas;
        t.GetComponent<cardManager>().setItem(cd);
        t.GetComponent<cardManager>().player = player;
        t.GetComponent<cardManager>().hoverScale = hoverScale;
        if (cd is runicCarddata){
            new DragCardCommand(t, runic, cardHolder, 0, ()=>{
            }, true, false);
        }
        itemscount ++;
        return t;
    }
    public GameObject generateCard(Bonus bonus, float hoverScale = 2f, bool interactable = true)
    {
        GameObject t = Instantiate(bonusCard, cardHolder.transform);
        t.GetComponent<cardManager>().atlas = theAtlas;
        t.GetComponent<abstractBonusCard>().setBonus(bonus);
        t.GetComponent<cardManager>().player = player;
        t.GetComponent<cardManager>().hoverScale = hoverScale;
        t.GetComponent<cardManager>().interactable = interactable;
        
        itemscount ++;
        return t;
    }

    public void clearCards(){
        // Walks backwards so destroying children immediately does not shift the indices still to
        // visit.
        for (int i = cardHolder.transform.childCount - 1 ; i >= 0 ; i --){
            DestroyImmediate(cardHolder.transform.GetChild(i).gameObject);
        }
        itemscount = 0;
    }
    public int getItemCount(){
        return itemscount;
    }

}
