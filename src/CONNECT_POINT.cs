/// <summary>
/// Four directions plus NONE, the default value 0.
/// </summary>
public enum CONNECT_POINT
{
  NONE,
  LEFT,
  RIGHT,
  UP,
  DOWN,
}
