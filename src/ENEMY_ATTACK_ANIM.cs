/// <summary>
/// Attack animation kind; DEFAULT is its only value.
/// </summary>
public enum ENEMY_ATTACK_ANIM
{
  DEFAULT,
}
