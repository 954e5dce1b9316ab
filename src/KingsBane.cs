using UnityEngine;

/// <summary>
/// Hits each spawning boss once for 30 to 240 times attack.
/// </summary>
public class KingsBane : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] {30,60,120,240};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void onEnemySpawn(Enemy e)
    {
        base.onEnemySpawn(e);
        // Only bosses are hit, and only while the owner is valid.
        if (!e.isBoss) {return;}
        if (!Owner.getValidity()) {return;}
        attackmodifier modifier = Owner.getAttackModifier();
        Owner.attackAction(Owner.attack * damageBonus[level - 1],modifier,e.gameObject,false,true,false,new bulletEffect(Color.red,specialBulletSpeed,Resources.Load("bulletEffects/Cross",typeof(Sprite)) as Sprite,bulletMoveType.instantArrive));
    }
}
