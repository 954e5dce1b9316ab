/*
 * Holds a defence pool that absorbs attacks and shows its value as text. setDefence clamps it at
 * zero, refreshes the text and hides the object when the pool is empty, while rechargeDefence
 * reactivates the object and adds a diminishing-returns amount.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Runtime.Versioning;
using System.Xml.XPath;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using TMPro;

public class battleFront : MonoBehaviour
{
    public gameManager gm;
    public float defence;
    public TextMeshProUGUI defenceText;
    public int position = 4;


    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    public void rechargeDefence(float amount)
    {
        // Reactivated first because setDefence hides the object whenever defence has reached zero.
        gameObject.SetActive(true);
        amount = calculateRechargeAmount(amount);
        print("setdefence: " + defence + " " + amount);
        setDefence(defence + amount);
    }

    public float calculateRechargeAmount(float amount)
    {
        if (defence <= 0)
        {
            print(amount);
            return amount;
        }
        else
        {
            print(amount / (1 + Mathf.Log(1 + defence / (amount * 2))));
            // Recharge shrinks as stored defence grows: with defence 10 and amount 5, 10/(5*2)=1
            // and ln(2)≈0.69, so 5/1.69≈2.95 is added.
            return amount / (1 + Mathf.Log(1 + defence / (amount * 2)));
        }
    }

    public void setDefence(float amount)
    {
        if (amount < 0)
            defence = 0;
        else
            defence = amount;

        defenceText.text = utils.floatToStr(defence, true, true, false);

        if (defence <= 0)
            gameObject.SetActive(false);
    }

    public void getAttacked(float amount, int rowAt)
    {
        setDefence(defence - amount);
    }

    public bool getEffectivity()
    {
        return defence > 0;
    }
}
