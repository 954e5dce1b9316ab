using UnityEngine;
/// <summary>
/// Collection of carddata using the generic group behaviour.
/// </summary>
public class cardgroup : group<carddata>
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
