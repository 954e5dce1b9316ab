/*
 * Card data holding a runic and its stars; the runic's ID becomes the card id.
 */
using UnityEngine;
public class runicCarddata : carddata
{
    public runicData runicdata;
    public int stars;
    public runicCarddata(runicData rd, int stars = 0, int cost = 0):base(cost, rd.runicID){
        runicdata = rd;
        this.stars = stars;
    }
}
