/*
 * Lets a UI card be dragged into the world: starting a drag spawns a copy of a prefab that follows
 * the mouse, and dropping it can commit the card. The constructor hangs begin, drag and end
 * listeners on the card, and pointer enter and exit listeners on the scroll view. The lambdas
 * share usedItem and actualUseable. The cost check sets actualUseable, and entering the scroll
 * view clears usedItem and starts OnMouse to cancel the drag. EndDrag pays only when both flags
 * are still true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using System;
using System.Runtime;
public class DragCardCommand
{
	public GameObject instance;
	public GameObject dragGame;
	GameObject game;
	public GameObject scrollView;
	bool usedItem = true;
	bool actualUseable = true;
	public float z = 0.3f;
    int index;
	System.Action dragEnd;
	Coroutine coroutine;
	/// <summary>
	/// Card listeners are attached only when addListener is true. canBack picks the scroll-view
	/// rule: AddCanBackEvent also reacts to ordinary dragging, while AddOneTimeEvent reacts only to
	/// forced drags.
	/// </summary>
	public DragCardCommand(GameObject image, GameObject _game, GameObject scrollview,int _index,System.Action _dragEnd,bool addListener = true, bool canBack = false)
    {
        instance = image;
		game = _game;
		scrollView = scrollview;
		
		if (addListener){
			AddListener();
		}
		
		dragEnd = _dragEnd;
        if (canBack)
        {
			AddCanBackEvent(scrollView.transform);
        }
        else
        {
			AddOneTimeEvent(scrollView.transform);
		}
    }

    private void AddListener()
    {
		EventTrigger ev = instance.gameObject.AddComponent<EventTrigger>();
		EventTrigger.Entry entry1 = new EventTrigger.Entry();//一个entry就是一个事件，相当于对BeginDrag这个事件进行监听
		entry1.eventID = EventTriggerType.BeginDrag;
		entry1.callback.AddListener((v) =>
		{
			// If the player cannot pay the card's cost, both flags go false and no copy is
			// spawned, so EndDrag skips the purchase.
			if (!GameObject.Find("implicitPlayer").GetComponent<playerManager>().canUseCash(instance.GetComponent<cardManager>().cost)){
				usedItem = false;
				actualUseable = false;
				return;
			}
			//拖动开始时，让原始物体稍微透明化一点
			Image image = instance.GetComponent<Image>();
			// Turning off raycastTarget lets pointer events pass through the card while it is
			// dragged, so objects underneath can receive them.
			image.raycastTarget = false;//射线穿透
			image.color = new Color(1, 1, 1, 0.5f);

			foreach(Image cimage in instance.GetComponentsInChildren<Image>()){
				cimage.color = new Color(1, 1, 1, 0.5f);
			}
			
            // Renaming to the prefab's name drops the "(Clone)" suffix that Instantiate adds.
            string prefabName = game.name;
            dragGame = UnityEngine.Object.Instantiate(game);
			// Marks the copy as carried by this drag rather than sitting in a shop or library; the
			// scroll-view handlers test forceDragging.
			dragGame.GetComponent<placeableObject>().inShopOrLibrary = false;
			dragGame.GetComponent<placeableObject>().forceDragging = true;
            dragGame.name = prefabName;
            ObjFollowMouse(dragGame);
			// Copies card data into whichever runic, equipment or rune component the prefab has;
			// absent components are skipped.
			runic runic = dragGame.GetComponent<runic>();
			if (runic != null){
				runic.runicID = instance.GetComponent<cardManager>().runicItemInfo.runicID;
				runic.star = instance.GetComponent<cardManager>().stars;
			}
			abstractEquipment aequip = dragGame.GetComponent<abstractEquipment>();
			
			if (aequip != null){
				aequip.applyEquipmentData(instance.GetComponent<equipmentItem>().itemInfo);
			}
			rune rune = dragGame.GetComponent<rune>();
			if (rune != null){
				rune.runedata = instance.GetComponent<runeItem>().runeData;
			}
			usedItem = actualUseable = true;
        });
		EventTrigger.Entry entry2 = new EventTrigger.Entry();//一个entry就是一个事件，相当于对Drag这个事件进行监听
		entry2.eventID = EventTriggerType.Drag;
		entry2.callback.AddListener((v) =>
		{
			ObjFollowMouse(dragGame);
		});
		EventTrigger.Entry entry3 = new EventTrigger.Entry();//一个entry就是一个事件，相当于对EndDrag这个事件进行监听
        entry3.eventID = EventTriggerType.EndDrag;
		
        entry3.callback.AddListener((v) =>
        {
			dragEnd?.Invoke();
			// Commits only when payment was possible and the pointer is not over the scroll view:
			// the card is destroyed, the copy is handed to the player, then the cost is spent.
			if (usedItem && actualUseable){
				instance.GetComponent<cardManager>().doneUsed();
				dragGame.GetComponent<placeableObject>().acquiredByPlayer();
				GameObject.Find("implicitPlayer").GetComponent<playerManager>().useCash(instance.GetComponent<cardManager>().cost);
			}
        });
        ev.triggers.Add(entry1);
		ev.triggers.Add(entry2);
        ev.triggers.Add(entry3);
    }
	private void ObjFollowMouse(GameObject gameObject){
		if (gameObject != null){
			// The added z is the distance from the main camera at which ScreenToWorldPoint places
			// the point; with z at 0 it would return the camera's own position.
			gameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0,0,21.7f));
		}
	}

    public void AddCanBackEvent(Transform viewport)
    {
		
        EventTrigger ev = viewport.gameObject.AddComponent<EventTrigger>();
		EventTrigger.Entry entry1 = new EventTrigger.Entry();//一个entry就是一个事件，相当于对PointerEnter这个事件进行监听
		entry1.eventID = EventTriggerType.PointerEnter;
		entry1.callback.RemoveAllListeners();
		// Entering the scroll view while the copy is carried blocks the drop and starts OnMouse on
		// the shared IEnumeratorManager runner.
		entry1.callback.AddListener((v) =>{
			if (dragGame != null){
				placeableObject po = dragGame.GetComponent<placeableObject>();
				if (po.isdragging || po.forceDragging){
					usedItem = false;
					coroutine = IEnumeratorManager.instance.StartCoroutine(OnMouse(index, po.forceDragging));
				}
			}
		});
		EventTrigger.Entry entry2 = new EventTrigger.Entry();//一个entry就是一个事件，相当于对PointerExit这个事件进行监听
		entry2.eventID = EventTriggerType.PointerExit;
		entry2.callback.RemoveAllListeners();
		entry2.callback.AddListener((v) =>{
			usedItem = true;
			if (coroutine!=null){
				IEnumeratorManager.instance.StopCoroutine(coroutine);
			}
		});
		ev.triggers.Add(entry1);
		ev.triggers.Add(entry2);
    }
	/// <summary>
	/// Runs every frame until stopped. While the scroll view is active, it keeps usedItem false,
	/// restores the card to full opacity, destroys the copy and stops itself. A rune copy first
	/// hands its data back to the parent itemPanel, unless returning is set.
	/// </summary>
	IEnumerator OnMouse(int index, bool returning = false){
			placeableObject po = dragGame.GetComponent<placeableObject>();
		while (true)
		{
			if (scrollView.activeInHierarchy) {
				usedItem = false;
				if (instance != null){
					foreach(Image cimage in instance.GetComponentsInChildren<Image>()){
						cimage.color = new Color(1, 1, 1, 1);
					}
				}
				if (dragGame != null){
					rune rune = dragGame.GetComponent<rune>();
					if(rune != null && !returning){
						scrollView.GetComponentInParent<itemPanel>().getItem(rune.runedata, true, false);
					}
					UnityEngine.Object.Destroy(dragGame.gameObject);
				}
        		if (coroutine!=null){
        			IEnumeratorManager.instance.StopCoroutine(coroutine);
        		}
        	}
			yield return 0;
		}
	}
    public void AddOneTimeEvent(Transform viewport)
    {
        EventTrigger ev = viewport.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry1 = new EventTrigger.Entry();//一个entry就是一个事件，相当于对PointerEnter这个事件进行监听
        entry1.eventID = EventTriggerType.PointerEnter;
        entry1.callback.RemoveAllListeners();
        entry1.callback.AddListener((v) =>{
            if (dragGame != null){
                placeableObject po = dragGame.GetComponent<placeableObject>();
                // Unlike the can-back version, only a forced drag cancels here, and OnMouse runs
                // with returning false.
                if (po.forceDragging){
                    usedItem = false;
                    coroutine = IEnumeratorManager.instance.StartCoroutine(OnMouse(index));
                }
            }
        });
        EventTrigger.Entry entry2 = new EventTrigger.Entry();//一个entry就是一个事件，相当于对PointerExit这个事件进行监听
        entry2.eventID = EventTriggerType.PointerExit;
        entry2.callback.RemoveAllListeners();
        entry2.callback.AddListener((v) =>{
            usedItem = true;
            if (coroutine!=null){
                IEnumeratorManager.instance.StopCoroutine(coroutine);
            }
        });
        ev.triggers.Add(entry1);
        ev.triggers.Add(entry2);
    }
}
