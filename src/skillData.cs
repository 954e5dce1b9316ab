/*
 * Plain data holder for a skill's id and display name.
 */
using UnityEngine;

public class skillData
{
    public string skillID;
    public string name;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
