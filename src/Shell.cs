using UnityEngine;

public class Shell : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 50, 60, 70, 80 };

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Below half health, damage taken is cut to xAmount percent of itself; at level 1 100 damage
    /// becomes 50.
    /// </summary>
    public override float calculateDamageTaken(float damage)
    {
        if (Owner.currentHealth < Owner.health / 2)//两种情况
        {
            return damage * xAmount[level - 1] / 100;
        }
        else
            return damage;
    }
}
