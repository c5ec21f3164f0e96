/// <summary>
/// Idle animation kind; DEFAULT is its only value.
/// </summary>
public enum ENEMY_IDLE_ANIM
{
  DEFAULT,
}
