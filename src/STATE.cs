/// <summary>
/// Used by the player and by enemies; IDLE is 0, the default.
/// </summary>
public enum STATE
{
  IDLE,
  ATTACK,
  DEFEND,
  DYING,
  DEAD,
}
