using UnityEngine;
using TMPro;
using UnityEngine.UI;
/// <summary>
/// Base detail panel; each overload does nothing unless a subclass overrides it.
/// </summary>
public class displayManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public virtual void updateDisplay(runic r){

    }
    public virtual void updateDisplay(runicData r){
        
    }
    public virtual void updateDisplay(string title, string content){

    }
    public virtual void updateDisplay(abstractNode n){

    }
}
