/// <summary>
/// How a shot travels. moveTowards must stay 0: bulletEffect's shorter constructors leave the type
/// unset and bullet.move() homes in only for moveTowards.
/// </summary>
public enum bulletMoveType
{
    moveTowards = 0,
    instantArrive,
    projectile
}
