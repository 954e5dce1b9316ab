/// <summary>
/// When a skill fires. active must stay 0: active skills never set skill.type and rely on the
/// default.
/// </summary>
public enum SkillTriggerType
{
    active = 0,
    passive
}
