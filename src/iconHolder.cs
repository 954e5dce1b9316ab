/*
 * Keeps one current icon object under this transform, destroying the previous one whenever a new
 * icon is made, either from a visible or from a sprite on the shared icon prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class iconHolder : MonoBehaviour
{
    public GameObject icon;
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public GameObject generateIcon(visible v) {
        if (icon != null) Destroy(icon);
        icon = v.getIcon(transform.position, transform);
        return icon;
    }

    public void generateIcon(Sprite s)
    {
        if (icon != null) Destroy(icon);
        GameObject iconPrefab = Resources.Load("UIResources/icon") as GameObject;
        icon = Instantiate(iconPrefab, transform.position, Quaternion.identity);
        icon.transform.SetParent(gameObject.transform, false);
        icon.GetComponent<iconManager>().icon.sprite = s;
    }
}
