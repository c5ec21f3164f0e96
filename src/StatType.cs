/// <summary>
/// CurrentHealth and WEAPON_DMG, the stats read and modified here.
/// </summary>
public enum StatType
{
  CurrentHealth,
  WEAPON_DMG,
}
