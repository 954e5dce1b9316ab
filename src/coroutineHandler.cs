using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// This allows a coroutine to be ran from a monobehavior class. 
public class coroutineHandler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Waits yAmount[0] seconds, then blacks out the board background and clears activated.
    /// </summary>
    public IEnumerator goldenBoardActivation(goldenBoard selfboard)
    {
        yield return new WaitForSeconds(selfboard.yAmount[0]);
        selfboard.backGround.GetComponent<Renderer>().material.color = Color.black;
        selfboard.activated = false;
    }
    
}
