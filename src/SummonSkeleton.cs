/*
 * Activation configures the puppet prefab's component from the owner's attack and health, then
 * instantiates xAmount copies at random points inside a fixed rectangle. When the owner is above
 * half health, it pays 10% of its health stat for one extra copy.
 */
using UnityEngine;

public class SummonSkeleton : skill
{
    public GameObject puppet;

    void Start()
    {
        damageBonus = new float[] {1f, 1.2f, 1.4f, 1.6f};
        healBonus = new float[] { 1, 2, 3, 4 };
        xAmount = new float[] { 1, 2, 3, 4 };

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        // Stats are written onto the prefab itself before instantiating, so every copy made here
        // starts with them.
        puppet tempPuppet = puppet.GetComponent<puppet>();
        tempPuppet.attack = Owner.attack * damageBonus[level - 1];
        tempPuppet.health = Owner.health * healBonus[level - 1];
        tempPuppet.Owner = Owner;

        if (tempPuppet.puppetSprite != null)
        {
            tempPuppet.puppetSprite.sprite = Resources.Load("otherImages/Skeleton", typeof(Sprite)) as Sprite;
        }

        // Example: level 2 spawns 2 skeletons, or 3 if the health check below passes.
        for (int i = 0; i < xAmount[level - 1]; i++)
        {
            Instantiate(puppet, new Vector3(Random.Range(1.0f, 17.4f), Random.Range(-8.65f, 8.65f), -0.3f), Quaternion.identity);
        }

        // The check uses health from before the cost, so an owner at 60% pays 10% and ends at 50%.
        if (Owner.currentHealth > Owner.health * 0.5f)
        {
            Owner.loseHealth(Owner.health * 0.1f);
            Instantiate(puppet, new Vector3(Random.Range(1.0f, 17.4f), Random.Range(-8.65f, 8.65f), -0.3f), Quaternion.identity);
        }
    }
}
