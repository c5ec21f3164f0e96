/// <summary>
/// Attack kind; DEFAULT is its only value.
/// </summary>
public enum ENEMY_ATTACK_TYPE
{
  DEFAULT,
}
