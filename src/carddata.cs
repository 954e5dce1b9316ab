/*
 * Base card data: a cost and a string id, both optional.
 */
using UnityEngine;
public class carddata
{
    public int cost = 0;
    public string id = "";
    public carddata(int cost = 0, string id = ""){
        this.cost = cost;
        this.id = id;
    }
}
