/*
 * Fills an info panel for one unit: portrait, tier-colored frame, localized name and short
 * description, up to three kind icons (classes first, then races), and a skill icon taken from a
 * newly instantiated skill prefab. The atlas is looked up lazily on the object named
 * "atlasManager". Kind names are resolved to abstractKind instances through the atlas's
 * kindsAtlas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using TMPro;

public class runicsInfo : MonoBehaviour
{
    public Image runicImage;
    public TextMeshProUGUI runicName;
    public TextMeshProUGUI simpleDescription;

    public iconHolder skillIconHolder;

    public iconHolder[] kindsIconHolder;

    public runicsAtlas atlas;

    public skill holdSkill;

    public Image bgImage;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void initializeByRunicData(runicData r){
        if(atlas == null){
            atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        }
        runicImage.sprite = Resources.Load("runicResources/" + r.runicID, typeof(Sprite)) as Sprite;
        // Tier 1 uses qualityColors[0], so the tier must stay within that array's range.
        bgImage.color = runic.qualityColors[r.tier - 1];
        bgImage.sprite = Resources.Load("runicFrames/1", typeof(Sprite)) as Sprite;
        // When the unit has no text entry, the name and description keep whatever an earlier call
        // left there.
        if(atlas.runicTextAtlas.ContainsKey(r.runicID)){
            runicName.text = ((description)atlas.runicTextAtlas[r.runicID]).name;
            simpleDescription.text = ((description)atlas.runicTextAtlas[r.runicID]).simple_description;
        }
        int count = 0;
        // All holders are hidden first, so a unit with fewer kinds does not show icons left over
        // from the previous unit.
        foreach(iconHolder i in kindsIconHolder){
            i.gameObject.SetActive(false);
        }

        foreach(abstractKind k in getRunicClass(r)){
            generateKindIcon(count, k);
            count++;
        }
        foreach(abstractKind k in getRunicRace(r)){
            generateKindIcon(count, k);
            count++;
        }

        // The previous unit's skill instance is destroyed before the next one is loaded; each
        // instance is parented to this panel.
        if(holdSkill != null) Destroy(holdSkill.gameObject);
        skill toLoad = Resources.Load<skill>("skillsPrefab/" + r.skillName);
        if(toLoad != null){
            holdSkill = Instantiate(toLoad, transform.position, Quaternion.identity, transform);
            holdSkill.skillID = r.skillName;
            holdSkill.Init();
            skillIconHolder.generateIcon(holdSkill).GetComponent<iconManager>().enableTitle(holdSkill);
        }
    }

    /// <summary>
    /// Waits 0.01 seconds, then builds the skill icon for holdSkill.
    /// </summary>
    private IEnumerator generateSkillIconAfterDelay(){
        yield return new WaitForSeconds(0.01f);
        skillIconHolder.generateIcon(holdSkill);
    }
    public void generateKindIcon(int count, abstractKind kind){
        // Only slots 0 to 2 exist for kinds. A unit with two classes and two races loses the
        // fourth kind, which arrives with count 3.
        if(count > 2){
            return;
        }
        kindsIconHolder[count].gameObject.SetActive(true);
        kindsIconHolder[count].generateIcon(kind);
    }

    public List<abstractKind> getRunicClass(runicData r){
        List<abstractKind> kindLists = new List<abstractKind>();

        foreach(string s in r.runicClass){
            // A name missing from kindsAtlas yields null here, and that null is added to the list.
            abstractKind k = (abstractKind)(atlas.kindsAtlas[s]);
            kindLists.Add(k);
        }
        return kindLists;
    }

    public List<abstractKind> getRunicRace(runicData r){
        List<abstractKind> kindLists = new List<abstractKind>();

        foreach(string s in r.runicRace){
            abstractKind k = (abstractKind)(atlas.kindsAtlas[s]);
            kindLists.Add(k);
        }
        return kindLists;
    }
}
