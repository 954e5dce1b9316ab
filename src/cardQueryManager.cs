/*
 * Builds a two-section card gallery once: every entry of the atlas card pack pool goes to the
 * owned panel if its index is in the player's cardsBonuses, otherwise to the unowned panel, and
 * the content and panels are then sized and stacked from their row counts. Later calls do nothing
 * unless force is passed, which clears both panels and rebuilds.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class cardQueryManager : MonoBehaviour
{
    public cardPanelManager owned;
    public cardPanelManager unowned;


    public int cols = 5;
    public playerManager player;
    bool initialized = false;

    public GameObject content;

    public TextMeshProUGUI ownedText, unownedText;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public int n1 = 1, n2 = 1;


    public void initCardQuery(bool force = false)
    {
        if (force && initialized)
        {
            initialized = false;
            owned.clearCards();
            unowned.clearCards();

        }
        if (!initialized)
        {
            // Reset to 1 so a section with no cards still reserves one row.
            n1 = n2 = 1;
            ownedText.text = runicsAtlas.UITextAtlas[20];
            unownedText.text = runicsAtlas.UITextAtlas[21];


            List<int> owns = new List<int>(player.cardsBonuses);
            for (int i = 0; i < player.atlas.cardPackBonusPool.Count; i++)
            {
                if (owns.Contains(i))
                {

                    owned.generateCard(player.atlas.cardPackBonusPool[i], 1.1f, false);
                    // Rows at five cards per row: 7 cards give (7-1)/5+1 = 2 rows.
                    n1 = (owned.getItemCount() - 1) / 5 + 1;

                }
                else
                {
                    unowned.generateCard(player.atlas.cardPackBonusPool[i], 1.1f, false);
                    n2 = (unowned.getItemCount() - 1) / 5 + 1;
                }
            }

            // Each row is 110 high plus 70 for headers; e.g. n1=2, n2=1 gives 400, and the content
            // shifts by (300-400)/2 = -50.
            float contentHeight = (110 * n1 + 110 * n2 + 70);
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(100, contentHeight);
            content.gameObject.transform.localPosition = new Vector3(content.gameObject.transform.localPosition.x, (300 - contentHeight) / 2, content.gameObject.transform.localPosition.z);

            // Each panel is centred half its height below its start: owned at -30 - 55*n1, and
            // unowned below the owned block and its header.
            owned.gameObject.transform.localPosition = new Vector3(owned.gameObject.transform.localPosition.x, -30 - 55 * n1, owned.gameObject.transform.localPosition.z);
            unowned.gameObject.transform.localPosition = new Vector3(unowned.gameObject.transform.localPosition.x, -60 - 110 * n1 - 55 * n2, unowned.gameObject.transform.localPosition.z);


            unownedText.gameObject.transform.localPosition = new Vector3(unownedText.gameObject.transform.localPosition.x, -45 - 110 * n1, unownedText.gameObject.transform.localPosition.z);


            owned.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 110 * n1);
            unowned.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 110 * n2);

            initialized = true;
        }


    }
}
