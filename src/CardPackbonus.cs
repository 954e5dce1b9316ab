using UnityEngine;


// represents a bonus of which a card is unlocked
public class CardPackbonus : Bonus
{
    public int cardNumber;

    // when unlocked leveldown or ability upgrade tier 6, reward something else to the player
    public System.Func<Bonus, int> getUnlockedTier6;

    public string buffedAbility;

    // 1: buff positive effects
    // 2: buff negative effects
    // 3: buff both
    // 4. subsidize reduced chance
    // 5. empower all abilities(unique cost down 1?)
    public int abilityBuffType;


    public CardPackbonus(string id = "", System.Func<Bonus, int> getTier6 = null, string buffedAbility = "", int abilityBuffType = -1, int cardNumber = 0) : base()
    {
        this.id = id;
        this.getUnlockedTier6 = getTier6;
        this.buffedAbility = buffedAbility;
        this.abilityBuffType = abilityBuffType;
        this.cardNumber = cardNumber;
    }
    public override void onSelected(playerManager player)
    {
        // This replaces the base behaviour, so neither the action nor onPickBonus runs.
        player.unlockBonusCard(this.cardNumber);
    }

    public int getUnlockedTierSix()
    {
        // -1 means there is no tier-six reward.
        if (getUnlockedTier6 == null)
            return -1;
        return getUnlockedTier6(this);
    }

    public string getBuffedAbility()
    {
        return buffedAbility;
    }

    public int getAbilityBuffType()
    {
        return abilityBuffType;
    }
}
