/// <summary>
/// Room kind; NORMAL is its only value.
/// </summary>
public enum ROOM_TYPE
{
  NORMAL,
}
